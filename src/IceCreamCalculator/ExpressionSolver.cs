/*
 * Evaluates arithmetic with + - * /, parentheses and real literals by recursive descent, consuming
 * the input string through ref parameters so each level sees what the level below left over. Solve
 * handles + and -, Sum handles * and /, and Term reads either a parenthesized sub-expression by
 * re-entering Solve or a number via ParseReal. This makes * and / bind tighter, and
 * equal-precedence operators apply left to right. For "2+3*4", the first Sum returns 2 and stops
 * at '+', then the next Sum reads 3*4 = 12, giving 14.
 */
using System;
using System.Text;
using static System.Globalization.NumberStyles;
using static System.Globalization.CultureInfo;

namespace IceCreamCalculator
{
    public static class ExpressionSolver
    {
        /// <summary>
        /// The '\0' returned for an empty string is neither whitespace nor an operator, so every
        /// loop that inspects the head stops at the end of input.
        /// </summary>
        private static char SafeHeadChar(string s)
        {
            // This helper avoids exceptions if the string is empty.
            return string.IsNullOrEmpty(s) ? '\0' : s[0];
        }

        private static void SafeTailString(ref string s)
        {
            if (s.Length > 0)
                s = s.Substring(1);
        }
        
        /// <summary>
        /// Whatever follows the expression stays in data, such as a ')' for an enclosing Term or
        /// unparsed text. The only error raised is for a NaN result, for example from 0/0.
        /// </summary>
        public static double Solve(ref string data)
        {
            double r = Sum(ref data);
            
            while(true)
            {
                char head = SafeHeadChar(data);
                if(Char.IsWhiteSpace(head))
                    SafeTailString(ref data);
                else if (head == '+')
                {
                    SafeTailString(ref data);
                    r += Sum(ref data);
                }
                else if (head == '-')
                {
                    SafeTailString(ref data);
                    r -= Sum(ref data);
                }
                else // At the end of expression
                {
                    if(Double.IsNaN(r))
                        throw new Exception("Syntax error in expression");
                    return r;
                }
            }
        }
        
        private static double Sum(ref string c)
        {
            double r = Term(ref c);
            
            while(true)
            {
                char head = SafeHeadChar(c);
                if(Char.IsWhiteSpace(head))
                    SafeTailString(ref c);
                else if (head == '*')
                {
                    SafeTailString(ref c);
                    r *= Term(ref c);
                }
                else if (head == '/')
                {
                    SafeTailString(ref c);
                    r /= Term(ref c);
                }
                else
                    return r;
            }
        }

        private static char PeekNonWhitespace(ref string c)
        {
            // Skip whitespace when looking at the head character
            char head;
            while(true)
            {
                head = SafeHeadChar(c);
                if(!Char.IsWhiteSpace(head))
                    break;
                SafeTailString(ref c);
            }
            return head;
        }

        private static double Term(ref string c)
        {
            char head = PeekNonWhitespace(ref c);
            if (head == '(')
            {
                SafeTailString(ref c); 
                double r = Solve(ref c);
                // Skips whitespace before the character that stopped the inner Solve, such as ')',
                // and the next line drops that single character.
                PeekNonWhitespace(ref c); 
                SafeTailString(ref c); 
                return r;
            }
            else
            {
                string remnant;
                // When no number can be read, ParseReal returns 0 and c stays as it was.
                double value = ParseReal(c, out remnant);
                c = remnant;
                return value;
            }
        }
        
        private static bool IsRealChar(char c, bool allowSigns)
        {
            if (Char.IsDigit(c) || c == '.' || c == 'e')
                return true;
            if (allowSigns && (c == '-' || c == '+'))
                return true;
            return false;
        }

        /// <summary>
        /// Collects a run of digits, '.' and 'e', accepting a sign only as the first character or
        /// right after 'e'. From "1e+5*2" it takes "1e+5", while in "1e5+2" the '+' ends the
        /// number. Parsing uses the invariant culture, so '.' is the decimal separator regardless
        /// of locale. On failure it returns 0, and the remnant is the whole input, leading
        /// whitespace included.
        /// </summary>
        public static double ParseReal(string src, out string remenant)
        {
            int idx = 0, n = src.Length;
            while (idx < n && Char.IsWhiteSpace(src[idx]))
                idx++;
            
            StringBuilder sb = new StringBuilder();
            bool allowSigns = true;

            while (idx < n && IsRealChar(src[idx], allowSigns))
            {
                char c = src[idx];
                sb.Append(c);
                idx++;
                
                allowSigns = false;
                if (c == 'e')
                    allowSigns = true;
            }
            
            if (Double.TryParse(sb.ToString(), Float, InvariantCulture, out double result))
            {
                remenant = src.Substring(idx);
                return result;
            }
            
            remenant = src;
            return 0;
        }
    }
}
