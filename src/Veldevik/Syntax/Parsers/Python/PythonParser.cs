namespace Veldevik.Syntax.Parsers.Python {
    using System;

    using System.ComponentModel;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Design;
    using System.IO;
    using System.Linq;

    using Veldevik.Common;
    using Veldevik.Common.Python;
    using Veldevik.Syntax.CodeCompletion;
    using Veldevik.Syntax.Lexer;
    using Veldevik.Syntax.Parsers.Python.CodeCompletion;
    using Veldevik.Syntax.Parsers.Python.SemanticModel;

    /// <summary>
    /// Represents a parser for the Python language.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(Veldevik.Syntax.Parsers.Advanced.Python.ToolboxImageHelper), "Images.PythonParser.Icon.bmp")]
    [DesignerCategory("Code")]
    public class PythonParser : SyntaxParser
    {
        /// <summary>
        /// Python string prefixes.
        /// </summary>
        protected IList<string> prefixesStr;

        /// <summary>
        /// Python string prefixes.
        /// </summary>
        protected IList<string> prefixesByte;

        /// <summary>
        /// Lexer procedure for symbol parsing.
        /// </summary>
        protected LexerProc lexSymbolProc;

        /// <summary>
        /// Tokenizer procedure for whitespace parsing.
        /// </summary>
        protected LexerProc lexWhitespaceProc;

        /// <summary>
        /// Tokenizer procedure for identifier parsing.
        /// </summary>
        protected LexerProc lexIdentifierProc;

        /// <summary>
        /// Tokenizer procedure for number parsing.
        /// </summary>
        protected LexerProc lexNumberProc;

        /// <summary>
        /// Tokenizer procedure for text string parsing.
        /// </summary>
        protected LexerProc lexStringProc;

        /// <summary>
        /// Tokenizer procedure for text string ending
        /// for string interpolation.
        /// </summary>
        protected LexerProc lexStringEndProc;

        /// <summary>
        /// Tokenizer procedure for text string ending
        /// for string interpolation.
        /// </summary>
        protected LexerProc lexStringEnd2Proc;

        /// <summary>
        /// Tokenizer procedure for comment string parsing.
        /// </summary>
        protected LexerProc lexCommentProc;

        /// <summary>
        /// Tokenizer procedure for parsing text string with
        /// interpolation characters.
        /// </summary>
        protected LexerProc lexStringInterpolationProc;

        /// <summary>
        /// Tokenizer procedure for ending text string with interpolation
        /// characters.
        /// </summary>
        protected LexerProc lexStringInterpolationEndProc;

        /// <summary>
        /// Tokenizer procedure for identifier.
        /// </summary>
        protected LexerProc lexStringInterpolationIdentProc;

        /// <summary>
        /// Tokenizer procedure for parsing identifier characters.
        /// </summary>
        protected LexerProc lexStringInterpolationIdentifierProc;

        /// <summary>
        /// Tokenizer procedure for parsing braces.
        /// </summary>
        protected LexerProc lexStringInterpolationSymbolProc;

        /// <summary>
        /// Tokenizer procedure for parsing strings.
        /// </summary>
        protected LexerProc lexStringInterpolationStringProc;

        /// <summary>
        /// Tokenizer procedure for ending text string with single quotes.
        /// </summary>
        protected LexerProc lexStringInterpolation1EndProc;

        /// <summary>
        /// Tokenizer procedure for ending text string with single quotes.
        /// </summary>
        protected LexerProc lexStringInterpolation1SymbolProc;

        /// <summary>
        /// Saves the token position in the prev. iteration to create proper
        /// node ranges.
        /// </summary>
        protected Point prevPosition;

        /// <summary>
        /// Style index that GetLexerStyle returns as is for Byte_Literal tokens; unlike the other
        /// style constants below, it is named for its token rather than for a style.
        /// </summary>
        private const int LexTokenByte = 10;
        /// <summary>
        /// Lexer states kept in State between tokens. StateNormal is ordinary code. StateString and
        /// StateString2 mean a triple-quoted string opened with a double or a single quote has not
        /// closed yet. StateInterpolation and StateInterpolation1 mean the lexer is in the literal
        /// text of an f-string opened with a double or a single quote. The two Content states mean
        /// it is inside a {…} replacement field of such an f-string. InitLexer registers a separate
        /// set of procedures for each state.
        /// </summary>
        private const int StateNormal = 0;
        private const int StateString = 1;
        private const int StateString2 = 2;
        private const int StateInterpolation = 3;
        private const int StateInterpolation1 = 4;
        private const int StateInterpolationContent = 5;
        private const int StateInterpolationContent1 = 6;

        /// <summary>
        /// Style indices that GetLexerStyle returns for each token category; they are returned as
        /// plain numbers, not looked up.
        /// </summary>
        private const int IdentifierStyle = 0;
        private const int NumberStyle = 1;
        private const int ReswordStyle = 2;
        private const int CommentStyle = 3;
        private const int SymbolStyle = 5;
        private const int WhitespaceStyle = 6;
        private const int StringStyle = 7;
        /// <summary>
        /// Upper bound of the token range that GetLexerStyle styles as symbols. The lower bound is
        /// PythonLexerToken.Open_brace, so any token whose value lies between the two gets
        /// SymbolStyle unless it is a keyword.
        /// </summary>
        private const int LastSymbolToken = 86;

        /// <summary>
        /// Semantic model built from the syntax tree in ParseSemantic. FinishParsing replaces it
        /// with the model built by a worker parser.
        /// </summary>
        private IPythonSemanticModel model;
        /// <summary>
        /// These dictionaries serve as sets: each key maps to itself. InitXid fills them from
        /// InitLexer, and IsXidFirstChar and IsXidContinueChar test membership.
        /// </summary>
        private IDictionary<char, char> xidStart = new Dictionary<char, char>();
        private IDictionary<char, char> xidContinue = new Dictionary<char, char>();
        /// <summary>
        /// Comment nodes that ParseComment collects during parsing. They stay outside the tree
        /// until FixupComments inserts them, and Reset clears them before each parse.
        /// </summary>
        private ISyntaxNodes comments;
        /// <summary>
        /// Answers keyword checks and classifies every identifier the lexer produces. ParseSemantic
        /// rebuilds it from the tree and the model.
        /// </summary>
        private IPythonClassifier classifier;
        private ICodeEnvironment codeEnvironment;

        /// <summary>
        /// Style indices for method and type names; GetLexerStyle returns them for Method_Literal
        /// and Type_Literal tokens.
        /// </summary>
        private enum PythonLexToken
        {
            MethodName = 13,
            TypeName = 14,
        }

        /// <summary>
        /// Tokens that IdentifierExpected accepts as an identifier; None is accepted as well.
        /// Expected names only the first entry in its error message, so Identifier_Literal must
        /// stay first.
        /// </summary>
        private PythonLexerToken[] identTokens = new PythonLexerToken[]
        {
            PythonLexerToken.Identifier_Literal,
            PythonLexerToken.Type_Literal,
            PythonLexerToken.Method_Literal,
            PythonLexerToken.None
        };
        /// <summary>
        /// The last token NextToken left behind, counting only tokens other than whitespace and
        /// comments, plus LineContinuation. IsLineContinuation reads it to tell whether the
        /// previous line ended with a backslash.
        /// </summary>
        private int prevValidToken = -1;
        /// <summary>
        /// Column that IsBlockEnd uses in place of the token column while a run of string tokens is
        /// being parsed, so the continuation lines of a multi-line string never count as a dedent;
        /// -1 means no run is active.
        /// </summary>
        private int stringPos = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="PythonParser"/> class.
        /// </summary>
        public PythonParser()
        {
            // CreateSemanticModel and CreateClassifier are virtual, so a derived class's override
            // runs here before that class's own constructor body has run.
            model = CreateSemanticModel();
            classifier = CreateClassifier();
            comments = new SyntaxNodes();
        }

        /// <summary>
        /// Gets comments of the current document.
        /// </summary>
        protected ISyntaxNodes Comments => comments;

        /// <summary>
        /// Gets or sets <see cref="ICodeEnvironment"/> which
        /// allows to resolve annotations.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICodeEnvironment CodeEnvironment
        {
            get => codeEnvironment;
            set => codeEnvironment = value;
        }

        /// <summary>
        /// Gets a value indicating whether the language is case sensitive.
        /// </summary>
        /// <returns><b>True</b> if the language is case sensitive, otherwise
        /// <b>false</b>.</returns>
        public override bool CaseSensitive => true;

        /// <summary>
        /// Gets or sets the source code semantic model.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPythonSemanticModel Model
        {
            get => model;
            set => model = value;
        }

        /// <summary>
        /// Gets or sets an object that provides information about source identifiers.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPythonClassifier Classifier
        {
            get => classifier;
            set => classifier = value;
        }

        /// <summary>
        /// Gets or sets custom identifier style
        /// (<see cref="ITextStyle.StyleId"/>).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CustomIdentifierStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes the language customized style.
        /// </summary>
        protected override void InitStyles()
        {
            // Uses the default style set; no separate customized set is defined.
            InitDefaultStyles();
        }

        /// <summary>
        /// Initializes the default language customized style.
        /// </summary>
        protected override void InitDefaultStyles()
        {
            // The base styles are added first, and the byte, method and type styles are appended
            // after them.
            base.InitDefaultStyles();

            AddStyle(
                SyntaxParserConsts.BytesInternalName,
                SyntaxParserConsts.DefaultByteForeColor);

            AddStyle(
                SyntaxParserConsts.MethodsInternalName,
                SyntaxParserConsts.DefaultMethodForeColor);

            AddStyle(
                SyntaxParserConsts.TypesInternalName,
                SyntaxParserConsts.DefaultTypeForeColor);
        }

        /// <summary>
        /// Initializes string prefixes.
        /// </summary>
        protected virtual void InitPrefixes()
        {
            // LexIdentifier lowercases the identifier text before looking it up, so upper-case
            // forms such as R or Rf match as well. A match lexes the quoted text that follows as a
            // String_Literal that includes the prefix.
            prefixesStr = new List<string>();
            prefixesStr.Add("r");
            prefixesStr.Add("u");
            prefixesStr.Add("f");
            prefixesStr.Add("fr");
            prefixesStr.Add("rf");

            // Byte prefixes: LexIdentifier still scans the quoted body with LexString but reports
            // the whole token as Byte_Literal.
            prefixesByte = new List<string>();
            prefixesByte.Add("b");
            prefixesByte.Add("br");
            prefixesByte.Add("rb");
        }

        /// <summary>
        /// Performs lexical parsing of a symbol.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexSymbol()
        {
            // A character with no case below falls through to the default, so the token is
            // returned as Whitespace_Literal and MoveNext skips it like ordinary whitespace.
            var Result = (int)PythonLexerToken.Whitespace_Literal;
            // The first character is consumed before the switch. Each case then peeks with CurChar
            // and advances again only for operators of two or three characters.
            char Ch = source[currentPos];
            currentPos++;
            switch (Ch)
            {
                case '{':
                    Result = (int)PythonLexerToken.Open_brace;
                    break;
                case '}':
                    Result = (int)PythonLexerToken.Close_brace;
                    break;
                case '[':
                    Result = (int)PythonLexerToken.Open_bracket;
                    break;
                case ']':
                    Result = (int)PythonLexerToken.Close_bracket;
                    break;
                case '(':
                    Result = (int)PythonLexerToken.Open_parens;
                    break;
                case ')':
                    Result = (int)PythonLexerToken.Close_parens;
                    break;
                case '.':
                    // currentPos already points past the first dot, so two more characters must
                    // exist. Three dots become one Ellipsis token; two dots yield a single Dot,
                    // and the second dot is lexed on the next call.
                    if ((currentPos < source.Length - 1) &&
                        source[currentPos] == '.' &&
                        source[currentPos + 1] == '.')
                    {
                        currentPos += 2;
                        Result = (int)PythonLexerToken.Ellipsis;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Dot;
                    }

                    break;
                case ',':
                    Result = (int)PythonLexerToken.Comma;
                    break;
                case ':':
                    Result = (int)PythonLexerToken.Colon;
                    break;
                case ';':
                    Result = (int)PythonLexerToken.Semicolon;
                    break;
                case '~':
                    Result = (int)PythonLexerToken.Tilde;
                    break;
                case '`':
                    Result = (int)PythonLexerToken.Cav;
                    break;
                case '$':
                    Result = (int)PythonLexerToken.Dollar;
                    break;
                case '?':
                    Result = (int)PythonLexerToken.Interr;
                    break;
                case '\\':
                    // A backslash that is the last non-blank character of the source becomes
                    // LineContinuation; anywhere else it is returned as IntDiv. For "x = 1 + \"
                    // followed by trailing spaces, TrimEnd drops the spaces, currentPos equals the
                    // trimmed length, and LineContinuation results.
                    if (currentPos >= source.TrimEnd().Length)
                    {
                        Result = (int)PythonLexerToken.LineContinuation;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.IntDiv;
                    }

                    break;
                case '+':
                    // Every two-character assignment operator follows the same pattern: peek, and
                    // advance a second time only on '='.
                    if (CurChar() == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_add_assign;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Plus;
                    }

                    break;
                case '-':
                    // "-=" and "->" take two characters. "->" is the Op_ptr token that
                    // ParseMethodDeclaration looks for to find a return annotation.
                    char NextChar = CurChar();
                    if (NextChar == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_sub_assign;
                    }
                    else if (NextChar == '>')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_ptr;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Minus;
                    }

                    break;
                case '<':
                    // The longest form is tried first: "<<=" takes three characters, and "<<",
                    // "<>" and "<=" take two. "<>" and "!=" both produce Op_ne, so
                    // EqualityExpression treats them alike.
                    NextChar = CurChar();
                    if (NextChar == '<')
                    {
                        currentPos++;
                        if (CurChar() == '=')
                        {
                            currentPos++;
                            Result = (int)PythonLexerToken.Op_shift_left_assign;
                        }
                        else
                        {
                            Result = (int)PythonLexerToken.Op_shift_left;
                        }
                    }
                    else if (NextChar == '>')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_ne;
                    }
                    else if (NextChar == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_le;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Op_lt;
                    }

                    break;
                case '>':
                    // The same longest-first order applies to '>': ">>=" before ">>", and ">=" is
                    // checked independently.
                    NextChar = CurChar();
                    if (NextChar == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_ge;
                    }
                    else if (NextChar == '>')
                    {
                        currentPos++;
                        if (CurChar() == '=')
                        {
                            currentPos++;
                            Result = (int)PythonLexerToken.Op_shift_right_assign;
                        }
                        else
                        {
                            Result = (int)PythonLexerToken.Op_shift_right;
                        }
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Op_gt;
                    }

                    break;
                case '=':
                    if (CurChar() == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_eq;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Assign;
                    }

                    break;
                case '!':
                    if (CurChar() == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_ne;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Bang;
                    }

                    break;
                case '&':
                    if (CurChar() == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_and_assign;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Bitwise_and;
                    }

                    break;
                case '|':
                    if (CurChar() == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_or_assign;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Bitwise_or;
                    }

                    break;
                case '*':
                    // "**=" and "**" are matched before "*=". DblStar is also the token that
                    // ParseParameterDeclaration and ParseArgument look for in front of a
                    // keyword-dictionary name.
                    NextChar = CurChar();
                    if (NextChar == '*')
                    {
                        currentPos++;
                        if (CurChar() == '=')
                        {
                            currentPos++;
                            Result = (int)PythonLexerToken.Dbl_mult_assign;
                        }
                        else
                        {
                            Result = (int)PythonLexerToken.DblStar;
                        }
                    }
                    else if (NextChar == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_mult_assign;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Star;
                    }

                    break;
                case '/':
                    // "//=" and "//" are checked before "/=" so the longer floor-division forms
                    // win; a single '/' is Div.
                    NextChar = CurChar();
                    if (NextChar == '/')
                    {
                        currentPos++;
                        if (CurChar() == '=')
                        {
                            currentPos++;
                            Result = (int)PythonLexerToken.Dbl_div_assign;
                        }
                        else
                        {
                            Result = (int)PythonLexerToken.DblDiv;
                        }
                    }
                    else if (NextChar == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_div_assign;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Div;
                    }

                    break;
                case '%':
                    if (CurChar() == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_mod_assign;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Percent;
                    }

                    break;
                case '@':
                    // '@' always produces Decorator, and ParseClassBody dispatches on that token
                    // to ParseDecorator.
                    Result = (int)PythonLexerToken.Decorator;
                    break;
                case '^':
                    if (CurChar() == '=')
                    {
                        currentPos++;
                        Result = (int)PythonLexerToken.Op_xor_assign;
                    }
                    else
                    {
                        Result = (int)PythonLexerToken.Carret;
                    }

                    break;
                default:
                    break;
            }

            return Result;
        }

        /// <summary>
        /// Performs lexical parsing of a binary number.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexBinNumber()
        {
            // Called with currentPos just past the "0b" prefix. The loop consumes 0, 1 and '_' and
            // stops at anything else: "0b10_1" is one Integer_Literal, while "0b12" stops before
            // the 2. Because && binds tighter than ||, the test means "below '0', or above '1' and
            // not '_'".
            int SourceLength = source.Length;
            while (currentPos < SourceLength)
            {
                char dig = source[currentPos];
                if (dig < '0' || dig > '1' && dig != '_')
                {
                    break;
                }

                currentPos++;
            }

            return (int)PythonLexerToken.Integer_Literal;
        }

        /// <summary>
        /// Performs lexical parsing of a oct number.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexOctNumber()
        {
            // The same scan as LexBinNumber for digits 0 to 7, entered after "0o"; "0o78" stops
            // before the 8, which is left for the next token.
            int SourceLength = source.Length;
            while (currentPos < SourceLength)
            {
                char dig = source[currentPos];
                if (dig < '0' || dig > '7' && dig != '_')
                {
                    break;
                }

                currentPos++;
            }

            return (int)PythonLexerToken.Integer_Literal;
        }

        /// <summary>
        /// Performs lexical parsing of a number literal.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexHexNumber()
        {
            // Entered after "0x". It accepts digits, a to f in either case, and '_'. With no
            // digits, as in "0x" followed by a space, the token still ends as Integer_Literal
            // covering only the prefix.
            int SourceLength = source.Length;
            while (currentPos < SourceLength)
            {
                char dig = source[currentPos];
                if ((dig < '0' || dig > '9') && (dig < 'a' || dig > 'f') &&
                    (dig < 'A' || dig > 'F') &&
                    dig != '_')
                {
                    break;
                }

                currentPos++;
            }

            return (int)PythonLexerToken.Integer_Literal;
        }

        /// <summary>
        /// Performs lexical parsing of a number.
        /// </summary>
        protected override void LexNum()
        {
            // The first character is consumed without a check. LexNumber calls this only when a
            // digit, or a sign followed by a digit, is at currentPos, so the loop then takes
            // further digits and '_' separators.
            currentPos++;

            int SourceLength = source.Length;
            while (currentPos < SourceLength)
            {
                char dig = source[currentPos];
                if ((dig < '0' || dig > '9') && (dig != '_'))
                {
                    break;
                }

                currentPos++;
            }
        }

        /// <summary>
        /// Performs lexical parsing of a number literal.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexNumber()
        {
            // Builds the literal in stages, each guarded by a bounds check: an optional radix
            // prefix, the integer digits, a fraction, an exponent, then an imaginary suffix. The
            // token kind is upgraded as each stage matches. For "1.5e-3j": LexNum takes 1, the dot
            // and 5 give Double_Literal, e-3 gives Float_Literal, and the trailing j gives
            // Imag_Literal.
            char ch = source[currentPos];
            int SourceLength = source.Length;
            int result;
            int ind;
            result = (int)PythonLexerToken.Integer_Literal;

            // A sign that is not followed by a digit goes to LexSymbol, so operators such as "+="
            // still lex correctly. With a digit, the later LexNum call steps over the sign
            // together with the digits.
            if (ch == '+' || ch == '-')
            {
                ind = currentPos + 1;
                if (ind >= SourceLength || source[ind] < '0' || source[ind] > '9')
                {
                    return LexSymbol();
                }
            }

            // A leading 0 followed by x, o or b in either case selects the radix scanner.
            // currentPos is moved past the two-character prefix before that scanner runs.
            if (ch == '0')
            {
                ind = currentPos + 1;
                if (ind < SourceLength)
                {
                    if (source[ind] == 'x' || source[ind] == 'X')
                    {
                        currentPos = ind + 1;
                        return LexHexNumber();
                    }
                }

                if (ind < SourceLength)
                {
                    if (source[ind] == 'o' || source[ind] == 'O')
                    {
                        currentPos = ind + 1;
                        return LexOctNumber();
                    }
                }

                if (ind < SourceLength)
                {
                    if (source[ind] == 'b' || source[ind] == 'B')
                    {
                        currentPos = ind + 1;
                        return LexBinNumber();
                    }
                }
            }

            LexNum();

            // like "1.25", "1.", "123.e-15", "1."
            if (currentPos < SourceLength)
            {
                ch = source[currentPos];
                // A dot after the digits is always consumed and makes the token Double_Literal,
                // whether or not digits follow. "1.25" takes the fraction, while "1." and "1.x"
                // end right after the dot.
                if (ch == '.')
                {
                    if (currentPos < (SourceLength - 1))
                    {
                        ch = source[currentPos + 1];
                        if (ch >= '0' && ch <= '9')
                        {
                            currentPos++;
                            LexNum();
                            result = (int)PythonLexerToken.Double_Literal;
                        }
                        else
                        {
                            currentPos++;
                            result = (int)PythonLexerToken.Double_Literal;
                        }
                    }
                    else
                    {
                        currentPos++;
                        result = (int)PythonLexerToken.Double_Literal;
                    }
                }
            }

            if (currentPos < SourceLength)
            {
                ch = source[currentPos];
                // An exponent is taken only when a digit follows the e, optionally after a single
                // sign. "2e10" and "2e+10" become Float_Literal. In "2e" or "2e+" the e is left
                // for the next token and the kind stays as it was.
                if (ch == 'E' || ch == 'e')
                {
                    ind = currentPos + 1;
                    if (ind < SourceLength)
                    {
                        ch = source[ind];
                        if (ch == '+' || ch == '-')
                        {
                            ind++;
                        }
                    }

                    if (ind < SourceLength)
                    {
                        ch = source[ind];
                        if (ch >= '0' && ch <= '9')
                        {
                            currentPos = ind;
                            LexNum();
                            result = (int)PythonLexerToken.Float_Literal;
                        }
                    }
                }
            }

            if (currentPos < SourceLength)
            {
                char pch = source[currentPos];
                // A j or J right after any of the forms above makes the whole token Imag_Literal,
                // as in "3j" or "1.5e2J".
                if (pch == 'J' || pch == 'j')
                {
                    currentPos++;
                    result = (int)PythonLexerToken.Imag_Literal;
                }
            }

            return result;
        }

        /// <summary>
        /// Performs lexical parsing of a comment string.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexComment()
        {
            // Everything from the '#' that selected this procedure to the end of source becomes
            // one comment token.
            int SourceLength = source.Length;
            currentPos = SourceLength;
            return (int)PythonLexerToken.SingleLineComment_Literal;
        }

        /// <summary>
        /// Performs lexical parsing of a text string.
        /// </summary>
        /// <param name="startChar">The string start character.</param>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexString(char startChar)
        {
            // Scans for a closing startChar that is not escaped. Quote flips on every backslash
            // and is cleared by any other character, so a quote after two backslashes closes the
            // string while a quote after one does not. If no closing quote is found, the token
            // runs to the end of source and State is not changed, so single-line strings never
            // resume on a later pass.
            int SourceLength = source.Length;
            bool Quote = false;
            while (currentPos < SourceLength)
            {
                char Ch = source[currentPos];
                if ((Ch == startChar) && !Quote)
                {
                    currentPos++;
                    break;
                }

                currentPos++;
                if (Ch == '\\')
                {
                    Quote = !Quote;
                }
                else
                {
                    Quote = false;
                }
            }

            // A string opened with a single quote is reported as Character_Literal and one opened
            // with a double quote as String_Literal; GetLexerStyle and ParseSimpleExpression
            // handle the two alike.
            if (startChar == '\'')
            {
                return (int)PythonLexerToken.Character_Literal;
            }

            return (int)PythonLexerToken.String_Literal;
        }

        /// <summary>
        /// Performs lexical parsing of a text string.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexString()
        {
            // The opening quote is consumed, then SkipCharNumber looks for two more of the same
            // quote. Three in a row start a triple-quoted string scanned by LexStringEnd; anything
            // else uses the single-line scan. For the empty string "", SkipCharNumber gives the
            // second quote back, and LexString(startChar) closes the token on it at once.
            char startChar = source[currentPos];
            currentPos++;
            int count = SkipCharNumber(startChar);
            if (count == 3)
            {
                return LexStringEnd(startChar, StateNormal);
            }

            return LexString(startChar);
        }

        /// <summary>
        /// Performs lexical parsing of a string end.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexStringEnd()
        {
            // Registered for StateString: resumes, on a later pass, a triple-quoted string opened
            // with double quotes.
            return LexStringEnd('"', StateNormal);
        }

        /// <summary>
        /// Performs lexical parsing of a string end.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexStringEnd2()
        {
            // Registered for StateString2: resumes a triple-quoted string opened with single
            // quotes.
            return LexStringEnd('\'', StateNormal);
        }

        /// <summary>
        /// Performs lexical parsing of a string end.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexStringEnd(char startChar, int state)
        {
            // Scans for three unescaped copies of startChar. Each unescaped quote is consumed, and
            // SkipCharNumber checks whether two more of the same kind follow; when it finds only
            // one more, it rewinds, so a pair of quotes inside the string is read again one
            // character at a time. A quote of the other kind, or an escaped one, is simply
            // skipped. On success State becomes the state argument.
            int SourceLength = source.Length;
            bool Quote = false;
            while (currentPos < SourceLength)
            {
                char Ch = source[currentPos];
                if (Ch == '\"' || Ch == '\'')
                {
                    if (!Quote)
                    {
                        currentPos++;
                        if ((Ch == startChar) && (SkipCharNumber(Ch) == 3))
                        {
                            State = state;

                            return (int)PythonLexerToken.String_Literal;
                        }
                    }
                    else
                    {
                        currentPos++;
                    }
                }
                else
                {
                    currentPos++;
                }

                // Escape tracking runs after the character has been consumed and applies to every
                // character, quotes included, so any quote clears a pending backslash.
                if (Ch == '\\')
                {
                    Quote = !Quote;
                }
                else
                {
                    Quote = false;
                }
            }

            // Reached only when the source ends inside the string. The saved state selects which
            // resume procedure InitLexer registered, LexStringEnd or LexStringEnd2.
            State = startChar == '\'' ? StateString2 : StateString;
            return (int)PythonLexerToken.String_Literal;
        }

        /// <summary>
        /// Performs lexical parsing of a whitespace characters.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexWhitespace()
        {
            LexSpace();
            return (int)PythonLexerToken.Whitespace_Literal;
        }

        /// <summary>
        /// Performs lexical parsing of an identifier.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexIdentifier()
        {
            // LexIdent consumes the identifier first. If a quote follows at once, the identifier
            // is tried as a string prefix, so r"x" or rb'x' becomes a single token that starts at
            // the prefix.
            LexIdent();
            if (currentPos < source.Length)
            {
                if (source[currentPos] == '"' || (source[currentPos] == '\''))
                {
                    if (prefixesStr.IndexOf(TokenString.ToLower()) >= 0)
                    {
                        return LexString();
                    }
                    else if (prefixesByte.IndexOf(TokenString.ToLower()) >= 0)
                    {
                        LexString();
                        return (int)PythonLexerToken.Byte_Literal;
                    }
                }
            }

            // Anything that is not a prefixed string is passed to the classifier, which picks the
            // token value from the token's position and text; GetLexerStyle and the parser both
            // work with that value.
            Point p = TokenPosition;
            return classifier.ClassifyIdentifier(p.X, p.Y, TokenString);
        }

        /// <summary>
        /// Determines whether the character after the current one starts a string.
        /// </summary>
        /// <returns><b>True</b> if a quote character follows, otherwise <b>false</b>.</returns>
        protected bool IsStringNext()
        {
            // Looks one character past currentPos, which still points at the prefix letter,
            // without consuming anything. Reaching the end of source counts as no quote.
            if (currentPos + 1 < source.Length)
            {
                char ch = source[currentPos + 1];
                return ch == '"' || ch == '\'';
            }

            return false;
        }

        /// <summary>
        /// Performs lexical parsing of a string interpolation tokens.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexStringInterpolation()
        {
            // Reached for f or F. When a quote follows the letter directly, the letter is consumed
            // and the f-string is lexed. Otherwise the text is lexed as an ordinary identifier;
            // that path also catches fr"…" through the prefix table, because the letter after f is
            // r and not a quote.
            if (IsStringNext())
            {
                currentPos++;
                char startChar = source[currentPos];

                return LexStringInterpolation(startChar);
            }
            else
            {
                return LexIdentifier();
            }
        }

        /// <summary>
        /// Performs lexical parsing of a string interpolation tokens.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexStringInterpolation(char startChar)
        {
            // Consumes the opening quote and stores the quote kind in the lexer state, so each
            // scan that resumes after a replacement field knows which quote closes the string.
            currentPos++;
            State = startChar == '"' ? StateInterpolation : StateInterpolation1;
            return LexStringInterpolationEnd(startChar);
        }

        /// <summary>
        /// Performs lexical parsing of a string interpolation tokens.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexStringInterpolationEnd()
        {
            return LexStringInterpolationEnd('"');
        }

        /// <summary>
        /// Performs lexical parsing of a string interpolation tokens.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexStringInterpolation1End()
        {
            return LexStringInterpolationEnd('\'');
        }

        /// <summary>
        /// Performs lexical parsing of a string.
        /// </summary>
        /// <param name="startChar">Start char.</param>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexStringInterpolationEnd(char startChar)
        {
            // Scans the literal text of an f-string. An unescaped startChar closes the string and
            // returns to StateNormal. A doubled {{ is literal text and both braces are skipped. A
            // single { switches to the matching Content state: if it is the first character of
            // this token it becomes an Open_brace token; otherwise the text before it is returned
            // as String_Literal and the brace is left for the next call.
            int SourceLength = source.Length;
            bool Quote = false;
            while (currentPos < SourceLength)
            {
                char Ch = source[currentPos];
                if (Ch == startChar && !Quote)
                {
                    currentPos++;
                    State = StateNormal;
                    return (int)PythonLexerToken.String_Literal;
                }
                else if (Ch == '{')
                {
                    // The doubled-brace check needs the second character inside the source; a { at
                    // the very end is treated as the start of a replacement field.
                    if (currentPos + 1 < SourceLength && source[currentPos + 1] == '{')
                    {
                        currentPos += 2;
                    }
                    else
                    {
                        State = startChar == '"' ? StateInterpolationContent
                            : StateInterpolationContent1;
                        // For f"a{b}{c}", the first call returns f"a as String_Literal and stops
                        // before the brace, which the Content state then lexes as a symbol. After
                        // the first } the state is StateInterpolation again, and the next call
                        // starts exactly at the second {, so that brace is returned here as
                        // Open_brace.
                        if (currentPos == tokenPos)
                        {
                            currentPos++;
                            return (int)PythonLexerToken.Open_brace;
                        }

                        return (int)PythonLexerToken.String_Literal;
                    }
                }
                else
                {
                    if (Ch == '\\')
                    {
                        Quote = !Quote;
                    }
                    else
                    {
                        Quote = false;
                    }

                    currentPos++;
                }
            }

            // The source ended inside the literal text. The interpolation state that matches the
            // opening quote is kept, so the next pass resumes the same f-string.
            State = startChar == '\"' ? StateInterpolation : StateInterpolation1;
            return (int)PythonLexerToken.String_Literal;
        }

        /// <summary>
        /// Performs create token for indent.
        /// </summary>
        /// <returns></returns>
        protected virtual int LexStringInterpolationIdentifier()
        {
            // Inside a replacement field every identifier is returned as Identifier_Literal; the
            // classifier is not consulted.
            LexIdent();
            return (int)PythonLexerToken.Identifier_Literal;
        }

        /// <summary>
        /// Performs create token for string.
        /// </summary>
        /// <returns></returns>
        protected virtual int LexStringInterpolationString()
        {
            // A string nested inside a replacement field uses the single-line scan only, so triple
            // quotes are not recognised there.
            char startChar = source[currentPos];
            currentPos++;

            return LexString(startChar);
        }

        /// <summary>
        /// Performs lexical parsing of string interpolation symbols.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexStringInterpolationSymbol()
        {
            // A } ends a replacement field of a double-quoted f-string and puts the lexer back in
            // its literal-text state. Any other character is lexed as an ordinary symbol,
            // including operators used inside the field.
            if (source[currentPos] == '}')
            {
                currentPos++;
                State = StateInterpolation;
                return (int)PythonLexerToken.Close_brace;
            }
            else
            {
                return LexSymbol();
            }
        }

        /// <summary>
        /// Performs lexical parsing of an interpolation end symbol.
        /// </summary>
        /// <returns>Lexeme position in the lexeme dictionary.</returns>
        protected virtual int LexStringInterpolation1Symbol()
        {
            // The same as LexStringInterpolationSymbol, except that } returns to
            // StateInterpolation1, the literal state of f-strings opened with a single quote.
            if (source[currentPos] == '}')
            {
                currentPos++;
                State = StateInterpolation1;
                return (int)PythonLexerToken.Close_brace;
            }
            else
            {
                return LexSymbol();
            }
        }

        /// <summary>
        /// Determines whether the specified character is valid in identifier,
        /// excluding the first character.
        /// </summary>
        /// <param name="ch">Character to test.</param>
        /// <returns>
        /// <b>True</b> if the specified character is a valid identifier character,otherwise <b>false</b>.
        /// </returns>
        protected override bool IsIdentChar(char ch)
        {
            // Extends the base identifier test with both XID tables, so a character from either
            // table may appear after the first character of an identifier.
            return base.IsIdentChar(ch) || IsXidFirstChar(ch) || IsXidContinueChar(ch);
        }

        /// <summary>
        /// Determines whether the character is allowed to continue a XID identifier.
        /// </summary>
        /// <param name="ch">The character.</param>
        /// <returns><b>true</b> if the character is allowed;<b>false</b> otherwise.</returns>
        protected virtual bool IsXidContinueChar(char ch)
        {
            return xidContinue.ContainsKey(ch);
        }

        /// <summary>
        /// Determines whether the character is allowed to start a XID identifier.
        /// </summary>
        /// <param name="ch">The character.</param>
        /// <returns><b>true</b> if the character is allowed;<b>false</b> otherwise.</returns>
        protected virtual bool IsXidFirstChar(char ch)
        {
            return xidStart.ContainsKey(ch);
        }

        /// <summary>
        /// Initializes the language.
        /// </summary>
        protected override void InitLanguage()
        {
            Scheme.FileType = "Python";
        }

        /// <summary>
        /// Initializes XID identifier character tables.
        /// </summary>
        protected virtual void InitXid()
        {
            // Both tables must be filled before InitLexer registers identifier starts, because it
            // reads xidStart.Keys while registering.
            InitXidStart();
            InitXidContinue();
        }

        /// <summary>
        /// Adds a range of XidStart characters.
        /// </summary>
        protected virtual void AddXidStart(char start, char end)
        {
            // Adds every character from start to end inclusive. The ranges that InitXidStart
            // passes overlap, and Dictionary.Add throws on a duplicate key, so the ContainsKey
            // check is what lets overlapping ranges be added.
            for (char c = start; c <= end; c++)
            {
                if (!xidStart.ContainsKey(c))
                {
                    xidStart.Add(c, c);
                }
            }
        }

        /// <summary>
        /// Adds a range of XidContinue characters.
        /// </summary>
        protected virtual void AddXidContinue(char start, char end)
        {
            // The same as AddXidStart, for the continue table.
            for (char c = start; c <= end; c++)
            {
                if (!xidContinue.ContainsKey(c))
                {
                    xidContinue.Add(c, c);
                }
            }
        }

        /// <summary>
        /// Initializes XidStart characters.
        /// </summary>
        protected virtual void InitXidStart()
        {
            // The two ranges overlap, and InitXidContinue adds the same two, so every character
            // here may both start and continue an identifier.
            AddXidStart((char)0x00C0, (char)0x024E);
            AddXidStart((char)0x00df, (char)0x02af);
        }

        /// <summary>
        /// Initializes XidContinue characters.
        /// </summary>
        protected virtual void InitXidContinue()
        {
            AddXidContinue((char)0x00C0, (char)0x024E);
            AddXidContinue((char)0x00df, (char)0x02af);
        }

        /// <summary>
        /// Initializes the lexer.
        /// </summary>
        protected override void InitLexer()
        {
            // The base lexer is set up first. Prefixes and XID tables must exist before the
            // registrations below: xidStart.Keys is read while registering, and LexIdentifier
            // reads the prefix lists as soon as lexing starts.
            base.InitLexer();

            InitPrefixes();
            InitXid();

            // Delegates are stored in protected fields, which derived classes can also pass to
            // RegisterLexerProc.
            lexWhitespaceProc = new LexerProc(LexWhitespace);
            lexSymbolProc = new LexerProc(LexSymbol);
            lexIdentifierProc = new LexerProc(LexIdentifier);
            lexNumberProc = new LexerProc(LexNumber);
            lexStringProc = new LexerProc(LexString);
            lexStringEndProc = new LexerProc(LexStringEnd);
            lexStringEnd2Proc = new LexerProc(LexStringEnd2);
            lexCommentProc = new LexerProc(LexComment);

            lexStringInterpolationProc = new LexerProc(LexStringInterpolation);
            lexStringInterpolationEndProc = new LexerProc(LexStringInterpolationEnd);
            lexStringInterpolationIdentifierProc = new LexerProc(LexStringInterpolationIdentifier);
            lexStringInterpolationSymbolProc = new LexerProc(LexStringInterpolationSymbol);
            lexStringInterpolationStringProc = new LexerProc(LexStringInterpolationString);
            lexStringInterpolation1EndProc = new LexerProc(LexStringInterpolation1End);
            lexStringInterpolation1SymbolProc = new LexerProc(LexStringInterpolation1Symbol);

            RegisterLexerProc(StateNormal, lexWhitespaceProc);
            RegisterLexerProc(StateNormal, '!', '\u00FF', lexSymbolProc);
            RegisterLexerProc(StateNormal, 'a', 'z', lexIdentifierProc);
            RegisterLexerProc(StateNormal, 'A', 'Z', lexIdentifierProc);
            RegisterLexerProc(StateNormal, '_', lexIdentifierProc);
            // These ranges match the XID tables, so such characters can also start an identifier.
            RegisterLexerProc(StateNormal, (char)0x00C0, (char)0x024E, lexIdentifierProc);
            RegisterLexerProc(StateNormal, (char)0x00df, (char)0x02af, lexIdentifierProc);
            RegisterLexerProc(StateNormal, xidStart.Keys.ToArray(), lexIdentifierProc);
            RegisterLexerProc(StateNormal, '0', '9', lexNumberProc);
            RegisterLexerProc(StateNormal, new char[] { '+', '-' }, lexSymbolProc);
            RegisterLexerProc(StateNormal, new char[] { '"', '\'' }, lexStringProc);

            // '#' starts a comment that LexComment runs to the end of source.
            RegisterLexerProc(StateNormal, '#', lexCommentProc);
            // StateString and StateString2 get one procedure each, registered without a character
            // range.
            RegisterLexerProc(StateString, lexStringEndProc);
            RegisterLexerProc(StateString2, lexStringEnd2Proc);

            // f and F are also bound to LexStringInterpolation, which falls back to LexIdentifier
            // when no quote follows the letter.
            RegisterLexerProc(StateNormal, new char[] { 'f', 'F' }, lexStringInterpolationProc);
            RegisterLexerProc(StateInterpolation, '!', '\u00FF', lexStringInterpolationEndProc);
            RegisterLexerProc(StateInterpolation1, '!', '\u00FF', lexStringInterpolation1EndProc);

            // Inside a replacement field, symbols (the closing } included) go to the procedure
            // that can leave the field; letters, '_' and backslash go to the identifier procedure;
            // quotes go to the nested string scanner; digits go to LexNumber.
            RegisterLexerProc(StateInterpolationContent, '!', '\u00FF', lexStringInterpolationSymbolProc);
            RegisterLexerProc(StateInterpolationContent, '}', lexStringInterpolationSymbolProc);
            RegisterLexerProc(StateInterpolationContent, new char[] { '+', '-' }, lexStringInterpolationSymbolProc);
            RegisterLexerProc(StateInterpolationContent, 'a', 'z', lexStringInterpolationIdentifierProc);
            RegisterLexerProc(StateInterpolationContent, 'A', 'Z', lexStringInterpolationIdentifierProc);
            RegisterLexerProc(StateInterpolationContent, new char[] { '_', '\\' }, lexStringInterpolationIdentifierProc);
            RegisterLexerProc(StateInterpolationContent, new char[] { '"', '\'' }, lexStringInterpolationStringProc);
            RegisterLexerProc(StateInterpolationContent, '0', '9', lexNumberProc);

            // The Content1 registrations mirror the Content ones for single-quoted f-strings; they
            // differ only in which literal state } returns to.
            RegisterLexerProc(StateInterpolationContent1, '!', '\u00FF', lexStringInterpolation1SymbolProc);
            RegisterLexerProc(StateInterpolationContent1, '}', lexStringInterpolation1SymbolProc);
            RegisterLexerProc(StateInterpolationContent1, new char[] { '+', '-' }, lexStringInterpolation1SymbolProc);
            RegisterLexerProc(StateInterpolationContent1, 'a', 'z', lexStringInterpolationIdentifierProc);
            RegisterLexerProc(StateInterpolationContent1, 'A', 'Z', lexStringInterpolationIdentifierProc);
            RegisterLexerProc(StateInterpolationContent1, new char[] { '_', '\\' }, lexStringInterpolationIdentifierProc);
            RegisterLexerProc(StateInterpolationContent1, new char[] { '"', '\'' }, lexStringInterpolationStringProc);
            RegisterLexerProc(StateInterpolationContent1, '0', '9', lexNumberProc);
        }

        /// <summary>
        /// Determines whether the specified token is keyword.
        /// </summary>
        /// <param name="token">Token in the lexeme dictionary.</param>
        /// <returns>True if token is keyword, otherwise false.</returns>
        protected virtual bool IsKeywordToken(int token)
        {
            // Keyword knowledge comes from the classifier. GetLexerStyle and SkipTo both ask
            // through this method.
            return classifier.IsReswordToken(token);
        }

        /// <summary>
        /// Gets the language text style.
        /// </summary>
        /// <param name="token">Token in the lexeme dictionary.</param>
        /// <returns>Language text style.</returns>
        protected override int GetLexerStyle(int token)
        {
            // The order of checks matters: keywords come first, then the symbol range from
            // Open_brace to LastSymbolToken, then the literal kinds. Any token not listed,
            // whitespace included, gets WhitespaceStyle.
            if (IsKeywordToken(token))
            {
                return ReswordStyle;
            }

            if (token >= (int)PythonLexerToken.Open_brace &&
                token <= LastSymbolToken)
            {
                return SymbolStyle;
            }

            switch (token)
            {
                case (int)PythonLexerToken.Integer_Literal:
                case (int)PythonLexerToken.Float_Literal:
                case (int)PythonLexerToken.Double_Literal:
                case (int)PythonLexerToken.Imag_Literal:
                    return NumberStyle;
                case (int)PythonLexerToken.Character_Literal:
                case (int)PythonLexerToken.String_Literal:
                    return StringStyle;
                case (int)PythonLexerToken.Byte_Literal:
                    // Byte literals, method names and type names return indices outside the
                    // private style constants: LexTokenByte and the two PythonLexToken values.
                    return LexTokenByte;
                case (int)PythonLexerToken.Identifier_Literal:
                    return IdentifierStyle;
                case (int)PythonLexerToken.Method_Literal:
                    return (int)PythonLexToken.MethodName;
                case (int)PythonLexerToken.Type_Literal:
                    return (int)PythonLexToken.TypeName;
                case (int)PythonLexerToken.SingleLineComment_Literal:
                    return CommentStyle;
                case (int)PythonLexerToken.Identifier_Qualified:
                    // Identifier_Qualified tokens use whatever style index was set through
                    // CustomIdentifierStyle; by default that is 0, the same index as
                    // IdentifierStyle.
                    return CustomIdentifierStyle;
                default:
                    return WhitespaceStyle;
            }
        }

        /// <summary>
        /// Skips multiple chars.
        /// </summary>
        /// <param name="startChar">Start char.</param>
        /// <returns>Number of chars.</returns>
        private int SkipCharNumber(char startChar)
        {
            // Counts the quote already consumed as 1 and consumes up to two more copies of
            // startChar. For three quotes the loop stops at 3 with all of them consumed; with
            // four, the fourth is left in place.
            int SourceLength = source.Length;
            int count = 1;
            int dotpos = currentPos;

            while (currentPos < SourceLength && (source[currentPos] == startChar))
            {
                count++;
                currentPos++;
                if (count == 3)
                {
                    break;
                }
            }

            // A count of 2 means an empty pair such as "", so the second quote is given back by
            // restoring currentPos and 1 is returned. Callers therefore see only 1 or 3.
            if (count == 2)
            {
                count = 1;
                currentPos = dotpos;
            }

            return count;
        }

        /// <summary>
        /// Adds a node to the syntax tree.
        /// </summary>
        protected virtual void AddNode(ISyntaxNode node)
        {
            // Adds to whatever node is on top of the SyntaxTree stack, so parsers Push a node
            // before parsing its children and Pop it in a finally block.
            SyntaxTree.Current.AddChild(node);
        }

        /// <summary>
        /// Adds an attribute to the current node.
        /// </summary>
        protected virtual void AddAttribute(ISyntaxAttribute attr)
        {
            // Adds to the node on top of the SyntaxTree stack. ParseBlock relies on this to put
            // scope attributes on whichever node is open when it is called.
            SyntaxTree.Current.AddAttribute(attr);
        }

        /// <summary>
        /// Adds a name attribute and qualified identifier to node to the specified node.
        /// </summary>
        protected virtual void AddNameDeclaration(
            ISyntaxNode node,
            Point position,
            string identifier,
            ISyntaxNode identNode)
        {
            // The two attributes are added independently: an empty identifier skips the Name
            // attribute, and a null identNode skips the qualified-identifier attribute.
            if (identifier != string.Empty)
            {
                node.AddAttribute(new SyntaxAttribute(
                    position, PythonNodeType.Name.ToString(),
                    identifier));
            }

            if (identNode is not null)
            {
                node.AddAttribute(new SyntaxAttribute(
                    position, "Qualified Identifier",
                    identNode));
            }
        }

        /// <summary>
        /// Adds a type declaration attribute to node to the specified node.
        /// </summary>
        protected virtual void AddTypeDeclaration(
            ISyntaxNode node,
            Point typePos,
            string type,
            ISyntaxNode typeNode)
        {
            // ParseBaseSpecifier and ParseInvocationExpression pass an empty type string, so for
            // them only the Type Declaration attribute that holds the expression node is added.
            if (type != string.Empty)
            {
                node.AddAttribute(new SyntaxAttribute(
                    typePos,
                    PythonNodeType.Type.ToString(),
                    type));
            }

            if (typeNode is not null)
            {
                node.AddAttribute(new SyntaxAttribute(
                    typePos,
                    "Type Declaration",
                    typeNode));
            }
        }

        /// <summary>
        /// Determines whether the specified square token is start of comment or not.
        /// </summary>
        protected virtual bool IsComment(int tok)
        {
            return (tok == (int)PythonLexerToken.SingleLineComment_Literal);
        }

        /// <summary>
        /// Parses the current comment in the code.
        /// </summary>
        /// <returns>
        /// Returns a pointer to the parsed comment.
        /// </returns>
        protected virtual bool ParseComment()
        {
            // One outline comment node covers a whole run of consecutive comment lines. It is
            // stored in Comments, not in the tree; FixupComments places it later.
            var node = new SyntaxNode(TokenPosition, SyntaxParserConsts.OutlineCommentText, (int)PythonNodeType.Comment, SyntaxNodeOptions.None);
            node.AddAttribute(new SyntaxAttribute(node.Position, SyntaxConsts.OutlineText, node.Name));
            Comments.Add(node);
            Point p = CurrentPosition;
            // Comment and whitespace tokens are consumed until something else appears. p is
            // refreshed only on comment tokens, so trailing whitespace does not extend the range.
            while (IsComment(Token) || Token == (int)PythonLexerToken.Whitespace_Literal)
            {
                if (Token != (int)PythonLexerToken.Whitespace_Literal)
                {
                    p = CurrentPosition;
                }

                NextToken();
            }

            node.Range.EndPoint = p;
            // A run that spans several lines is marked SuppressReparsing; a single comment line is
            // not.
            if (node.Range.EndPoint.Y > node.Range.StartPoint.Y)
            {
                node.Options |= SyntaxNodeOptions.SuppressReparsing;
            }

            return true;
        }

        /// <inheritdoc/>
        public override void RestoreState(bool restore)
        {
            base.RestoreState(restore);
        }

        /// <inheritdoc/>
        public override int NextToken()
        {
            // Records the token being left behind before advancing, so after the call
            // prevValidToken is the last significant token already consumed. LineContinuation is
            // recorded even though IsValidToken rejects it; that is how IsLineContinuation learns
            // that the previous line ended with a backslash.
            int token = Token;

            if (IsValidToken(token) || token == (int)PythonLexerToken.LineContinuation)
            {
                prevValidToken = token;
            }

            return base.NextToken();
        }

        /// <summary>
        /// Determines whether the specified token is valid.
        /// </summary>
        protected override bool IsValidToken(int tok)
        {
            // Whitespace, comments and line continuations do not matter to the grammar; MoveNext
            // skips them.
            return (tok != (int)PythonLexerToken.Whitespace_Literal) && !IsComment(tok) &&
                tok != (int)PythonLexerToken.LineContinuation;
        }

        /// <summary>
        /// Reports syntax error.
        /// </summary>
        /// <param name="token">Error token.</param>
        protected virtual void SyntaxError(int token)
        {
            // Errors are added only when Stack is empty; both other overloads apply the same
            // check.
            if (Stack.Count == 0)
            {
                ISyntaxError err = new SyntaxError(
                    TokenPosition,
                    TokenString,
                    ((PythonLexerToken)token).ToString() + " " + StringConsts.ErrExpected);
                // When the offending token is on a different line from prevPosition, which
                // MoveNext captured before the last advance, the error is moved back to
                // prevPosition with a range one character wide. A missing ':' at the end of a
                // header is therefore marked on that header line rather than on the next line.
                if (prevPosition.Y != TokenPosition.Y)
                {
                    err.Position = prevPosition;
                    err.Range.EndPoint = new Point(prevPosition.X + 1, prevPosition.Y);
                }

                SyntaxTree.Current.AddError(err);
            }
        }

        /// <summary>
        /// Reports syntax error.
        /// </summary>
        protected virtual void SyntaxError()
        {
            if (Stack.Count == 0)
            {
                SyntaxError(StringConsts.ErrSyntax);
            }
        }

        /// <summary>
        /// Reports syntax error.
        /// </summary>
        protected virtual void SyntaxError(string error)
        {
            if (Stack.Count == 0)
            {
                SyntaxTree.Current.AddError(
                    new SyntaxError(TokenPosition, TokenString,
                    error));
            }
        }

        /// <summary>
        /// Searches a specified synchronization token. Continues to parse tokens before token synchronization occurs.
        /// </summary>
        /// <param name="token1">Syncronizatin token.</param>
        /// <param name="token2">Syncronizatin token.</param>
        protected virtual bool SkipTo(int token1, int token2)
        {
            // Moves at least once unless it is already on a sync token or at EOF, and stops early
            // at the first keyword reached after a move, leaving that keyword as the current
            // token.
            while (!Eof && Token != token1 && Token != token2)
            {
                MoveNext();
                if (IsKeywordToken(Token))
                {
                    break;
                }
            }

            // The result shows whether a sync token stopped the loop, as opposed to a keyword or
            // EOF.
            return Token == token1 || Token == token2;
        }

        /// <summary>
        /// Searches a specified synchronization token. Continues to parse tokens before token synchronization occurs.
        /// </summary>
        /// <param name="token">Syncronizatin token.</param>
        protected virtual bool SkipTo(int token)
        {
            return SkipTo(token, token);
        }

        /// <summary>
        /// Determines whether the specified lexer token may be an identifier.
        /// </summary>
        /// <returns><b>True</b> if <c>token</c> may be an identifier, otherwise <b>false</b>.</returns>
        protected virtual bool IsIdentifierToken(int token)
        {
            // Identifier_Qualified counts here but not in IdentifierExpected, whose list holds
            // Identifier, Type, Method and None.
            return token == (int)PythonLexerToken.Identifier_Literal ||
                token == (int)PythonLexerToken.Method_Literal ||
                token == (int)PythonLexerToken.Type_Literal ||
                token == (int)PythonLexerToken.Identifier_Qualified;
        }

        /// <summary>
        /// Gets next token.
        /// </summary>
        protected virtual int MoveNext()
        {
            // prevPosition is saved before advancing, and parsers close node ranges with it, so a
            // node ends where the lexer stood before the token that follows the node.
            prevPosition = CurrentPosition;
            var t = NextToken();
            while (!Eof && !IsValidToken(t))
            {
                // ParseComment consumes the comment tokens itself, so the loop re-reads Token
                // rather than advancing again.
                if (IsComment(Token))
                {
                    ParseComment();
                    t = Token;
                }
                else
                {
                    t = NextToken();
                }
            }

            // Triple-quoted strings get extra handling. If the new token opens one, or the lexer
            // is still inside an unfinished one, every further piece is read while the state stays
            // StateString or StateString2. The joined text becomes a Doc Comment attribute on the
            // node on top of SyntaxTree. A one-line string such as '''x''' qualifies as well, with
            // no extra pieces read. The last piece is left as the current token.
            if (State == StateString || State == StateString2 || IsDocComment())
            {
                var attrPos = TokenPosition;
                var node = SyntaxTree.Current;
                string s = TokenString;

                while (!Eof && (State == StateString || State == StateString2))
                {
                    // stringPos is pinned to the start of the first piece, so IsBlockEnd measures
                    // indentation from there while the remaining pieces are read.
                    if (stringPos < 0)
                    {
                        stringPos = tokenPos;
                    }

                    t = NextToken();
                    // Pieces are joined with CRLF; the first piece is taken as is while s is still
                    // empty.
                    if (!string.IsNullOrEmpty(s))
                    {
                        s += "\r\n" + TokenString;
                    }
                    else
                    {
                        s += TokenString;
                    }
                }

                // TrimDocComment strips the quotes and outer whitespace. An empty docstring of six
                // quote characters trims to nothing, and no attribute is added.
                s = TrimDocComment(s);
                if (node != null && !string.IsNullOrEmpty(s))
                {
                    node.AddAttribute(new SyntaxAttribute(
                        attrPos, "Doc Comment", s));
                }
            }

            return t;
        }

        /// <summary>
        /// Parses a file unit in the source code.
        /// </summary>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseUnit()
        {
            // The root becomes the Unit node at the origin, with a block-scope attribute and a
            // File Specifier attribute; the body is then parsed straight into it.
            ISyntaxNode root = SyntaxTree.Root;
            root.NodeType = (int)PythonNodeType.Unit;
            root.Position = Point.Empty;
            root.AddAttribute(new SyntaxAttribute(
                TokenPosition, SyntaxConsts.BlockScope,
                null));
            root.AddAttribute(new SyntaxAttribute(
                TokenPosition, "File Specifier",
                FileName));
            bool result = ParseUnitBody();
            // The root's range ends at prevPosition as it stands after the last MoveNext.
            SyntaxTree.Root.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// A pre parse callback method. Returns true if declaration can be parsed.
        /// </summary>
        /// <param name="node">Declaration syntax tree node.</param>
        /// <returns>True if declaration should be parsed; false if declaration should be skipped.</returns>
        protected virtual bool BeforeDeclaration(ISyntaxNode node)
        {
            // Override point called before a declaration is parsed. Returning false only makes the
            // caller report failure; parsing carries on regardless.
            return true;
        }

        /// <summary>
        /// A post parse callback method. Returns true if declaration can be parsed.
        /// </summary>
        /// <param name="node">Declaration syntax tree node.</param>
        /// <returns>True if declaration should be parsed; false if declaration should be skipped.</returns>
        protected virtual bool AfterDeclaration(ISyntaxNode node)
        {
            // Override point called after a declaration. As with BeforeDeclaration, false only
            // turns the caller's result into a failure.
            return true;
        }

        /// <summary>
        /// Reports syntax error if current token is not an identifier
        /// or keyword-identifier.
        /// </summary>
        protected virtual bool IdentifierExpected()
        {
            return Expected(identTokens);
        }

        /// <summary>
        /// Reports syntax error if the current token is not equal to token.
        /// </summary>
        protected bool Expected(int token)
        {
            return Expected((PythonLexerToken)token);
        }

        /// <summary>
        /// Reports syntax error if the current token is not equal to tokens.
        /// </summary>
        protected bool Expected(PythonLexerToken[] tokens)
        {
            // Succeeds when the current token is any entry of tokens.
            bool exists = false;

            foreach (PythonLexerToken tok in tokens)
            {
                exists = Token == (int)tok;
                if (exists)
                {
                    break;
                }
            }

            if (!exists)
            {
                // On failure nothing is consumed, and the error names only the first entry of the
                // array.
                SyntaxError(((int)tokens[0]));
            }

            if (exists)
            {
                MoveNext();
            }

            return exists;
        }

        /// <summary>
        /// Reports syntax error if the current token is not equal to token.
        /// </summary>
        protected bool Expected(PythonLexerToken token)
        {
            // Consumes the token only when it matches. On a mismatch it reports the expected token
            // and leaves the position unchanged, so the caller can continue or resynchronise.
            bool exists = Token == (int)token;

            if (!exists)
            {
                SyntaxError((int)token);
            }

            if (exists)
            {
                MoveNext();
            }

            return exists;
        }

        /// <summary>
        /// Parses type declaration (type descriptor) in the source code.
        /// </summary>
        /// <param name="type">Parsed type name.</param>
        /// <param name="node">Parsed type name expression.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseType(out string type, out ISyntaxNode node)
        {
            // After the name, an opening bracket starts a subscript such as List[int].
            // ParseSimpleExpression reads it as a list display; the result is added under the name
            // node, or becomes the node when the name failed.
            var result = ParseTypeName(out type, out node);
            if (Token == (int)PythonLexerToken.Open_bracket)
            {
                ISyntaxNode expr = null;
                if (ParseSimpleExpression(ref expr))
                {
                    if (node is not null)
                    {
                        node.AddChild(expr);
                    }
                    else
                    {
                        node = expr;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Parses type declaration (type descriptor) in the source code.
        /// </summary>
        /// <param name="node">Parsed type name expression.</param>
        /// <param name="options">Syntax node options.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool TryParseTupleExpression(ref ISyntaxNode node, SyntaxNodeOptions options)
        {
            // Speculative: a parenthesised form counts as a tuple only when it is empty or
            // contains at least one comma. (a, b) and (a,) succeed. (a) fails, and the caller
            // parses it another way. node is assigned in every case, so callers must check the
            // result, not node.
            if (Token != (int)PythonLexerToken.Open_parens)
            {
                return false;
            }

            bool result = true;
            // The lexer state is saved before the '(' is consumed; RestoreState receives true only
            // when the attempt failed.
            SaveState();
            try
            {
                node = new SyntaxNode(TokenPosition, string.Empty,
                    (int)PythonNodeType.TupleDeclaration);
                MoveNext();
                bool m = false;

                SyntaxTree.Push(node);
                try
                {
                    result = true;
                    if (Token == (int)PythonLexerToken.Close_parens)
                    {
                        result = Expected(PythonLexerToken.Close_parens);
                    }
                    else
                    {
                        while (!Eof && Token != (int)PythonLexerToken.Close_parens)
                        {
                            if (!ParseTupleFieldDeclaration(TokenPosition, PythonNodeType.TupleMember, options))
                            {
                                result = false;
                                break;
                            }

                            if (Token != (int)PythonLexerToken.Comma)
                            {
                                break;
                            }

                            m = true;
                            MoveNext();
                        }

                        // m records that at least one comma was seen; without one, a parenthesised
                        // single expression is not a tuple.
                        result = m && Expected(PythonLexerToken.Close_parens);
                    }
                }
                finally
                {
                    SyntaxTree.Pop();
                }
            }
            finally
            {
                RestoreState(!result);
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses the parameter declaration in the source code.
        /// </summary>
        /// <param name="position">Declaration position.</param>
        /// <param name="nodeType">Node type.</param>
        /// <param name="options">Syntax node options.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseTupleFieldDeclaration(
            Point position,
            PythonNodeType nodeType,
            SyntaxNodeOptions options)
        {
            // A leading * for a starred element, as in (*rest, x), is skipped. The element becomes
            // a node of nodeType that wraps the expression and is marked executable. It is added
            // under the current tuple node only when the expression parsed.
            var expr = (ISyntaxNode)null;
            if (Token == (int)PythonLexerToken.Star)
            {
                MoveNext();
            }

            bool result = ParseExpression(ref expr);
            if (result)
            {
                options |= SyntaxNodeOptions.IsExecutable;
                var node = new SyntaxNode(position, string.Empty,
                    (int)nodeType, options);
                node.AddChild(expr);
                AddNode(node);
                node.Range.EndPoint = prevPosition;
            }

            return result;
        }

        /// <summary>
        /// Parses the Python type name.
        /// </summary>
        /// <param name="type">Parsed type name.</param>
        /// <param name="node">Parsed qualified identifier expression.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseTypeName(out string type, out ISyntaxNode node)
        {
            return ParseQualifiedIdentifier(out type, out node);
        }

        /// <summary>
        /// Parses the Python qualified identifier.
        /// </summary>
        /// <param name="identifier">Parsed identifier.</param>
        /// <param name="node">Parsed identifier expression.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseQualifiedIdentifier(
            out string identifier,
            out ISyntaxNode node)
        {
            // Builds a chain rather than a flat list. For os.path.join, the node for os gets a
            // child path, which gets a child join, while identifier accumulates "os.path.join".
            // When the first identifier fails, node stays null and identifier holds the text of
            // the token that was not an identifier, because ParseIdentifier captures TokenString
            // before it checks.
            var p = TokenPosition;
            node = null;

            var result = ParseIdentifier(out identifier);
            if (result)
            {
                node = new SyntaxNode(p, identifier,
                    (int)PythonNodeType.QualifiedIdentifier);
                var resNode = node;
                // The dot is appended to identifier before the next part is read. If that part
                // fails, the result becomes false, but the loop still continues while dots follow.
                while (Token == (int)PythonLexerToken.Dot)
                {
                    identifier += TokenString;
                    MoveNext();

                    p = TokenPosition;
                    if (ParseIdentifier(out string s))
                    {
                        var tnode = new SyntaxNode(p, s,
                            (int)PythonNodeType.QualifiedIdentifier);
                        identifier += s;
                        resNode.AddChild(tnode);
                        resNode = tnode;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns single line comment signature.
        /// </summary>
        /// <returns>String contains the single line comment signature.</returns>
        public override string GetSingleLineComment()
        {
            return "#";
        }

        /// <summary>
        /// Sets default language options.
        /// </summary>
        public override void ResetOptions()
        {
            Options = SyntaxParserConsts.DefaultPythonSyntaxOptions;
        }

        /// <summary>
        /// Sets default array of characters which are used
        /// for auto starting code completion.
        /// </summary>
        public override void ResetCodeCompletionChars()
        {
            CodeCompletionChars =
                SyntaxParserConsts.DefaultPythonCodeCompletionChars.ToCharArray();
        }

        /// <summary>
        /// Resets the language parser.
        /// </summary>
        public override void Reset()
        {
            // Comments must be cleared here because ParseSyntax calls Reset before each parse;
            // otherwise FixupComments would insert the comments of the previous parse again.
            base.Reset();
            Comments.Clear();
        }

        /// <summary>
        /// Reparses the source code.
        /// </summary>
        public override void ReparseText()
        {
            // 1/3 syntax parsing
            ParseSyntax();

            // FixupComments needs the finished tree, so it runs after ParseSyntax, and the model
            // is built from a tree that already holds the comments. The lexer pass comes last
            // because LexIdentifier consults the classifier that ParseSemantic has just rebuilt.
            FixupComments();

            // 2/3 semantic parsing
            ParseSemantic();

            // 3/3 lexer parsing
            base.ReparseText();

            // The notification covers positions 0 to int.MaxValue, which is the whole text. It is
            // skipped when the NoEventNotifications option is set.
            if ((Options & SyntaxOptions.NoEventNotifications) == 0)
            {
                // event notification
                Notify(new SyntaxParserEventArgs(true, true, 0, int.MaxValue));
            }
        }

        /// <summary>
        /// Reparses the code block.
        /// </summary>
        /// <param name="position">Position of the block definition statement.</param>
        public override bool ReparseBlock(Point position)
        {
            // There is no block-level reparsing: position is ignored, the whole text is reparsed,
            // and the method always reports success.
            ReparseText();

            return true;
        }

        /// <summary>
        /// Determines whether the options should be serialized.
        /// </summary>
        public override bool ShouldSerializeOptions()
        {
            return Options != SyntaxParserConsts.DefaultPythonSyntaxOptions;
        }

        /// <summary>
        /// Determines whether the code completion chars should
        /// be serialized.
        /// </summary>
        /// <returns></returns>
        public override bool ShouldSerializeCodeCompletionChars()
        {
            var cmp = new string(CodeCompletionChars);
            return cmp != SyntaxParserConsts.DefaultPythonCodeCompletionChars;
        }

        /// <summary>
        /// Parses the source text syntax.
        /// </summary>
        protected virtual void ParseSyntax()
        {
            // Reset clears the previous state and the comments. MoveNext then loads the first
            // significant token, so ParseUnit starts on real input.
            Reset();
            MoveNext();
            ParseUnit();
        }

        /// <summary>
        /// Parses the source text semantic.
        /// </summary>
        protected void ParseSemantic()
        {
            // The model is built first because the classifier needs both the tree root and the
            // model.
            model.Build(this);
            classifier.Build(SyntaxTree.Root, model);
        }

        /// <summary>
        /// Assigns the properties of the specified <see cref="ISyntaxParser"/> object.
        /// </summary>
        /// <remarks>
        /// Unlike the <see cref="SyntaxParser.Assign(ISyntaxParser)"/> method, this method does
        /// not close parser opened files, it copies current parser options to the specified one.
        /// </remarks>
        /// <param name="parser"><see cref="ISyntaxParser"/> object</param>
        protected override void AssignParser(ISyntaxParser parser)
        {
            // parser is cast with as and then used directly, so it must be a PythonParser. Custom
            // identifiers are added to the target's classifier on top of any it already holds;
            // none are removed.
            base.AssignParser(parser);

            PythonParser p = (parser as PythonParser);

            p.CodeEnvironment = CodeEnvironment;

            foreach (string s in Classifier.CustomIdentifiers)
            {
                p.Classifier.CustomIdentifiers.Add(s);
            }
        }

        /// <summary>
        /// Finishes parsing of the text.
        /// </summary>
        /// <param name="parser">Parser that did lexical and syntax parsing using multithreading.</param>
        protected override void FinishParsing(ISyntaxParser parser)
        {
            // Takes the model and classifier that the worker parser built and gives the worker
            // fresh instances, so the two parsers do not share them afterwards. After the base
            // handling, a change notification for the whole text is raised.
            var p = parser as PythonParser;

            model = p.Model;
            classifier = p.Classifier;
            p.Model = CreateSemanticModel();
            p.Classifier = CreateClassifier();

            base.FinishParsing(parser);

            Notify(new SyntaxParserEventArgs(true, true, 0, int.MaxValue));
        }

        /// <summary>
        /// Trims code block comment and quotes.
        /// </summary>
        /// <param name="text"></param>
        private string TrimDocComment(string text)
        {
            // Text shorter than six characters cannot hold two sets of triple quotes and is
            // returned untouched. Otherwise a leading and a trailing triple quote are each removed
            // if present, and whitespace and line breaks are trimmed, so """Sum two values."""
            // becomes "Sum two values.".
            if (string.IsNullOrEmpty(text) || text.Length < 6)
            {
                return text;
            }

            if (text.StartsWith("\"\"\"") || text.StartsWith("\'\'\'"))
            {
                text = text.Substring(3);
            }

            if (text.EndsWith("\"\"\"") || text.EndsWith("\'\'\'"))
            {
                text = text.Substring(0, text.Length - 3);
            }

            return text.Trim();
        }

        /// <summary>
        /// Determines whether current token is multiline comment (doc) or not.
        /// </summary>
        private bool IsDocComment()
        {
            // Only the opening three characters are checked, so a one-line string such as '''x'''
            // counts as well and receives a Doc Comment attribute in MoveNext.
            return Token == (int)PythonLexerToken.String_Literal &&
                (TokenString.StartsWith("\"\"\"") || TokenString.StartsWith("\'\'\'"));
        }

        /// <summary>
        /// Determines whether last block statement is ended according script indentation.
        /// </summary>
        private bool IsBlockEnd(ISyntaxNode node)
        {
            // Indentation test used by ParseClassBody and ParseStatementList: the block of node
            // ends when the current token starts at or left of node's column. With a def at column
            // 4, a statement at column 8 continues its body, and the next token at column 4 or 0
            // ends it. For string and byte tokens, stringPos holds the column of the first string
            // token in the run, so the text of a multi-line string does not end the block.
            if (Token == (int)PythonLexerToken.String_Literal || Token == (int)PythonLexerToken.Byte_Literal)
            {
                stringPos = stringPos < 0 ? TokenPosition.X : stringPos;
            }
            else
            {
                stringPos = -1;
            }

            // Any other token resets stringPos, so each new run of strings is anchored afresh.
            var strPos = stringPos >= 0 ? stringPos : TokenPosition.X;
            return node.Position.X >= strPos;
        }

        /// <summary>
        /// Reports syntax error if the current token is not a method name.
        /// </summary>
        protected virtual bool ParseIdentifier(out string identifier)
        {
            // TokenString is captured before the check, so on failure identifier still holds the
            // text of the token that was not an identifier and nothing has been consumed; several
            // callers test that text as well as the result.
            identifier = TokenString;
            return IdentifierExpected();
        }

        /// <summary>
        /// Determines whether the specified token is base list or not.
        /// </summary>
        protected virtual bool IsBaseList(int token)
        {
            return (token == (int)PythonLexerToken.Open_parens);
        }

        /// <summary>
        /// Continues to parse tokens before next parameter list or
        /// next base list token synchronization occurs.
        /// </summary>
        protected virtual bool SkipToDeclarationStart()
        {
            // Headers are skipped up to the ':' that opens the body, stopping early at any
            // keyword.
            return SkipTo((int)PythonLexerToken.Colon);
        }

        /// <summary>
        /// Parses base list declaration. Basic grammar:
        /// base-list:
        ///     ( base-specifier-list )
        /// </summary>
        protected virtual bool ParseBaseList()
        {
            // Consumes the '(' that IsBaseList saw, then the specifiers, then requires ')'.
            MoveNext();

            var result = true;
            if (!ParseBaseSpecifierList())
            {
                result = false;
            }

            if (!Expected(PythonLexerToken.Close_parens))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Parses base type specifier list declaration. Basic grammar:
        /// base-specifier-list:
        ///     base-specifier
        ///     base-specifier-list , base-specifier
        /// </summary>
        protected virtual bool ParseBaseSpecifierList()
        {
            // The specifier list node is added to the declaration and pushed, so each specifier
            // parsed by ParseBaseSpecifier becomes its child. Parsing continues after a failed
            // specifier as long as commas follow.
            var result = true;
            var node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.InheritanceSpecifierList);
            AddNode(node);
            SyntaxTree.Push(node);
            try
            {
                if (ParseBaseSpecifier())
                {
                    while (Token == (int)PythonLexerToken.Comma)
                    {
                        MoveNext();
                        if (!ParseBaseSpecifier())
                        {
                            result = false;
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses base specifier declaration in the source code.
        /// </summary>
        protected virtual bool ParseBaseSpecifier()
        {
            bool result = true;
            // Parses one base: a type such as module.Base, optionally followed by '=' and an
            // expression, as in metaclass=Meta. In that form the name on the left is read as the
            // type and the value becomes a child.
            var node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.InheritanceSpecifier);
            AddNode(node);

            string name = string.Empty;
            if (ParseType(out name, out ISyntaxNode typeNode))
            {
                node.Name = name;
                AddTypeDeclaration(node, node.Position, string.Empty, typeNode);
            }
            else
            {
                result = false;
            }

            // Only an '=' right after the type triggers the value branch; the value is added even
            // when its parse reported failure, as long as a node came back.
            if (Token == (int)PythonLexerToken.Assign)
            {
                MoveNext();
                var valueExpr = (ISyntaxNode)null;
                if (!ParseExpression(ref valueExpr))
                {
                    result = false;
                }

                if (valueExpr is not null)
                {
                    node.AddChild(valueExpr);
                }
            }

            if (name != string.Empty)
            {
                node.Options |= SyntaxNodeOptions.IsReference;
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses type or method declaration in the source code.
        /// </summary>
        /// <param name="node">Declaration node.</param>
        /// <param name="nodeType">Declaration node type.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseDeclarationBody(ISyntaxNode node, int nodeType)
        {
            // SkipToDeclarationStart moves to the ':' of the header. Only when that ':' is found
            // does the node get its scope attribute and flags, and only then is the ':' consumed.
            bool result = true;
            Point p = this.TokenPosition;
            SyntaxTree.Push(node);
            try
            {
                if (SkipToDeclarationStart())
                {
                    node.AddAttribute(new SyntaxAttribute(
                        p, SyntaxConsts.DefinitionScope,
                        null));
                    node.Options |= (SyntaxNodeOptions.IsReference |
                        SyntaxNodeOptions.SuppressReparsing |
                        SyntaxNodeOptions.IsExecutable);
                    MoveNext();
                    // Namespace, class, struct and interface node types parse a class body; any
                    // other node type reports failure without parsing a body.
                    switch (node.NodeType)
                    {
                        case (int)PythonNodeType.NamespaceDeclaration:
                        case (int)PythonNodeType.ClassDeclaration:
                        case (int)PythonNodeType.StructDeclaration:
                        case (int)PythonNodeType.InterfaceDeclaration:
                            if (!ParseClassBody())
                            {
                                result = false;
                            }

                            break;
                        default:
                            result = false;
                            break;
                    }
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            return result;
        }

        /// <summary>
        /// Parses unit-body declarations in the source code.
        /// </summary>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseUnitBody()
        {
            return ParseClassBody();
        }

        /// <summary>
        /// Parses class block consturction in the source code.
        /// </summary>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseClassBody()
        {
            // At the root the loop runs to EOF; inside a declaration it also stops when IsBlockEnd
            // finds a dedent relative to the current node. class, def and '@' go to member
            // parsing; everything else is parsed as a statement.
            bool result = true;
            bool body = (SyntaxTree.Current != SyntaxTree.Root);

            ISyntaxAttributes pendingAttrs = null;
            while (!Eof)
            {
                // SyntaxTree.Current is the declaration node that ParseDeclarationBody pushed, so
                // indentation is measured against the column where that declaration starts.
                if (body && IsBlockEnd(SyntaxTree.Current))
                {
                    break;
                }

                switch ((PythonLexerToken)Token)
                {
                    case PythonLexerToken.Class:
                    case PythonLexerToken.Def:
                    case PythonLexerToken.Decorator:
                        if (!ParseKnownMemberDeclaration(pendingAttrs))
                        {
                            result = false;
                        }

                        pendingAttrs = null;
                        break;
                    default:
                        if (!ParseStatement())
                        {
                            result = false;
                        }

                        pendingAttrs = null;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Parses a member declaration in the source code.
        /// </summary>
        /// <param name="attrs">Pending declaration attribute to place as node attribute.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseKnownMemberDeclaration(ISyntaxAttributes attrs)
        {
            // Dispatches on the current keyword. ParseClassBody calls this only with class, '@' or
            // def, so any other token leaves result true.
            var result = true;

            switch ((PythonLexerToken)Token)
            {
                case PythonLexerToken.Class:
                    if (!ParseDeclaration(attrs, (int)PythonNodeType.ClassDeclaration))
                    {
                        result = false;
                    }
                    break;
                case PythonLexerToken.Decorator:
                    if (!ParseDecorator(attrs))
                    {
                        result = false;
                    }

                    break;
                case PythonLexerToken.Def:
                    if (!ParseMethodDeclaration(attrs))
                    {
                        result = false;
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Parses a member declaration in the source code.
        /// </summary>
        /// <param name="attrs">Pending declaration attribute to place as node attribute.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseUnknownMemberDeclaration(ISyntaxAttributes attrs)
        {
            // If the type fails without consuming anything, one token is skipped so that a calling
            // loop cannot stall on the same token.
            Point p = TokenPosition;
            bool result = ParseType(out string type, out ISyntaxNode node);
            if (!result)
            {
                if (TokenPosition.Equals(p))
                {
                    MoveNext();
                }
            }

            return result;
        }

        /// <summary>
        /// Parses the parameter list declaration in the source code.
        /// </summary>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseParameterListDeclaration()
        {
            return ParseParameterListDeclaration((int)PythonLexerToken.Open_parens,
                (int)PythonLexerToken.Close_parens);
        }

        /// <summary>
        /// Parses the parameter list declaration in the source code.
        /// </summary>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseParameterListDeclaration(int startToken, int endToken)
        {
            // Parameters are read until endToken, or until a parameter is not followed by a comma.
            // A trailing comma, as in (a, b,), ends the loop on endToken.
            bool result = true;
            if (Token == startToken)
            {
                var node = new SyntaxNode(TokenPosition, string.Empty,
                    (int)PythonNodeType.ParameterList);
                AddNode(node);
                SyntaxTree.Push(node);
                try
                {
                    MoveNext();
                    while (!Eof && Token != endToken)
                    {
                        if (!ParseParameterDeclaration((int)PythonNodeType.ParameterDeclaration))
                        {
                            result = false;
                        }

                        if (Token != (int)PythonLexerToken.Comma)
                        {
                            break;
                        }

                        MoveNext();
                    }
                }
                finally
                {
                    SyntaxTree.Pop();
                }

                // The list node is popped before endToken is checked, so a missing closing token
                // is reported on the node that owns the list.
                if (!Expected(endToken))
                {
                    result = false;
                }

                node.Range.EndPoint = prevPosition;
            }
            else
            {
                // Without the opening token, an error naming startToken is reported and no list
                // node is added.
                SyntaxError(startToken);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Parses a method parameter declaration in the source code.
        /// </summary>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseParameterDeclaration(int nodeType, bool parseType = true)
        {
            // Each parameter is a definition and a reference. A node is created now but added only
            // if a name is found.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, string.Empty,
                nodeType,
                SyntaxNodeOptions.IsReference |
                SyntaxNodeOptions.IsDefinition);

            string name = string.Empty;
            if (Token == (int)PythonLexerToken.Star || Token == (int)PythonLexerToken.DblStar)
            {
                var t = TokenString;
                MoveNext();
                // After * or ** only Identifier_Literal or Identifier_Qualified counts as a name;
                // the star text is prefixed to it, giving names such as "*args" and "**kwargs".
                if ((Token == (int)PythonLexerToken.Identifier_Literal || Token == (int)PythonLexerToken.Identifier_Qualified) &&
                    ParseIdentifier(out name))
                {
                    name = t + name;
                }
            }
            else if (!ParseIdentifier(out name))
            {
                name = string.Empty;
            }

            if (!string.IsNullOrEmpty(name))
            {
                node.Name = name;
                // An annotation after ':' is read only when parseType is true.
                // TryParseLambdaParameterOrExpression passes false, because a ':' there ends the
                // parameters.
                if (parseType && IsType(Token))
                {
                    MoveNext();
                    var s = string.Empty;
                    var p = TokenPosition;

                    if (ParseType(out s, out ISyntaxNode typeNode))
                    {
                        if (s != string.Empty && node is not null)
                        {
                            AddTypeDeclaration(node, p, s, typeNode);
                        }
                    }
                    else
                    {
                        result = false;
                        // When the annotation fails, the range ends at the failing token instead
                        // of at the previous one.
                        prevPosition = TokenPosition;
                    }
                }

                // A default value after '=' becomes a child of the parameter, and its parse result
                // replaces result.
                if (Token == (int)PythonLexerToken.Assign)
                {
                    MoveNext();
                    var expr = (ISyntaxNode)null;
                    result = ParseExpression(ref expr);
                    if (expr is not null)
                    {
                        node.AddChild(expr);
                    }
                }

                AddNode(node);
            }
            else
            {
                result = false;
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Determines whether the token is a start of a type name.
        /// </summary>
        protected virtual bool IsType(int token)
        {
            return token == (int)PythonLexerToken.Colon;
        }

        /// <summary>
        /// Parses a method return type declaration in the source code.
        /// </summary>
        /// <param name="type">Parsed type name.</param>
        protected virtual bool ParseType(out string type)
        {
            return ParseTypeName(out type);
        }

        /// <summary>
        /// Parses the Python type name.
        /// </summary>
        /// <param name="type">Parsed type name.</param>
        protected virtual bool ParseTypeName(out string type)
        {
            return ParseIdentifier(out type);
        }

        /// <summary>
        /// Parses decorator declaration in the source code.
        /// </summary>
        /// <param name="attrs">Pending declaration attribute to place as node attribute.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseDecorator(ISyntaxAttributes attrs)
        {
            // Consumes '@', then reads a dotted name and, when present, a call argument list that
            // becomes a child. The decorator is its own node, added before the def or class that
            // follows; ParseClassBody parses that declaration on its next iteration.
            var result = true;

            var p = TokenPosition;
            MoveNext();

            // With pending attributes, the node starts at the first attribute's position instead
            // of at '@'.
            var node = new SyntaxNode(
                attrs is not null && attrs.Count > 0 ? attrs[0].Position : p,
                string.Empty,
                (int)PythonNodeType.Decorator,
                SyntaxNodeOptions.IsDefinition);
            if (attrs is not null)
            {
                node.AddAttributes(attrs);
            }

            if (ParseQualifiedIdentifier(out string name, out _))
            {
                node.Name = name;
                AddNode(node);

                SyntaxTree.Push(node);
                try
                {
                    // A decorator without parentheses, such as @staticmethod, has no argument list
                    // child.
                    if (Token == (int)PythonLexerToken.Open_parens)
                    {
                        ISyntaxNode parameters = null;

                        if (!ParseArgumentList(ref parameters))
                        {
                            result = false;
                        }

                        if (parameters is not null)
                        {
                            AddNode(parameters);
                        }
                    }
                }
                finally
                {
                    SyntaxTree.Pop();
                }
            }
            else
            {
                result = false;
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses the method declaration in the source code.
        /// </summary>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseMethodDeclaration(ISyntaxAttributes attrs)
        {
            // Consumes def and then the name. The node is added, with a Name attribute, only when
            // the name parses; otherwise nothing is added and false is returned.
            var p = TokenPosition;
            MoveNext();

            var node = new SyntaxNode(
                attrs is not null && attrs.Count > 0 ? attrs[0].Position : p,
                string.Empty,
                (int)PythonNodeType.MethodDeclaration,
                SyntaxNodeOptions.IsReference |
                SyntaxNodeOptions.IsDefinition |
                SyntaxNodeOptions.SuppressReparsing);
            if (attrs is not null)
            {
                node.AddAttributes(attrs);
            }

            var p1 = TokenPosition;
            // p1 marks the name itself, while the node starts at def or at the first pending
            // attribute.
            if (ParseIdentifier(out string name))
            {
                node.Name = name;
                AddNode(node);
                AddNameDeclaration(node, p1, name, null);

                return ParseMethodDeclaration(node, true);
            }

            return false;
        }

        /// <summary>
        /// Parses the method declaration in the source code.
        /// </summary>
        /// <param name="node">Node representing method declaration.</param>
        /// <param name="block">If method declaration has method body.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseMethodDeclaration(ISyntaxNode node, bool block)
        {
            // The node stays pushed for the whole header and body, so parameters, the return
            // annotation and the body block all become its children. The order is fixed:
            // parameters, an optional '->' annotation, then a skip to the ':' that starts the
            // body.
            bool result = true;
            if (!BeforeDeclaration(node))
            {
                result = false;
            }

            SyntaxTree.Push(node);
            try
            {
                if (Token == (int)PythonLexerToken.Open_parens)
                {
                    if (!ParseParameterListDeclaration())
                    {
                        result = false;
                    }
                }

                // Op_ptr is the "->" token. The annotation is recorded as a type declaration on
                // the method node.
                if (Token == (int)PythonLexerToken.Op_ptr)
                {
                    MoveNext();
                    var s = string.Empty;
                    var p = TokenPosition;

                    if (ParseType(out s, out ISyntaxNode typeNode))
                    {
                        if (s != string.Empty && node is not null)
                        {
                            AddTypeDeclaration(node, p, s, typeNode);
                        }
                    }
                    else
                    {
                        result = false;
                        prevPosition = TokenPosition;
                    }
                }

                // Skips whatever is left in the header up to ':'. The DeclarationScope attribute
                // is then placed at prevPosition, where the header ends.
                SkipToDeclarationStart();

                node.AddAttribute(new SyntaxAttribute(prevPosition,
                    SyntaxConsts.DeclarationScope,
                    null));

                if (!ParseMethodBody())
                {
                    result = false;
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            if (!AfterDeclaration(node))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Parses the method body in the source code.
        /// </summary>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseMethodBody()
        {
            bool result = true;

            // The flags go on the node on top of SyntaxTree, which is the method node that
            // ParseMethodDeclaration pushed.
            SyntaxTree.Current.Options |=
                SyntaxNodeOptions.IsExecutable |
                SyntaxNodeOptions.SuppressReparsing;
            if (!ParseBlockStatement())
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Parses type or namespace declaration in the source code.
        /// </summary>
        /// <param name="attrs">Pending declaration attribute to place as node attribute.</param>
        /// <param name="nodeType">Node type to create.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseDeclaration(ISyntaxAttributes attrs, int nodeType)
        {
            return ParseDeclaration(attrs, null, nodeType);
        }

        /// <summary>
        /// Parses type or namespace declaration in the source code.
        /// </summary>
        /// <param name="attrs">Pending declaration attribute to place as node attribute.</param>
        /// <param name="node">Declaration node.</param>
        /// <param name="nodeType">Node type to create.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseDeclaration(ISyntaxAttributes attrs, ISyntaxNode node, int nodeType)
        {
            // A new node is created only when none is passed in, and only such a new node is added
            // to the tree.
            bool result = true;
            bool created = node == null;
            if (created)
            {
                // The initial name is the keyword text, such as "class"; it is replaced by the
                // declared name once that parses.
                node = new SyntaxNode(attrs is not null && attrs.Count > 0 ?
                    attrs[0].Position : this.TokenPosition, this.TokenString, nodeType);
            }

            if (attrs is not null)
            {
                node.AddAttributes(attrs);
            }

            MoveNext();
            var s = string.Empty;
            var p = this.TokenPosition;
            if (ParseIdentifier(out s))
            {
                node.Name = s;
                AddNameDeclaration(node, p, s, null);
                node.Options |= SyntaxNodeOptions.IsDefinition;
                if (created)
                {
                    AddNode(node);
                }

                if (!BeforeDeclaration(node))
                {
                    result = false;
                }

                // Base classes are parsed with the node pushed, so the specifier list becomes its
                // child; namespace declarations skip this step.
                if (nodeType != (int)PythonNodeType.NamespaceDeclaration)
                {
                    SyntaxTree.Push(node);
                    try
                    {
                        if (IsBaseList(Token) && !ParseBaseList())
                        {
                            result = false;
                        }
                    }
                    finally
                    {
                        SyntaxTree.Pop();
                    }
                }

                // DeclarationScope is placed at prevPosition, after the name and any base list.
                node.AddAttribute(new SyntaxAttribute(prevPosition,
                    SyntaxConsts.DeclarationScope,
                    null));

                if (!ParseDeclarationBody(node, nodeType))
                {
                    result = false;
                }
            }

            // AfterDeclaration and the range end run even when the name failed to parse.
            if (!AfterDeclaration(node))
            {
                result = false;
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Creates node for expression.
        /// </summary>
        /// <param name="position">Name position.</param>
        /// <param name="name">Name text.</param>
        /// <param name="nodeType">Node Type.</param>
        /// <param name="refNode">Ref node.</param>
        /// <param name="addAttrbute">Should add its self as an attribute.</param>
        protected virtual ISyntaxNode CreateExpressionNode(
            Point position,
            string name,
            int nodeType,
            ISyntaxNode refNode,
            bool addAttrbute)
        {
            // Helper for every operator node. The node is named after the operator and positioned
            // at it, while refNode, the operand already parsed, becomes its first child and sets
            // the start of its range: for a + b the '+' node spans from a. With addAttrbute, an
            // Expression attribute holding the operator text is also added, but only when refNode
            // is present.
            var node = new SyntaxNode(position, name, nodeType);

            if (refNode is not null)
            {
                if (addAttrbute)
                {
                    node.AddAttribute(new SyntaxAttribute(
                        position,
                        PythonNodeType.Expression.ToString(),
                        name));
                }

                node.Range.StartPoint = refNode.Position;
                node.AddChild(refNode);
            }

            return node;
        }

        /// <summary>
        /// Parses the Python expression in the source code.
        /// </summary>
        /// <param name="node">Parent node for parsed expression.</param>
        /// <returns><b>True</b> if no errors were found.</returns>
        protected virtual bool ParseExpression(ref ISyntaxNode node)
        {
            // Top of the expression grammar. lambda has its own parser; everything else goes down
            // the chain or, and, equality, relational, |, ^, &, shift, additive, multiplicative,
            // unary, primary. node is passed by reference all the way down; in the unary and in
            // cases a node the caller already holds becomes the first child, which is how
            // TryParsePostPrimaryExpression continues x in y.
            bool result = true;

            ISyntaxAttribute modifierAttr = null;
            if (Token == (int)PythonLexerToken.Await)
            {
                modifierAttr = new SyntaxAttribute(
                    TokenPosition,
                    PythonNodeType.Modifier.ToString(),
                    TokenString);
                MoveNext();
            }

            if (Token == (int)PythonLexerToken.Lambda)
            {
                if (!ParseLambdaExpression(ref node))
                {
                    result = false;
                }
            }
            else
            {
                if (!ParseConditionalOrExpression(ref node))
                {
                    result = false;
                }
            }

            // An await prefix is stored as a Modifier attribute, and the range start moves back to
            // the await keyword.
            if ((node is not null) && (modifierAttr is not null))
            {
                node.AddAttribute(modifierAttr);
                node.Range.StartPoint = modifierAttr.Position;
            }

            return result;
        }

        /// <summary>
        /// Converts name, also a list of names, from primary expression
        /// list to local var (Make node <see cref="PythonNodeType.LocalVariableExpression"/> type).
        /// </summary>
        protected virtual void MakePrimaryExpressionListAsLocalVar(ISyntaxNode node)
        {
            // Only PrimaryExpression nodes become local variable definitions, so in a.b = 1 or
            // a[0] = 1 the target keeps its member-access or indexing type. An ExpressionList is
            // handled one level deep: for x, y = 1, 2, both names become LocalVariableExpression.
            void MakeLocal(ISyntaxNode expr)
            {
                if (expr.NodeType == (int)PythonNodeType.PrimaryExpression)
                {
                    expr.NodeType = (int)PythonNodeType.LocalVariableExpression;
                    expr.Options |= SyntaxNodeOptions.IsDefinition;
                }
            }

            if (node is not null)
            {
                switch (node.NodeType)
                {
                    case (int)PythonNodeType.ExpressionList:
                        if (!node.HasChildren)
                        {
                            break;
                        }

                        foreach (ISyntaxNode expr in node.ChildList)
                        {
                            MakeLocal(expr);
                        }

                        break;

                    case (int)PythonNodeType.PrimaryExpression:
                        MakeLocal(node);
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Tries parsing an annotation.
        /// </summary>
        protected virtual bool TryParseAnnotation(ref ISyntaxNode node)
        {
            // Speculative: succeeds when a primary expression is followed by ':', as in x: int. On
            // success the state is kept, so the caller stands on the ':'; otherwise everything is
            // rewound.
            var result = false;

            SaveState();
            try
            {
                if (ParsePrimaryExpression(ref node))
                {
                    if (Token == (int)PythonLexerToken.Colon)
                    {
                        result = true;
                    }
                }
            }
            finally
            {
                RestoreState(!result);
            }

            return result;
        }

        /// <summary>
        /// Tries parsing assignment statement and returns True if it can be parsed,
        /// otherwise False.
        /// </summary>
        protected virtual bool TryParseAssignmentStatement(ref ISyntaxNode node)
        {
            // Speculative, and rewound on failure so that ParseEmbeddedStatement can fall back to
            // an expression statement. The target is tried as a parenthesised tuple, then as an
            // annotated name, then as a plain target list. The loop below then consumes '=' or an
            // augmented operator and the right side, repeating for chains such as a = b = c.
            // Success requires an assignment operator, except for a bare annotation such as x:
            // int.
            bool result = true;
            var annotation = false;
            var pos = Point.Empty;

            SaveState();
            try
            {
                node = new SyntaxNode(TokenPosition, string.Empty,
                    (int)PythonNodeType.AssignmentStatement);
                SyntaxTree.Push(node);
                try
                {
                    result = true;

                    ISyntaxNode targetExpr = null;
                    ISyntaxNode annotationExpr = null;

                    // A tuple target such as (a, b) = pair is tried first, and its members are
                    // created with IsDefinition.
                    bool tupleOp = TryParseTupleExpression(ref targetExpr,
                        SyntaxNodeOptions.IsDefinition);
                    if (tupleOp)
                    {
                        node.AddChild(targetExpr);
                    }
                    else
                    {
                        // For x: int = 5, TryParseAnnotation stops on ':' with x in
                        // annotationExpr; after the colon ParseTargetList reads int. The node then
                        // gets x as its child and an Annotation attribute that points to int, and
                        // x becomes the target used by the local-variable conversion below.
                        annotation = TryParseAnnotation(ref annotationExpr);
                        if (annotation)
                        {
                            pos = TokenPosition;
                            MoveNext();
                        }

                        if (!ParseTargetList(out targetExpr))
                        {
                            result = false;
                        }
                        else
                        {
                            if (annotation)
                            {
                                node.AddChild(annotationExpr);
                                if (targetExpr is not null && targetExpr.HasChildren)
                                {
                                    node.AddAttribute(new SyntaxAttribute(
                                        pos,
                                        PythonNodeType.Annotation.ToString(),
                                        targetExpr.ChildList[0]));
                                }

                                targetExpr = annotationExpr;
                            }
                            else
                            {
                                node.AddChild(targetExpr);
                            }
                        }
                    }

                    if (result)
                    {
                        // prevAssign is true only when the first operator is a plain '='. An
                        // augmented form such as x += 1 runs the loop once, while a = b = 1 keeps
                        // looping as long as another '=' follows.
                        var prevAssign = Token == (int)PythonLexerToken.Assign;

                        while (!Eof)
                        {
                            switch ((PythonLexerToken)Token)
                            {
                                case PythonLexerToken.Assign:
                                case PythonLexerToken.Op_mult_assign:
                                case PythonLexerToken.Op_div_assign:
                                case PythonLexerToken.Op_mod_assign:
                                case PythonLexerToken.Op_add_assign:
                                case PythonLexerToken.Op_sub_assign:
                                case PythonLexerToken.Op_shift_left_assign:
                                case PythonLexerToken.Op_shift_right_assign:
                                case PythonLexerToken.Op_and_assign:
                                case PythonLexerToken.Op_xor_assign:
                                case PythonLexerToken.Op_or_assign:
                                    // The node takes the operator text as its name; in a chain the
                                    // last operator wins.
                                    node.Name = TokenString;
                                    node.AddAttribute(new SyntaxAttribute(
                                        TokenPosition,
                                        PythonNodeType.Assignment.ToString(),
                                        null));
                                    MoveNext();

                                    // Tuple targets keep their own node types. For other targets,
                                    // plain names become local definitions as soon as any operator
                                    // is seen, augmented operators included.
                                    if (!tupleOp)
                                    {
                                        MakePrimaryExpressionListAsLocalVar(targetExpr);
                                    }

                                    var exprLst = (ISyntaxNode)null;
                                    if (Token == (int)PythonLexerToken.Yield)
                                    {
                                        exprLst = new SyntaxNode(TokenPosition, TokenString,
                                            (int)PythonNodeType.DynamicTypeDeclaration);
                                        result = ParseYieldExpression(exprLst);
                                    }
                                    else
                                    {
                                        if (!ParseExpressionList(ref exprLst))
                                        {
                                            result = false;
                                        }

                                        if (exprLst is not null)
                                        {
                                            node.AddChild(exprLst);
                                            // In a chain, the middle list b of a = b = 1 is
                                            // followed by another '=', so its names become local
                                            // definitions too.
                                            if (prevAssign && Token == (int)PythonLexerToken.Assign)
                                            {
                                                MakePrimaryExpressionListAsLocalVar(exprLst);
                                            }
                                        }
                                    }

                                    break;
                                default:
                                    // With no operator, a bare annotation still defines its name;
                                    // anything else is not an assignment, and the attempt fails
                                    // and is rewound.
                                    if (annotation)
                                    {
                                        if (!tupleOp)
                                        {
                                            MakePrimaryExpressionListAsLocalVar(targetExpr);
                                        }
                                    }
                                    else
                                    {
                                        result = false;
                                    }

                                    break;
                            }

                            // Only a chain of plain '=' keeps looping. After an augmented
                            // operator, or when no further '=' follows, the loop ends.
                            if (!prevAssign)
                            {
                                break;
                            }

                            if (Token != (int)PythonLexerToken.Assign)
                            {
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    SyntaxTree.Pop();
                }

                node.Range.EndPoint = prevPosition;
            }
            finally
            {
                RestoreState(!result);
            }

            return result;
        }

        /// <summary>
        /// Searches child node by its node type recursively.
        /// </summary>
        /// <param name="node">Node to search child in.</param>
        /// <param name="nodeType">Child node type to search.</param>
        protected virtual ISyntaxNode FindChildNode(ISyntaxNode node, int nodeType)
        {
            // Asks node itself first, then each direct child in order, and returns the first
            // non-null answer from FindNode; it returns null when none of them finds one.
            ISyntaxNode resolveNode = node.FindNode(nodeType);
            if (resolveNode is not null)
            {
                return resolveNode;
            }

            if (node.HasChildren)
            {
                foreach (ISyntaxNode tmpNode in node.ChildList)
                {
                    resolveNode = tmpNode.FindNode(nodeType);
                    if (resolveNode is not null)
                    {
                        return resolveNode;
                    }
                }
            }

            return resolveNode;
        }

        /// <summary>
        /// Parses lambda expression in the source code.
        /// </summary>
        protected virtual bool ParseLambdaExpression(ref ISyntaxNode node)
        {
            bool result = true;
            // The lambda node is pushed, so the parameters become its children. Parameters are
            // tried speculatively up to ':', then the body expression is parsed and added. For
            // lambda x, y: x + y the children are the parameter list and the additive node.
            node = CreateExpressionNode(TokenPosition, TokenString,
                (int)PythonNodeType.LambdaExpression, node, true);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();
                var node1 = (ISyntaxNode)null;

                if (TryParseLambdaParameterOrExpression(ref node1))
                {
                    if (node1 is not null)
                    {
                        node.AddChild(node1);
                    }
                }

                if (!ParseExpression(ref node1))
                {
                    result = false;
                }

                if (node1 is not null)
                {
                    node.AddChild(node1);
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Tries to parse parameter list at current point and returns true if they can be parsed,
        /// otherwise returns false.
        /// </summary>
        protected virtual bool TryParseLambdaParameterOrExpression(ref ISyntaxNode node)
        {
            // Reads lambda parameters without annotations until ':' or ')'.
            bool result = true;

            SaveState();
            try
            {
                node = new SyntaxNode(TokenPosition, string.Empty,
                    (int)PythonNodeType.LambdaParameterList);
                SyntaxTree.Push(node);
                try
                {
                    result = true;
                    while (!Eof && Token != (int)PythonLexerToken.Close_parens)
                    {
                        if (
                            !ParseParameterDeclaration((int)PythonNodeType.LambdaParameter, false))
                        {
                            result = false;
                            break;
                        }

                        if (Token != (int)PythonLexerToken.Comma)
                        {
                            break;
                        }

                        MoveNext();
                    }

                    // The outcome rests on Expected(Colon) alone. For lambda: 0 the first
                    // parameter attempt fails on ':', yet the colon is then found and consumed,
                    // leaving an empty parameter list. When no colon follows, everything is
                    // rewound.
                    result = Expected(PythonLexerToken.Colon);
                }
                finally
                {
                    SyntaxTree.Pop();
                }
            }
            finally
            {
                RestoreState(!result);
            }

            return result;
        }

        /// <summary>
        /// Parses conditional-or-expression in the source code.
        /// </summary>
        protected virtual bool ParseConditionalOrExpression(ref ISyntaxNode node)
        {
            // Right-recursive: the right operand is parsed by this same method, so a or b or c
            // becomes an or node that holds a and a nested or node for b or c.
            bool result = ParseConditionalAndExpression(ref node);
            if (Token == (int)PythonLexerToken.Or)
            {
                node = CreateExpressionNode(TokenPosition, TokenString,
                    (int)PythonNodeType.OrExpression, node, true);
                MoveNext();
                var node1 = (ISyntaxNode)null;

                if (!ParseConditionalOrExpression(ref node1))
                {
                    result = false;
                }

                if (node1 is not null)
                {
                    node.AddChild(node1);
                }

                node.Range.EndPoint = prevPosition;
            }

            return result;
        }

        /// <summary>
        /// Parses conditional-and-expression in the source code.
        /// </summary>
        protected virtual bool ParseConditionalAndExpression(ref ISyntaxNode node)
        {
            // The same shape as the or level, one step tighter: the right side of and is parsed by
            // this method again.
            bool result = ParseEqualityExpression(ref node);
            if (Token == (int)PythonLexerToken.And)
            {
                node = CreateExpressionNode(TokenPosition, TokenString,
                    (int)PythonNodeType.AndExpression, node, true);
                MoveNext();
                var node1 = (ISyntaxNode)null;

                if (!ParseConditionalAndExpression(ref node1))
                {
                    result = false;
                }

                if (node1 is not null)
                {
                    node.AddChild(node1);
                }

                node.Range.EndPoint = prevPosition;
            }

            return result;
        }

        /// <summary>
        /// Parses equality-expression in the source code.
        /// </summary>
        protected virtual bool ParseEqualityExpression(ref ISyntaxNode node)
        {
            // == and != (which <> also produces) share one node type; the node name keeps the
            // actual operator text.
            bool result = ParseRelationalExpression(ref node);
            switch ((PythonLexerToken)Token)
            {
                case PythonLexerToken.Op_eq:
                case PythonLexerToken.Op_ne:
                    node = CreateExpressionNode(TokenPosition, TokenString,
                        (int)PythonNodeType.EqualityExpression, node, true);
                    MoveNext();
                    var node1 = (ISyntaxNode)null;

                    if (!ParseEqualityExpression(ref node1))
                    {
                        result = false;
                    }

                    if (node1 is not null)
                    {
                        node.AddChild(node1);
                    }

                    node.Range.EndPoint = prevPosition;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Parses relational-expression in the source code.
        /// </summary>
        protected virtual bool ParseRelationalExpression(ref ISyntaxNode node)
        {
            // Handles comparison operators, is, is not and in, each with a right operand parsed at
            // this same level.
            bool result = ParseInclusiveOrExpression(ref node);
            switch ((PythonLexerToken)Token)
            {
                case PythonLexerToken.Op_lt:
                case PythonLexerToken.Op_gt:
                case PythonLexerToken.Op_le:
                case PythonLexerToken.Op_ge:
                    node = CreateExpressionNode(TokenPosition, TokenString,
                        (int)PythonNodeType.RelationalOpExpression, node, true);
                    MoveNext();
                    var node1 = (ISyntaxNode)null;

                    if (!ParseRelationalExpression(ref node1))
                    {
                        result = false;
                    }

                    if (node1 is not null)
                    {
                        node.AddChild(node1);
                    }

                    node.Range.EndPoint = prevPosition;
                    break;
                case PythonLexerToken.Is:
                    node = CreateExpressionNode(TokenPosition, TokenString,
                        (int)PythonNodeType.IsExpression, node, true);
                    MoveNext();

                    // For is not, the node name becomes "is not" and the not token is consumed.
                    if (Token == (int)PythonLexerToken.Not)
                    {
                        node.Name = string.Format("{0} {1}", node.Name,
                            TokenString);
                        MoveNext();
                    }

                    var node2 = (ISyntaxNode)null;

                    if (!ParseRelationalExpression(ref node2))
                    {
                        result = false;
                    }

                    if (node2 is not null)
                    {
                        node.AddChild(node2);
                    }

                    node.Range.EndPoint = prevPosition;
                    break;
                case PythonLexerToken.In:
                    // An in is left in place when InForInitializer reports that the parser is
                    // inside a for target, so for x in y keeps its in for ParseForStatement.
                    if (!InForInitializer())
                    {
                        node = CreateExpressionNode(TokenPosition, TokenString,
                            (int)PythonNodeType.InExpression, node, true);
                        MoveNext();
                        var node3 = (ISyntaxNode)null;

                        if (!ParseRelationalExpression(ref node3))
                        {
                            result = false;
                        }

                        if (node3 is not null)
                        {
                            node.AddChild(node3);
                        }

                        node.Range.EndPoint = prevPosition;
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Determines whether the In token is part of For token list.
        /// </summary>
        protected bool InForInitializer()
        {
            // True when the current tree node, or the parent of a current ExpressionList, is a
            // ForInitializer. ParseForInitializer pushes that node, and its fallback path pushes
            // an ExpressionList under it.
            var node = SyntaxTree.Current;
            if (node is not null && node.NodeType == (int)PythonNodeType.ExpressionList)
            {
                node = node.Parent;
            }

            if (node is null)
            {
                return false;
            }

            return node.NodeType == (int)PythonNodeType.ForInitializer;
        }

        /// <summary>
        /// Parses inclusive-or-expression in the source code.
        /// </summary>
        protected virtual bool ParseInclusiveOrExpression(ref ISyntaxNode node)
        {
            // lineIndex is sampled before the left operand. If parsing that operand moved to
            // another line and IsLineContinuation reports no continuation, the operator check is
            // skipped, so a line that starts with | is not joined to the previous line's
            // expression.
            int line = lineIndex;

            bool result = ParseExclusiveOrExpression(ref node);
            if (line != lineIndex && !IsLineContinuation(node))
            {
                return result;
            }

            if (Token == (int)PythonLexerToken.Bitwise_or)
            {
                node = CreateExpressionNode(TokenPosition, TokenString,
                    (int)PythonNodeType.BitwiseOrExpression, node, true);
                MoveNext();
                var node1 = (ISyntaxNode)null;

                if (!ParseInclusiveOrExpression(ref node1))
                {
                    result = false;
                }

                if (node1 is not null)
                {
                    node.AddChild(node1);
                }

                node.Range.EndPoint = prevPosition;
            }

            return result;
        }

        /// <summary>
        /// Parses exclusive-or-expression in the source code.
        /// </summary>
        protected virtual bool ParseExclusiveOrExpression(ref ISyntaxNode node)
        {
            // The same line guard as the | level, applied to ^.
            int line = lineIndex;

            bool result = ParseAndExpression(ref node);
            if (line != lineIndex && !IsLineContinuation(node))
            {
                return result;
            }

            if (Token == (int)PythonLexerToken.Carret)
            {
                node = CreateExpressionNode(TokenPosition, TokenString,
                    (int)PythonNodeType.BitwiseXorExpression, node, true);
                MoveNext();
                var node1 = (ISyntaxNode)null;

                if (!ParseExclusiveOrExpression(ref node1))
                {
                    result = false;
                }

                if (node1 is not null)
                {
                    node.AddChild(node1);
                }

                node.Range.EndPoint = prevPosition;
            }

            return result;
        }

        /// <summary>
        /// Parses and-expression in the source code.
        /// </summary>
        protected virtual bool ParseAndExpression(ref ISyntaxNode node)
        {
            // The same line guard, applied to &.
            int line = lineIndex;

            bool result = ParseShiftExpression(ref node);
            if (line != lineIndex && !IsLineContinuation(node))
            {
                return result;
            }

            if (Token == (int)PythonLexerToken.Bitwise_and)
            {
                node = CreateExpressionNode(TokenPosition, TokenString,
                    (int)PythonNodeType.BitwiseAndExpression, node, true);
                MoveNext();
                var node1 = (ISyntaxNode)null;

                if (!ParseAndExpression(ref node1))
                {
                    result = false;
                }

                if (node1 is not null)
                {
                    node.AddChild(node1);
                }

                node.Range.EndPoint = prevPosition;
            }

            return result;
        }

        /// <summary>
        /// Parses shift-expression in the source code.
        /// </summary>
        protected virtual bool ParseShiftExpression(ref ISyntaxNode node)
        {
            // The same line guard, applied to << and >>.
            int line = lineIndex;

            bool result = ParseAdditiveExpression(ref node);
            if (line != lineIndex && !IsLineContinuation(node))
            {
                return result;
            }

            switch ((PythonLexerToken)Token)
            {
                case PythonLexerToken.Op_shift_left:
                case PythonLexerToken.Op_shift_right:
                    node = CreateExpressionNode(TokenPosition, TokenString,
                        (int)PythonNodeType.ShiftExpression, node, true);
                    MoveNext();
                    var node1 = (ISyntaxNode)null;

                    if (!ParseShiftExpression(ref node1))
                    {
                        result = false;
                    }

                    if (node1 is not null)
                    {
                        node.AddChild(node1);
                    }

                    node.Range.EndPoint = prevPosition;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Parses additive-expression in the source code.
        /// </summary>
        protected virtual bool ParseAdditiveExpression(ref ISyntaxNode node)
        {
            int line = lineIndex;

            // The line guard in action: after a = b, a next line of -c starts a new statement,
            // because lineIndex changed while b was parsed and no continuation applies; the - is
            // then read as a unary operator.
            bool result = ParseMultiplicativeExpression(ref node);
            if (line != lineIndex && !IsLineContinuation(node))
            {
                return result;
            }

            switch ((PythonLexerToken)Token)
            {
                case PythonLexerToken.Plus:
                case PythonLexerToken.Minus:
                    node = CreateExpressionNode(TokenPosition, TokenString,
                        (int)PythonNodeType.AdditiveExpression, node, true);
                    MoveNext();
                    var node1 = (ISyntaxNode)null;

                    if (!ParseAdditiveExpression(ref node1))
                    {
                        result = false;
                    }

                    if (node1 is not null)
                    {
                        node.AddChild(node1);
                    }

                    node.Range.EndPoint = prevPosition;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Parses multiplicative-expression in the source code.
        /// </summary>
        protected virtual bool ParseMultiplicativeExpression(ref ISyntaxNode node)
        {
            int line = lineIndex;

            // *, **, /, // and % share one node type, and the node name keeps the operator text;
            // the right operand is parsed by this method again.
            bool result = ParsePrefixedUnaryExpression(ref node);

            if (line != lineIndex && !IsLineContinuation(node))
            {
                return result;
            }

            switch ((PythonLexerToken)Token)
            {
                case PythonLexerToken.Star:
                case PythonLexerToken.DblStar:
                case PythonLexerToken.Div:
                case PythonLexerToken.DblDiv:
                case PythonLexerToken.Percent:
                case PythonLexerToken.Dbl_mult_assign:
                case PythonLexerToken.Dbl_div_assign:
                    node = CreateExpressionNode(TokenPosition, TokenString,
                        (int)PythonNodeType.MultiplicativeExpression, node, true);
                    MoveNext();
                    var node1 = (ISyntaxNode)null;

                    if (!ParseMultiplicativeExpression(ref node1))
                    {
                        result = false;
                    }

                    if (node1 is not null)
                    {
                        node.AddChild(node1);
                    }

                    node.Range.EndPoint = prevPosition;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Parses unary-expression in the source code.
        /// </summary>
        protected virtual bool ParsePrefixedUnaryExpression(ref ISyntaxNode node)
        {
            // not, ~, + and - wrap an operand parsed by this same method, so --x nests two unary
            // nodes. The operator text is not added as an attribute here.
            bool result = true;
            switch ((PythonLexerToken)Token)
            {
                case PythonLexerToken.Not:
                case PythonLexerToken.Tilde:
                case PythonLexerToken.Plus:
                case PythonLexerToken.Minus:
                    node = CreateExpressionNode(TokenPosition, TokenString,
                        (int)PythonNodeType.UnaryOpExpression, node, false);
                    MoveNext();
                    var node1 = (ISyntaxNode)null;

                    if (!ParsePrefixedUnaryExpression(ref node1))
                    {
                        result = false;
                    }

                    if (node1 is not null)
                    {
                        node.AddChild(node1);
                    }

                    node.Range.EndPoint = prevPosition;
                    break;

                // An in in prefix position is reached from TryParsePostPrimaryExpression, which
                // passes the left operand in node. For x in y, the InExpression adopts x as its
                // first child and reads y as a relational expression.
                case PythonLexerToken.In:
                    node = CreateExpressionNode(TokenPosition, TokenString,
                        (int)PythonNodeType.InExpression, node, true);
                    MoveNext();
                    var node2 = (ISyntaxNode)null;

                    if (!ParseRelationalExpression(ref node2))
                    {
                        result = false;
                    }

                    if (node2 is not null)
                    {
                        node.AddChild(node2);
                    }

                    node.Range.EndPoint = prevPosition;
                    break;
                default:
                    result = ParsePrimaryExpression(ref node);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Determines whether specified node expression is on multiple lines.
        /// </summary>
        protected virtual bool IsLineContinuation(ISyntaxNode node)
        {
            // Three signals let an expression continue on the next line: the last significant
            // token was a backslash continuation, the node is a string that spans lines, or node
            // or one of its ancestors is a parenthesised or list display expression.
            if (prevValidToken == (int)PythonLexerToken.LineContinuation)
            {
                return true;
            }

            if (IsMultiLineStringExpression(node))
            {
                return true;
            }

            while (node is not null)
            {
                if (node.NodeType == (int)PythonNodeType.ParensExpression ||
                    node.NodeType == (int)PythonNodeType.ListDisplayExpression)
                {
                    return true;
                }

                node = node.Parent;
            }

            return false;
        }

        /// <summary>
        /// Determines whether specified node expression is multi-line string.
        /// </summary>
        protected virtual bool IsMultiLineStringExpression(ISyntaxNode node)
        {
            return node is not null && node.FindAttribute("String Expression") is not null;
        }

        /// <summary>
        /// Parses string (single or multiline text created using quoting or nextline escape character)
        /// expression in the source code.
        /// </summary>
        protected virtual void ParseStringExpression(out string stringExpression)
        {
            // Joins adjacent string tokens into one text. This covers implicit concatenation such
            // as 'a' 'b', and every piece of an f-string: while the lexer is in a string or
            // interpolation state, the braces and identifiers of replacement fields are appended
            // too. For f"a{b}c", the pieces f"a, {, b, } and c" are joined back into the full
            // text.
            stringExpression = TokenString;
            MoveNext();
            while (Token == (int)PythonLexerToken.String_Literal || Token == (int)PythonLexerToken.Character_Literal ||
                ((State == StateString || State == StateInterpolation ||
                  State == StateInterpolationContent || State == StateInterpolation1 ||
                  State == StateInterpolationContent1) && !Eof))
            {
                stringExpression += TokenString;
                MoveNext();
            }
        }

        /// <summary>
        /// Parses primary-expression in the source code.
        /// </summary>
        protected virtual bool ParsePrimaryExpression(ref ISyntaxNode node)
        {
            bool result;
            // A parenthesised tuple is tried first. Otherwise a simple expression is parsed and
            // then extended by member access, indexing and calls; a failed suffix makes the result
            // false.
            result = TryParseTupleExpression(ref node, SyntaxNodeOptions.None);
            if (result)
            {
                return result;
            }

            result = ParseSimpleExpression(ref node);
            if (node is not null && !TryParsePostPrimaryExpression(ref node))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Tries parse primary-suffix expression in the source code returns false when
        /// member access specified as dbl dot expression.
        /// </summary>
        protected virtual bool TryParsePostPrimaryExpression(ref ISyntaxNode node)
        {
            // Applies suffixes left to right, so a.b(c)[0] becomes indexing around a call around
            // member access. The loop ends at the first token that is not a suffix.
            bool result = true;

            while (!Eof)
            {
                // oneLine is recomputed on every pass, because each suffix replaces node with a
                // wider node. '.', '[' and '(' on a later line than the end of node are not
                // applied; the loop returns and the token starts something new.
                bool oneLine = node.Range.EndPoint.Y == TokenPosition.Y;
                switch ((PythonLexerToken)Token)
                {
                    case PythonLexerToken.Dot:
                        if (!oneLine)
                        {
                            return true;
                        }

                        if (!ParseMemberAccess(ref node))
                        {
                            result = false;
                        }
                        break;
                    case PythonLexerToken.Open_bracket:
                        if (!oneLine)
                        {
                            return true;
                        }

                        if (!TryParseSlicing(ref node))
                        {
                            return false;
                        }
                        break;
                    case PythonLexerToken.Open_parens:
                        if (!oneLine)
                        {
                            return true;
                        }

                        if (!ParseInvocationExpression(ref node))
                        {
                            result = false;
                        }
                        break;

                    // in and not after a primary continue the expression through ParseExpression,
                    // with node as the left operand. For x not in y, a not node holds x and an in
                    // node for y.
                    case PythonLexerToken.In:
                    case PythonLexerToken.Not:
                        if (!ParseExpression(ref node))
                        {
                            result = false;
                        }

                        break;
                    default:
                        return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Parses invocation-expression in the source code.
        /// </summary>
        protected virtual bool ParseInvocationExpression(ref ISyntaxNode node)
        {
            // The call node wraps the callee as its first child and also records it in a Type
            // Declaration attribute, then adds the argument list. For f(x) the children are f and
            // the argument list.
            var resNode = node;
            node = CreateExpressionNode(TokenPosition, TokenString,
                (int)PythonNodeType.InvocationExpression, node, false);
            node.Options |= SyntaxNodeOptions.IsReference;
            AddTypeDeclaration(node, resNode.Position, string.Empty, resNode);

            ISyntaxNode argList = null;
            bool result = ParseArgumentList(ref argList);
            if (argList is not null)
            {
                node.AddChild(argList);
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses argument list in the source code.
        /// </summary>
        protected virtual bool ParseArgumentList(ref ISyntaxNode node)
        {
            // The list node starts at '(' and takes that token's text as its name. Arguments are
            // read until ')' or a missing comma; a trailing comma, as in f(a,), is accepted
            // because the loop then sees ')'.
            var result = true;

            node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.ArgumentList);
            if (Token == (int)PythonLexerToken.Open_parens)
            {
                MoveNext();

                while (!Eof && Token != (int)PythonLexerToken.Close_parens)
                {
                    var arg = (ISyntaxNode)null;
                    if (!ParseArgument(ref arg))
                    {
                        result = false;
                    }

                    if (arg is not null)
                    {
                        node.AddChild(arg);
                    }

                    if (Token != (int)PythonLexerToken.Comma)
                    {
                        break;
                    }

                    MoveNext();
                }

                if (!Expected(PythonLexerToken.Close_parens))
                {
                    result = false;
                }

                node.Range.EndPoint = prevPosition;
            }
            else
            {
                SyntaxError(((int)PythonLexerToken.Open_parens));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Parses an argument in the source code.
        /// </summary>
        protected virtual bool ParseArgument(ref ISyntaxNode node)
        {
            // A leading * or ** is skipped, so unpacked arguments are stored like plain ones.
            var result = true;

            node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.Argument);

            bool hasName = false;
            var expr = (ISyntaxNode)null;

            if (Token == (int)PythonLexerToken.Star || Token == (int)PythonLexerToken.DblStar)
            {
                MoveNext();
            }

            if (IsIdentifierToken(Token))
            {
                SaveState();
                try
                {
                    // Both conditions are needed: ParseIdentifier consumes the name, and only a
                    // following '=' makes it a keyword argument. Otherwise RestoreState rewinds to
                    // the name, which is then parsed as a positional expression.
                    if (ParseIdentifier(out string s) && Token == (int)PythonLexerToken.Assign)
                    {
                        hasName = true;

                        node.Name = s;
                        MoveNext();

                        result = ParseExpression(ref expr);
                    }
                }
                finally
                {
                    RestoreState(!hasName);
                }
            }

            if (hasName)
            {
                if (expr is not null)
                {
                    node.AddChild(expr);
                }
            }
            else
            {
                expr = null;
                result = ParseExpression(ref expr);
                if (expr is not null)
                {
                    node.AddChild(expr);
                }

                // A positional argument may be a bare generator, as in sum(x for x in xs); its for
                // clause is parsed as a child of the argument node.
                if (!TryParseForComprehension(node))
                {
                    result = false;
                }

                if (!result)
                {
                    prevPosition = TokenPosition;
                }
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses member-access in the source code.
        /// </summary>
        protected virtual bool ParseMemberAccess(ref ISyntaxNode node)
        {
            // The node first gets the '.' text as its name and wraps the object expression. The
            // member name replaces that text when an identifier follows; otherwise the name stays
            // '.'. The Name attribute uses the position captured before the dot was consumed.
            bool result = true;
            node = CreateExpressionNode(TokenPosition, TokenString,
                (int)PythonNodeType.MemberAccessExpression, node, true);
            node.Options |= SyntaxNodeOptions.IsReference;

            Point p = CurrentPosition;
            MoveNext();
            if (ParseIdentifier(out string name))
            {
                node.Name = name;
            }
            else
            {
                result = false;
            }

            node.AddAttribute(new SyntaxAttribute(p, PythonNodeType.Name.ToString(), node.Name));
            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Tries parsing a slicing.
        /// </summary>
        protected virtual bool TryParseSlicing(ref ISyntaxNode node)
        {
            // Speculative bracket suffix, rewound on failure. The node starts as IndexedExpression
            // and becomes SubscriptionExpression when no ':' or '...' appears, so a[1:2] stays
            // indexed while a[i] and d['k'] become subscriptions.
            bool result = true;

            SaveState();
            try
            {
                node = CreateExpressionNode(TokenPosition, TokenString,
                    (int)PythonNodeType.IndexedExpression, node, true);
                node.Options |= SyntaxNodeOptions.IsReference;
                if (Token == (int)PythonLexerToken.Open_bracket)
                {
                    MoveNext();
                    var listNode = (ISyntaxNode)null;
                    bool slicing = true;

                    result = ParseSliceList(ref listNode, ref slicing);
                    if (listNode is not null)
                    {
                        node.AddChild(listNode);
                    }

                    if (!slicing)
                    {
                        node.NodeType = (int)PythonNodeType.SubscriptionExpression;
                    }

                    if (!Expected(PythonLexerToken.Close_bracket))
                    {
                        result = false;
                    }

                    node.Range.EndPoint = prevPosition;
                }
                else
                {
                    SyntaxError(((int)PythonLexerToken.Open_bracket));
                    result = false;
                }
            }
            finally
            {
                RestoreState(!result);
            }

            return result;
        }

        /// <summary>
        /// Parses slicing list.
        /// </summary>
        protected virtual bool ParseSliceList(ref ISyntaxNode node, ref bool isSlicing)
        {
            // slicing becomes true if any element used ':' or '...', as in a[1, 2:3]; otherwise
            // the list node becomes a plain ExpressionList.
            node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.SliceList);
            var slicing = false;
            var result = ParseChildSlice(node, ref slicing);
            while (!Eof && Token == (int)PythonLexerToken.Comma)
            {
                MoveNext();
                if (!ParseChildSlice(node, ref slicing))
                {
                    result = false;
                }
            }

            isSlicing = slicing;
            if (!slicing)
            {
                node.NodeType = (int)PythonNodeType.ExpressionList;
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses child slice.
        /// </summary>
        protected virtual bool ParseChildSlice(ISyntaxNode node, ref bool useSlicing)
        {
            var expr = (ISyntaxNode)null;
            bool result = ParseSliceExpression(ref expr, ref useSlicing);
            if (expr is not null)
            {
                node.AddChild(expr);
            }

            return result;
        }

        /// <summary>
        /// Parses slice-expression in the source code.
        /// </summary>
        protected virtual bool ParseSliceExpression(ref ISyntaxNode node, ref bool useSlicing)
        {
            // Accepts '...', a single expression, or lower:upper:step with every part optional.
            // For a[1:5:2] the children are 1, 5 and 2. For a[::2] the double colon is consumed
            // and 2 is the only child, so the children alone do not say which part a value was.
            node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.SliceExpression);
            bool result = true;
            if (Token == (int)PythonLexerToken.Ellipsis)
            {
                var spanNode = (ISyntaxNode)null;
                spanNode = new SyntaxNode(TokenPosition, TokenString,
                    (int)PythonNodeType.PrimaryExpression);
                MoveNext();
                node.AddChild(spanNode);
                useSlicing = true;
            }
            else
            {
                if (Token != (int)PythonLexerToken.Colon)
                {
                    ParseChildExpression(node);
                }

                if (Token == (int)PythonLexerToken.Colon)
                {
                    useSlicing = true;
                    MoveNext();
                    // A second colon right after the first is consumed, so an omitted upper bound,
                    // as in a[::2] or a[1::2], leads straight to the step.
                    if (Token == (int)PythonLexerToken.Colon)
                    {
                        MoveNext();
                    }

                    if (Token != (int)PythonLexerToken.Close_bracket && Token != (int)PythonLexerToken.Comma)
                    {
                        if (!ParseChildExpression(node))
                        {
                            result = false;
                        }

                        if (Token == (int)PythonLexerToken.Colon)
                        {
                            MoveNext();
                            if (!ParseChildExpression(node))
                            {
                                result = false;
                            }
                        }
                    }
                }
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses literal, this-access or identifier in the source code.
        /// </summary>
        protected virtual bool ParseSimpleExpression(ref ISyntaxNode node)
        {
            // Literal and identifier tokens become PrimaryExpression nodes named by their text.
            // Identifiers are marked IsReference, and literals carry a Type Specifier attribute
            // holding the token value.
            bool result = true;
            switch ((PythonLexerToken)Token)
            {
                case PythonLexerToken.False:
                case PythonLexerToken.None:
                case PythonLexerToken.True:
                case PythonLexerToken.Integer_Literal:
                case PythonLexerToken.Float_Literal:
                case PythonLexerToken.Double_Literal:
                case PythonLexerToken.Imag_Literal:
                case PythonLexerToken.Byte_Literal:
                case PythonLexerToken.Identifier_Literal:
                case PythonLexerToken.Method_Literal:
                case PythonLexerToken.Type_Literal:
                    node = new SyntaxNode(TokenPosition, TokenString,
                        (int)PythonNodeType.PrimaryExpression,
                        IsIdentifierToken(Token) ? SyntaxNodeOptions.IsReference : SyntaxNodeOptions.None);
                    if (!IsIdentifierToken(Token))
                    {
                        node.AddAttribute(new SyntaxAttribute(
                            TokenPosition,
                            "Type Specifier",
                            Token));
                    }

                    MoveNext();
                    break;
                case PythonLexerToken.Character_Literal:
                case PythonLexerToken.String_Literal:
                    // ParseStringExpression joins the strings. When that crosses a line, a String
                    // Expression attribute is added, which IsLineContinuation reads later.
                    int line = lineIndex;
                    var expr = (string)null;
                    node = new SyntaxNode(TokenPosition, TokenString,
                       (int)PythonNodeType.PrimaryExpression, SyntaxNodeOptions.None);
                    node.AddAttribute(new SyntaxAttribute(
                        TokenPosition, "Type Specifier",
                        Token));
                    ParseStringExpression(out expr);

                    if (line != lineIndex)
                    {
                        node.AddAttribute(new SyntaxAttribute(
                            node.Position, "String Expression",
                            expr));
                    }

                    node.Name = expr;
                    node.Range.EndPoint = prevPosition;
                    // A node whose range spans lines has hints suppressed.
                    if (node.Range.EndPoint.Y != node.Position.Y)
                    {
                        node.Options |= SyntaxNodeOptions.SuppressHint;
                    }
                    break;
                case PythonLexerToken.Open_parens:
                    result = ParseParenthesizedExpression(ref node);
                    break;
                case PythonLexerToken.Open_bracket:
                    result = ParseListDisplayExpression(ref node);
                    break;
                case PythonLexerToken.Open_brace:
                    result = ParseDictDisplayExpression(ref node);
                    break;
                case PythonLexerToken.Cav:
                    result = ParseStringConversionExpression(ref node);
                    break;
                default:
                    // Identifier_Qualified reaches this branch. Any other unexpected token is
                    // reported and consumed, so loops that parse expressions still make progress.
                    if (IsIdentifierToken(Token))
                    {
                        node = new SyntaxNode(TokenPosition, TokenString,
                            (int)PythonNodeType.PrimaryExpression,
                            SyntaxNodeOptions.IsReference);
                        MoveNext();
                    }
                    else
                    {
                        result = false;
                        SyntaxError();
                        MoveNext();
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Parses parenthesized expression in the source code.
        /// </summary>
        protected virtual bool ParseParenthesizedExpression(ref ISyntaxNode node)
        {
            // (yield x) turns the node into a DynamicTypeDeclaration that holds the yield's list;
            // otherwise the contents are an expression list. The closing ')' is required either
            // way.
            bool result = true;
            if (Token == (int)PythonLexerToken.Open_parens)
            {
                node = new SyntaxNode(TokenPosition, TokenString,
                    (int)PythonNodeType.ParensExpression);
                MoveNext();

                if (Token == (int)PythonLexerToken.Yield)
                {
                    node.NodeType = (int)PythonNodeType.DynamicTypeDeclaration;
                    result = ParseYieldExpression(node);
                }
                else
                {
                    var expr = (ISyntaxNode)null;
                    result = ParseExpressionList(ref expr);
                    if (expr is not null)
                    {
                        // The node is marked IsReference only when an expression list came back.
                        node.Options |= SyntaxNodeOptions.IsReference;
                        node.AddChild(expr);
                    }
                }

                if (!Expected(PythonLexerToken.Close_parens))
                {
                    result = false;
                }

                node.Range.EndPoint = prevPosition;
            }
            else
            {
                SyntaxError(((int)PythonLexerToken.Open_parens));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Parses yield-expression in the source code.
        /// </summary>
        protected virtual bool ParseYieldExpression(ISyntaxNode node)
        {
            // Consumes yield and attaches the expression list that follows as a child of node.
            MoveNext();

            var exprLst = (ISyntaxNode)null;
            var result = ParseExpressionList(ref exprLst);
            if (exprLst is not null)
            {
                node.AddChild(exprLst);
            }

            return result;
        }

        /// <summary>
        /// Parses list-display-expression in the source code.
        /// </summary>
        protected virtual bool ParseListDisplayExpression(ref ISyntaxNode node)
        {
            // [] is accepted at once. Otherwise an expression list ending at ']' is read, trailing
            // comma allowed, then an optional if … else part, then an optional for clause. That
            // covers [x * 2 for x in xs if x] and [a if c else b for a in xs].
            bool result = true;
            if (Token == (int)PythonLexerToken.Open_bracket)
            {
                node = new SyntaxNode(TokenPosition, TokenString,
                    (int)PythonNodeType.ListDisplayExpression);
                MoveNext();

                if (Token != (int)PythonLexerToken.Close_bracket)
                {
                    var targetList = (ISyntaxNode)null;
                    result = ParseExpressionList(ref targetList, (int)PythonLexerToken.Close_bracket);
                    if (targetList is not null)
                    {
                        node.AddChild(targetList);
                    }

                    // The if part is tried before for, which matches a conditional value such as a
                    // if c else b; a filter placed after the for is handled by ParseForStatement
                    // in comprehension mode.
                    if (!TryParseIfComprehension(node))
                    {
                        result = false;
                    }

                    if (!TryParseForComprehension(node))
                    {
                        result = false;
                    }
                }

                if (!Expected(PythonLexerToken.Close_bracket))
                {
                    result = false;
                }

                node.Range.EndPoint = prevPosition;
            }
            else
            {
                SyntaxError(((int)PythonLexerToken.Open_bracket));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Parses dict-display-expression in the source code.
        /// </summary>
        protected virtual bool ParseDictDisplayExpression(ref ISyntaxNode node)
        {
            // {} stays a DictDisplayExpression. When the first element is followed by ':', the
            // node becomes MapDisplayExpression with key/value pairs, as in {'a': 1}. Otherwise,
            // as in {1, 2}, the type stays DictDisplayExpression and holds an expression list. A
            // for clause may follow either form.
            bool result = true;
            if (Token == (int)PythonLexerToken.Open_brace)
            {
                node = new SyntaxNode(TokenPosition, TokenString,
                    (int)PythonNodeType.DictDisplayExpression);
                MoveNext();

                if (Token != (int)PythonLexerToken.Close_brace)
                {
                    var argList = (ISyntaxNode)null;
                    bool b = false;
                    result = TryParseKeyDatumList(ref argList, out b);
                    if (b)
                    {
                        node.NodeType = (int)PythonNodeType.MapDisplayExpression;
                    }

                    if (argList is not null)
                    {
                        node.AddChild(argList);
                    }

                    if (!TryParseForComprehension(node))
                    {
                        result = false;
                    }
                }

                if (!Expected(PythonLexerToken.Close_brace))
                {
                    result = false;
                }

                node.Range.EndPoint = prevPosition;
            }
            else
            {
                SyntaxError(((int)PythonLexerToken.Open_brace));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Parses string-conversion-expression in the source code.
        /// </summary>
        protected virtual bool ParseStringConversionExpression(ref ISyntaxNode node)
        {
            // Backtick conversion: the enclosed expression list must be closed by another
            // backtick.
            bool result = true;
            if (Token == (int)PythonLexerToken.Cav)
            {
                node = new SyntaxNode(TokenPosition, TokenString,
                    (int)PythonNodeType.StringConversionExpression);
                MoveNext();

                var expr = (ISyntaxNode)null;
                result = ParseExpressionList(ref expr);
                if (expr is not null)
                {
                    node.AddChild(expr);
                }

                if (!Expected(PythonLexerToken.Cav))
                {
                    result = false;
                }

                node.Range.EndPoint = prevPosition;
            }
            else
            {
                SyntaxError(((int)PythonLexerToken.Cav));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Parses if comprehension in the list or set display expression.
        /// </summary>
        protected virtual bool TryParseIfComprehension(ISyntaxNode node)
        {
            // The comprehension part is parsed with node pushed, so its nodes become node's
            // children. Without the keyword the method reports success and consumes nothing.
            var result = false;

            if (Token == (int)PythonLexerToken.If)
            {
                SyntaxTree.Push(node);
                try
                {
                    result = ParseIfStatement(true);
                }
                finally
                {
                    SyntaxTree.Pop();
                }
            }
            else
            {
                return true;
            }

            return result;
        }

        /// <summary>
        /// Parses for comprehension.
        /// </summary>
        protected virtual bool TryParseForComprehension(ISyntaxNode node)
        {
            // The same as TryParseIfComprehension, for a for clause; ParseForStatement in
            // comprehension mode also reads a trailing if filter.
            var result = false;

            if (Token == (int)PythonLexerToken.For)
            {
                SyntaxTree.Push(node);
                try
                {
                    result = ParseForStatement(true);
                }
                finally
                {
                    SyntaxTree.Pop();
                }
            }
            else
            {
                return true;
            }

            return result;
        }

        /// <summary>
        /// Parses block of statements until end token is not found.
        /// </summary>
        protected virtual bool ParseStatementList(ISyntaxNode parentNode)
        {
            // Statements are parsed until EOF or until IsBlockEnd sees a token at or left of
            // parentNode's column.
            bool result = true;
            while (!Eof && !IsBlockEnd(parentNode))
            {
                if (!ParseStatement())
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Parses a statement in the source code.
        /// </summary>
        protected virtual bool ParseStatement()
        {
            // An optional ';' after the statement is consumed, so a; b on one line parses as two
            // statements.
            var result = ParseEmbeddedStatement();
            if (Token == (int)PythonLexerToken.Semicolon)
            {
                MoveNext();
            }

            return result;
        }

        /// <summary>
        /// Parses an embedded statement in the source code.
        /// </summary>
        protected virtual bool ParseEmbeddedStatement()
        {
            // Dispatches on the leading keyword. Anything else is tried as an assignment first,
            // which rewinds on failure, and is then parsed as an expression statement.
            switch ((PythonLexerToken)Token)
            {
                case PythonLexerToken.If:
                    return ParseIfStatement();
                case PythonLexerToken.While:
                    return ParseWhileStatement();
                case PythonLexerToken.For:
                    return ParseForStatement();
                case PythonLexerToken.Try:
                    return ParseTryStatement();
                case PythonLexerToken.With:
                    return ParseWithStatement();
                case PythonLexerToken.Assert:
                    return ParseAssertStatement();
                case PythonLexerToken.Pass:
                    return ParsePassStatement();
                case PythonLexerToken.Del:
                    return ParseDelStatement();
                case PythonLexerToken.Return:
                    return ParseReturnStatement();
                case PythonLexerToken.Yield:
                    return ParseYieldStatement();
                case PythonLexerToken.Raise:
                    return ParseRaiseStatement();
                case PythonLexerToken.Break:
                    return ParseBreakStatement();
                case PythonLexerToken.Continue:
                    return ParseContinueStatement();
                case PythonLexerToken.Import:
                    return ParseImportsStatement();
                case PythonLexerToken.From:
                    // A from that does not form from … import … is consumed as a single token and
                    // reported as a failure, so the caller's loop moves on.
                    bool parsed = false;
                    var result = TryParseImportsStatement(out parsed);
                    if (!parsed)
                    {
                        result = false;
                        MoveNext();
                    }

                    return result;
                case PythonLexerToken.Global:
                    return ParseGlobalStatement();
                case PythonLexerToken.Exec:
                    return ParseExecStatement();
                case PythonLexerToken.Def:
                    return ParseMethodDeclaration(null);
                default:
                    var statNode = (ISyntaxNode)null;
                    // The assignment node is built off-tree and added here only after the attempt
                    // succeeded.
                    if (TryParseAssignmentStatement(ref statNode))
                    {
                        AddNode(statNode);
                        return true;
                    }

                    return ParseExpressionStatement();
            }
        }

        /// <summary>
        /// Parses expression-statement in the source code.
        /// </summary>
        protected virtual bool ParseExpressionStatement()
        {
            bool result = true;

            // The statement node is added and pushed first, so the expression that
            // ParseStatementExpression adds lands beneath it.
            var node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.ExpressionStatement,
                SyntaxNodeOptions.IsExecutable);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                result = ParseStatementExpression();
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses if-statement.
        /// </summary>
        /// <param name="inComprehension">A value indicating whether the
        /// if statement is a part of list comprehension expression or not.</param>
        protected virtual bool ParseIfStatement(bool inComprehension = false)
        {
            bool singleLine = false;
            bool result = true;
            // An if directly inside an else block, as in else: if …, is also marked as an executor
            // start with reparsing suppressed. In comprehension mode no block is parsed: only the
            // condition and an optional else value are read, as in a if c else b. Otherwise the
            // block and any elif/else chain become children of the if node.
            var ifNode = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.IfStatement, SyntaxTree.Current.NodeType != (int)PythonNodeType.ElseStatement ?
                SyntaxNodeOptions.IsExecutable : SyntaxNodeOptions.IsExecutable |
                SyntaxNodeOptions.IsExecutorStart | SyntaxNodeOptions.SuppressReparsing);
            AddNode(ifNode);

            SyntaxTree.Push(ifNode);
            try
            {
                MoveNext();
                var expr = (ISyntaxNode)null;

                if (!ParseExpression(ref expr))
                {
                    result = false;
                }

                if (expr is not null)
                {
                    ifNode.AddChild(expr);
                }

                if (!inComprehension)
                {
                    // True when elif or else follows the condition on the if line itself. No block
                    // is then parsed for the if, and the following branches use ParseStatementList
                    // instead of ParseBlock.
                    singleLine = IsSigneLineIfStatementNext(ifNode);
                    if (!singleLine)
                    {
                        if (!ParseBlock(ifNode))
                        {
                            result = false;
                        }
                    }

                    // Any number of elif clauses may follow; an else ends the chain.
                    while (!Eof && (Token == (int)PythonLexerToken.Elif || Token == (int)PythonLexerToken.Else))
                    {
                        if (Token == (int)PythonLexerToken.Elif)
                        {
                            if (!ParseElseIfStatement(singleLine))
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            if (!ParseElseStatement(singleLine))
                            {
                                result = false;
                            }

                            break;
                        }
                    }
                }
                else if (result && Token == (int)PythonLexerToken.Else)
                {
                    if (!ParseElseStatement(false, inComprehension))
                    {
                        result = false;
                    }
                }

                // If ParseBlock closed a scope, its end attribute is moved to prevPosition, so the
                // scope covers the whole if/elif/else chain.
                var attr = ifNode.FindAttribute(SyntaxConsts.DefinitionScopeEnd);

                if (attr is not null)
                {
                    attr.Position = prevPosition;
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            ifNode.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses else-if-statement.
        /// </summary>
        /// <param name="singleLine">A value indicating whether the
        /// else statement is single line.</param>
        protected virtual bool ParseElseIfStatement(bool singleLine = false)
        {
            bool result = true;
            // elif is a child of the if node, marked as an executor start, with a
            // SuppressReparsingScope attribute at the keyword.
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.ElseIfStatement, SyntaxNodeOptions.IsExecutorStart);
            node.AddAttribute(new SyntaxAttribute(TokenPosition,
                SyntaxConsts.SuppressReparsingScope, null));
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();
                var expr = (ISyntaxNode)null;

                if (!ParseExpression(ref expr))
                {
                    result = false;
                }

                if (expr is not null)
                {
                    node.AddChild(expr);
                }

                // A single-line chain has no ':' block to expect, so statements are read until the
                // dedent.
                if (singleLine)
                {
                    if (!ParseStatementList(node))
                    {
                        result = false;
                    }
                }
                else
                {
                    if (!ParseBlock(node))
                    {
                        result = false;
                    }
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses else-statement.
        /// </summary>
        /// <param name="singleLine">A value indicating whether the
        /// else statement is single line.</param>
        /// <param name="inComprehension">A value indicating whether the
        /// if statement is a part of list comprehension expression or not.</param>
        protected virtual bool ParseElseStatement(bool singleLine = false, bool inComprehension = false)
        {
            bool result = true;
            // An else directly under an if is an executor start; an else after while, for or try
            // is not. In comprehension mode the else value is parsed as a single statement.
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.ElseStatement, SyntaxTree.Current.NodeType == (int)PythonNodeType.IfStatement ?
                SyntaxNodeOptions.IsExecutorStart : SyntaxNodeOptions.None);
            AddNode(node);
            SyntaxTree.Push(node);
            try
            {
                MoveNext();

                if (inComprehension)
                {
                    if (!ParseStatement())
                    {
                        result = false;
                    }
                }
                else
                {
                    if (singleLine)
                    {
                        if (!ParseStatementList(node))
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        if (!ParseBlock(node))
                        {
                            result = false;
                        }
                    }
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses while-statement.
        /// </summary>
        protected virtual bool ParseWhileStatement()
        {
            bool result = true;
            // The condition and block become children of the while node.
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.WhileStatement,
                SyntaxNodeOptions.IsExecutable | SyntaxNodeOptions.SuppressReparsing);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();
                var expr = (ISyntaxNode)null;

                if (!ParseExpression(ref expr))
                {
                    result = false;
                }

                if (expr is not null)
                {
                    node.AddChild(expr);
                }

                if (!ParseBlock(node))
                {
                    result = false;
                }

                // A while-else clause is parsed only when the loop itself parsed cleanly; the
                // scope end is then moved past it, as in ParseIfStatement.
                if (result && Token == (int)PythonLexerToken.Else)
                {
                    if (!ParseElseStatement())
                    {
                        result = false;
                    }
                }

                var attr = node.FindAttribute(SyntaxConsts.DefinitionScopeEnd);

                if (attr is not null)
                {
                    attr.Position = prevPosition;
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses for-statement.
        /// </summary>
        /// <param name="inComprehension">A value indicating whether the
        /// for statement is a part of list comprehension expression or not.</param>
        protected virtual bool ParseForStatement(bool inComprehension = false)
        {
            bool result = true;
            // Order: the target through ParseForInitializer, a required in, the iterable list,
            // then either a block or, in a comprehension, an optional if filter.
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.ForStatement, SyntaxNodeOptions.IsExecutable);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();

                if (!ParseForInitializer())
                {
                    result = false;
                }

                // When in is missing, neither the iterable nor the body is parsed and the
                // statement fails.
                if (Expected(PythonLexerToken.In))
                {
                    if (!ParseStatementExpressionList())
                    {
                        result = false;
                    }

                    // A for-else clause is read only after a clean parse, and the scope end is
                    // moved past it.
                    if (inComprehension)
                    {
                        if (Token == (int)PythonLexerToken.If)
                        {
                            if (!ParseIfStatement(true))
                            {
                                result = false;
                            }
                        }
                    }
                    else if (!ParseBlock(node))
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }

                if (result && Token == (int)PythonLexerToken.Else)
                {
                    if (!ParseElseStatement(false, inComprehension))
                    {
                        result = false;
                    }
                }

                var attr = node.FindAttribute(SyntaxConsts.DefinitionScopeEnd);

                if (attr is not null)
                {
                    attr.Position = prevPosition;
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses for-initializer in the source code.
        /// </summary>
        protected virtual bool ParseForInitializer()
        {
            // The target is first tried as plain names separated by commas, each added as a
            // LocalVariableExpression definition. If that fails, the state is rewound and the
            // target is parsed as an expression list, as in for (a, b) in pairs.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.ForInitializer);
            AddNode(node);
            SyntaxTree.Push(node);
            try
            {
                SaveState();
                try
                {
                    result = ParseVariableDeclaration(null, (int)PythonNodeType.LocalVariableExpression);
                }
                finally
                {
                    RestoreState(!result);
                }

                if (!result)
                {
                    result = ParseStatementExpressionList();
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses variable-declaration.
        /// </summary>
        protected virtual bool ParseVariableDeclaration(ISyntaxAttributes attrs, int nodeType)
        {
            var node = (ISyntaxNode)null;
            return ParseVariableDeclaration(attrs, nodeType, ref node);
        }

        /// <summary>
        /// Tries to parse a variable declaration. If no declaration found, false is returned,
        /// otherwise variable declaration happened node is set to node variable value.
        /// </summary>
        protected virtual bool TryParseVariableDeclaration(ref ISyntaxNode node, int nodeType)
        {
            // Speculative wrapper: the state is rewound when any name fails.
            var result = true;

            SaveState();
            try
            {
                result = ParseVariableDeclaration(null, nodeType, ref node);
            }
            finally
            {
                RestoreState(!result);
            }

            return result;
        }

        /// <summary>
        /// Parses local-variable-declarator in the source code.
        /// </summary>
        protected virtual bool ParseVariableDeclarator()
        {
            // Only an '=' starts a declarator: a LocalVariableDeclaration node named after that
            // operator holds the initializer. Without '=', nothing is consumed and false is
            // returned.
            bool result = true;

            if (Token == (int)PythonLexerToken.Assign)
            {
                var id = (ISyntaxNode)null;
                ISyntaxNode node = new SyntaxNode(TokenPosition, TokenString,
                    (int)PythonNodeType.LocalVariableDeclaration);
                AddNode(node);

                SyntaxTree.Push(node);
                try
                {
                    MoveNext();

                    if (!ParseVariableInitializer(ref id))
                    {
                        result = false;
                    }
                }
                finally
                {
                    SyntaxTree.Pop();
                }

                node.Range.EndPoint = prevPosition;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Parses variable-initializer in the source code.
        /// </summary>
        protected virtual bool ParseVariableInitializer(ref ISyntaxNode child)
        {
            // The initializer is added to the current node, which ParseVariableDeclarator has
            // pushed.
            bool result = ParseExpression(ref child);
            if (child is not null)
            {
                AddNode(child);
            }

            return result;
        }

        /// <summary>
        /// Fixes up comments and adds comments to parsed syntax tree.
        /// </summary>
        protected virtual void FixupComments()
        {
            // Each collected comment is inserted into the tree node that SyntaxTree.FindNode
            // returns for it under PointComparer, and ordered among that node's children by
            // RangeComparer. A comment for which no node is found is not placed, and the list is
            // cleared in every case.
            foreach (ISyntaxNode node in Comments)
            {
                var parent = SyntaxTree.FindNode(node, PointComparer);
                if (parent is not null)
                {
                    parent.InsertChild(node, RangeComparer);
                }
            }

            Comments.Clear();
        }

        /// <summary>
        /// Parses variable declaration. Function also returns ref parameter 'node'
        /// which represent last parsed node in the initializer in variable declaration.
        /// </summary>
        protected virtual bool ParseVariableDeclaration(
            ISyntaxAttributes attrs,
            int nodeType,
            ref ISyntaxNode node)
        {
            // Reads names separated by commas, adding a definition node for each one and copying
            // attrs onto it; node returns the last node created.
            var result = true;

            do
            {
                var s = string.Empty;
                var p = TokenPosition;
                if (ParseIdentifier(out s))
                {
                    node = new SyntaxNode(p, s, nodeType,
                        SyntaxNodeOptions.IsReference | SyntaxNodeOptions.IsDefinition |
                        SyntaxNodeOptions.IsExecutable);
                    AddNode(node);
                    if (attrs is not null)
                    {
                        node.AddAttributes(attrs);
                    }

                    node.Range.EndPoint = prevPosition;
                }
                else
                {
                    result = false;
                }

                // A failed name makes the result false, but a following comma still continues the
                // loop.
                if (Token != (int)PythonLexerToken.Comma)
                {
                    break;
                }

                MoveNext();
            }
            while (!Eof);

            return result;
        }

        /// <summary>
        /// Parses the expression-statement expression.
        /// </summary>
        protected virtual bool ParseStatementExpression()
        {
            // The expression is added under the current node only when one was produced.
            var node = (ISyntaxNode)null;
            bool result = ParseExpression(ref node);
            if (node is not null)
            {
                AddNode(node);
            }

            return result;
        }

        /// <summary>
        /// Parses statement-expression-list in the source code.
        /// </summary>
        protected virtual bool ParseStatementExpressionList()
        {
            // The list node is added and pushed, so every expression becomes its child.
            bool result = true;
            var line = lineIndex;

            var node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.ExpressionList);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                result = ParseStatementExpression();

                while (Token == (int)PythonLexerToken.Comma)
                {
                    MoveNext();
                    // The comma is consumed before the line check, so a comma at the end of a line
                    // ends the list. In return a, followed by b = 1 on the next line, b is not
                    // taken as a second element.
                    if (line != lineIndex)
                    {
                        break;
                    }

                    if (!ParseStatementExpression())
                    {
                        result = false;
                    }
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses child expression.
        /// </summary>
        protected virtual bool ParseChildExpression(ISyntaxNode node)
        {
            var expr = (ISyntaxNode)null;
            bool result = ParseExpression(ref expr);
            if (expr is not null)
            {
                node.AddChild(expr);
            }

            return result;
        }

        /// <summary>
        /// Parses expression-list in the source code.
        /// </summary>
        /// <param name="node">Expression list node.</param>
        /// <param name="closeToken">Token which terminates the list.</param>
        protected virtual bool ParseExpressionList(ref ISyntaxNode node, int closeToken = (int)PythonLexerToken.Close_parens)
        {
            // A comma followed directly by closeToken ends the list, so (a, b,) and [1, 2,] are
            // accepted; closeToken defaults to ')'. The list node is not added to the tree here;
            // the caller attaches it.
            node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.ExpressionList);
            bool result = ParseChildExpression(node);
            while (!Eof && Token == (int)PythonLexerToken.Comma)
            {
                MoveNext();

                if (Token == closeToken)
                {
                    break;
                }

                if (!ParseChildExpression(node))
                {
                    result = false;
                }
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses expression-list in the source code.
        /// </summary>
        /// <param name="node">Expression list node.</param>
        protected virtual bool ParseTargetList(out ISyntaxNode node)
        {
            // Like ParseExpressionList, but the list node is pushed while elements are parsed, and
            // there is no trailing-comma check.
            bool result = true;
            node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.ExpressionList);
            SyntaxTree.Push(node);
            try
            {
                result = ParseChildExpression(node);
                while (!Eof && Token == (int)PythonLexerToken.Comma)
                {
                    MoveNext();
                    if (!ParseChildExpression(node))
                    {
                        result = false;
                    }
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses key-datum in the source code.
        /// </summary>
        protected virtual bool ParseKeyDatum(ref ISyntaxNode node)
        {
            // key ':' value, both added as children in that order; a missing ':' is reported, and
            // the value is still parsed.
            node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.KeyDatum);

            bool result = ParseChildExpression(node);
            if (!Expected(PythonLexerToken.Colon))
            {
                result = false;
            }

            if (!ParseChildExpression(node))
            {
                result = false;
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses key-datum or expression list in the source code.
        /// </summary>
        protected virtual bool TryParseKeyDatumList(ref ISyntaxNode node, out bool isKeyDatum)
        {
            // Parses the first element speculatively and looks for ':' after it.
            bool result = true;

            node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.KeyDatumList);
            var expr = (ISyntaxNode)null;

            SaveState();
            isKeyDatum = false;
            try
            {
                result = ParseExpression(ref expr);
                isKeyDatum = Token == (int)PythonLexerToken.Colon;
            }
            finally
            {
                // RestoreState receives isKeyDatum, the reverse of the other Try methods: a dict
                // is rewound and read again pair by pair, while a set keeps the element already
                // parsed and continues as an ExpressionList. In both forms, a trailing comma
                // before '}' ends the list.
                RestoreState(isKeyDatum);
            }

            if (isKeyDatum)
            {
                expr = null;
                ParseKeyDatum(ref expr);
                if (expr is not null)
                {
                    node.AddChild(expr);
                }

                while (!Eof && Token == (int)PythonLexerToken.Comma)
                {
                    MoveNext();
                    if (Token == (int)PythonLexerToken.Close_brace)
                    {
                        break;
                    }

                    expr = null;
                    if (!ParseKeyDatum(ref expr))
                    {
                        result = false;
                    }

                    if (expr is not null)
                    {
                        node.AddChild(expr);
                    }
                }
            }
            else
            {
                if (expr is not null)
                {
                    node.AddChild(expr);
                }

                node.NodeType = (int)PythonNodeType.ExpressionList;
                while (!Eof && Token == (int)PythonLexerToken.Comma)
                {
                    MoveNext();
                    if (Token == (int)PythonLexerToken.Close_brace)
                    {
                        break;
                    }

                    if (!ParseChildExpression(node))
                    {
                        result = false;
                    }
                }
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses try-statement in the source code.
        /// </summary>
        protected virtual bool ParseTryStatement()
        {
            // After the try block, either except clauses (with optional else and finally) or a
            // finally clause must follow; anything else fails.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.TryStatement,
                SyntaxNodeOptions.IsExecutable | SyntaxNodeOptions.SuppressReparsing);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();

                if (!ParseBlock(node))
                {
                    result = false;
                }

                switch ((PythonLexerToken)Token)
                {
                    case PythonLexerToken.Except:
                        if (!ParseExceptStatements())
                        {
                            result = false;
                        }
                        break;
                    case PythonLexerToken.Finally:
                        if (!ParseFinallyStatement())
                        {
                            result = false;
                        }
                        break;
                    default:
                        result = false;
                        break;
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses except-statements in the source code.
        /// </summary>
        protected virtual bool ParseExceptStatements()
        {
            // Except clauses are read while the token is except; else and finally are then
            // optional, in that order.
            bool result = true;
            while (Token == (int)PythonLexerToken.Except)
            {
                result = ParseExceptStatement();
            }

            if (Token == (int)PythonLexerToken.Else)
            {
                if (!ParseElseStatement())
                {
                    result = false;
                }
            }

            if (Token == (int)PythonLexerToken.Finally)
            {
                if (!ParseFinallyStatement())
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Parses except-statement in the source code.
        /// </summary>
        protected virtual bool ParseExceptStatement()
        {
            bool result = true;
            // An except directly under the try node is an executor start. After the keyword there
            // may be nothing, as in a bare except:, a parenthesised tuple expression, as in except
            // (A, B):, or a dotted name.
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.ExceptStatement,
                SyntaxTree.Current.NodeType != (int)PythonNodeType.TryStatement ?
                SyntaxNodeOptions.IsExecutable : SyntaxNodeOptions.IsExecutorStart);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();

                if (Token != (int)PythonLexerToken.Colon)
                {
                    var p1 = TokenPosition;
                    var s = string.Empty;
                    var p2 = TokenPosition;
                    ISyntaxNode varNode = null;
                    var expr2 = (ISyntaxNode)null;
                    // A '(' sends the whole clause head through ParseExpression, so the tuple
                    // becomes a single child.
                    if (Token == (int)PythonLexerToken.Open_parens)
                    {
                        var tupleExpr = (ISyntaxNode)null;
                        if (!ParseExpression(ref tupleExpr))
                        {
                            result = false;
                        }

                        if (tupleExpr is not null)
                        {
                            node.AddChild(tupleExpr);
                        }
                    }
                    else if (ParseQualifiedIdentifier(out s, out expr2) || s != string.Empty)
                    {
                        varNode = new SyntaxNode(p1, s,
                            (int)PythonNodeType.LocalVariableExpression,
                            SyntaxNodeOptions.IsDefinition | SyntaxNodeOptions.IsReference);
                        varNode.AddAttribute(new SyntaxAttribute(p2,
                            PythonNodeType.Name.ToString(), s));
                        AddNameDeclaration(varNode, p1, s, expr2);
                        node.AddChild(varNode);
                    }

                    // An as clause is parsed with ParseType and recorded on the name node as a
                    // type declaration; without a name node the parsed text is dropped.
                    if (Token == (int)PythonLexerToken.As)
                    {
                        MoveNext();

                        var s1 = string.Empty;
                        var typeExpr = (ISyntaxNode)null;
                        if (!ParseType(out s1, out typeExpr))
                        {
                            result = false;
                        }

                        if (s1 != string.Empty && varNode is not null)
                        {
                            AddTypeDeclaration(varNode, p1, s1, typeExpr);
                        }
                    }
                }

                result = ParseBlock(node);
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses finally-statement in the source code.
        /// </summary>
        protected virtual bool ParseFinallyStatement()
        {
            bool result = true;
            // A finally directly under the try node is an executor start.
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.FinallyStatement,
                SyntaxTree.Current.NodeType != (int)PythonNodeType.TryStatement ?
                SyntaxNodeOptions.IsExecutable : SyntaxNodeOptions.IsExecutorStart);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();
                result = ParseBlock(node);
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses with-statement in the source code.
        /// </summary>
        protected virtual bool ParseWithStatement()
        {
            // Items separated by commas come first, then the block; each item is its own child of
            // the with node.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.WithStatement, SyntaxNodeOptions.IsExecutable);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();

                while (!Eof)
                {
                    if (!ParseWithItem())
                    {
                        result = false;
                    }

                    if (Token != (int)PythonLexerToken.Comma)
                    {
                        break;
                    }

                    MoveNext();
                }

                if (!ParseBlock(node))
                {
                    result = false;
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses with-item in the source code.
        /// </summary>
        protected virtual bool ParseWithItem()
        {
            // Each item holds its expression and, after as, the target expression.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.WithItem);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                if (!ParseStatementExpression())
                {
                    result = false;
                }

                if (Token == (int)PythonLexerToken.As)
                {
                    MoveNext();
                    if (!ParseStatementExpression())
                    {
                        result = false;
                    }
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses assert-statement in the source code.
        /// </summary>
        protected virtual bool ParseAssertStatement()
        {
            // Reads comma-separated expressions, such as the condition and message in assert x,
            // 'msg'.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.AssertStatement);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();

                while (!Eof)
                {
                    if (!ParseStatementExpression())
                    {
                        result = false;
                    }

                    if (Token != (int)PythonLexerToken.Comma)
                    {
                        break;
                    }

                    MoveNext();
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses pass-statement in the source code.
        /// </summary>
        protected virtual bool ParsePassStatement()
        {
            // The keyword alone forms the node; no operand is read.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.PassStatement);
            AddNode(node);
            MoveNext();

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses del-statement in the source code.
        /// </summary>
        protected virtual bool ParseDelStatement()
        {
            // The targets are parsed as an expression list under the del node.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.DelStatement);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();

                if (!ParseStatementExpressionList())
                {
                    result = false;
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses print-statement in the source code.
        /// </summary>
        protected virtual bool ParsePrintStatement()
        {
            // Requires parentheses: print(a, b) parses the list and the ')'; without '(' an error
            // is reported.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.PrintStatement);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();
                if (Token == (int)PythonLexerToken.Open_parens)
                {
                    MoveNext();
                    if (!ParseStatementExpressionList())
                    {
                        result = false;
                    }

                    if (!Expected(PythonLexerToken.Close_parens))
                    {
                        result = false;
                    }
                }
                else
                {
                    SyntaxError(((int)PythonLexerToken.Open_parens));
                    result = false;
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses return-statement in the source code.
        /// </summary>
        protected virtual bool ParseReturnStatement()
        {
            // The value is parsed only when the next token is on the same line as return, so a
            // bare return at the end of a line takes nothing from the line below.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.ReturnStatement);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                int line = lineIndex;
                MoveNext();

                if (line == lineIndex)
                {
                    if (!ParseStatementExpressionList())
                    {
                        result = false;
                    }
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses yield-statement in the source code.
        /// </summary>
        protected virtual bool ParseYieldStatement()
        {
            // yield from x is accepted by skipping the from token; the operand is then parsed as
            // an expression list.
            bool result = true;

            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.YieldStatement);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                MoveNext();
                if (Token == (int)PythonLexerToken.From)
                {
                    MoveNext();
                }

                if (!ParseStatementExpressionList())
                {
                    result = false;
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses raise-statement in the source code.
        /// </summary>
        protected virtual bool ParseRaiseStatement()
        {
            // The same line rule as ParseReturnStatement: raise at the end of a line has no
            // operand.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.RaiseStatement);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                int line = lineIndex;
                MoveNext();

                if (line == lineIndex)
                {
                    if (!ParseStatementExpressionList())
                    {
                        result = false;
                    }
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses break-statement in the source code.
        /// </summary>
        protected virtual bool ParseBreakStatement()
        {
            // The keyword alone forms the node.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.BreakStatement);
            AddNode(node);
            MoveNext();
            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses continue-statement in the source code.
        /// </summary>
        protected virtual bool ParseContinueStatement()
        {
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.ContinueStatement);
            AddNode(node);
            MoveNext();
            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses import-statement in the source code.
        /// </summary>
        protected virtual bool ParseImportsStatement()
        {
            // The current token is still import when ParseImportsStatement(node) starts, and that
            // method consumes it.
            var attrNode = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.ImportStatement);
            AddNode(attrNode);
            return ParseImportsStatement(attrNode);
        }

        /// <summary>
        /// Parses import-key-value list in the source code.
        /// </summary>
        protected virtual bool ParseImportsStatement(ISyntaxNode node)
        {
            // The node is pushed, so each imported name becomes its child.
            bool result = true;

            SyntaxTree.Push(node);
            try
            {
                var line = lineIndex;
                MoveNext();
                var exprParen = Token == (int)PythonLexerToken.Open_parens;

                if (exprParen)
                {
                    MoveNext();
                }

                // When the token after import is on another line and is not '(', an empty
                // ImportKeyValue node is added, spanning from prevPosition to the current token,
                // and false is returned.
                if (line != lineIndex && !exprParen)
                {
                    var errorNode = new SyntaxNode(prevPosition, string.Empty,
                        (int)PythonNodeType.ImportKeyValue,
                        SyntaxNodeOptions.IsDefinition | SyntaxNodeOptions.IsReference);
                    node.AddChild(errorNode);
                    errorNode.Range.EndPoint = TokenPosition;
                    node.Range.EndPoint = TokenPosition;
                    return false;
                }

                while (!Eof)
                {
                    if (!ParseImportStatement())
                    {
                        result = false;
                    }

                    // && binds tighter than ||: the list ends when the line changed without
                    // parentheses, or when no comma follows.
                    if (line != lineIndex && !exprParen || Token != (int)PythonLexerToken.Comma)
                    {
                        break;
                    }

                    MoveNext();
                }

                // With parentheses, a closing ')' is required, but its absence does not change the
                // result.
                if (exprParen)
                {
                    Expected(PythonLexerToken.Close_parens);
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses import-statement in the source code.
        /// </summary>
        protected virtual bool ParseImportStatement()
        {
            // Each name is added as a definition and a reference.
            bool result = true;

            var node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.ImportKeyValue,
                SyntaxNodeOptions.IsDefinition | SyntaxNodeOptions.IsReference);
            AddNode(node);

            // '*' gives a node named * that is not a reference.
            if (Token == (int)PythonLexerToken.Star)
            {
                node.Name = TokenString;
                MoveNext();
                node.Options &= ~SyntaxNodeOptions.IsReference;
                node.Range.EndPoint = prevPosition;
            }
            else
            {
                var pos = TokenPosition;
                var s = string.Empty;
                var qualExpr = (ISyntaxNode)null;
                if (ParseQualifiedIdentifier(out s, out qualExpr) || s != string.Empty)
                {
                    node.Name = s;
                    AddNameDeclaration(node, pos, s, qualExpr);
                    // An as alias becomes an ImportAliasKeyValue child of the imported name.
                    if (Token == (int)PythonLexerToken.As)
                    {
                        MoveNext();
                        var s2 = string.Empty;
                        var pos2 = TokenPosition;
                        if (ParseIdentifier(out s2))
                        {
                            ISyntaxNode node2 = new SyntaxNode(pos2, s2,
                                (int)PythonNodeType.ImportAliasKeyValue,
                                SyntaxNodeOptions.IsReference);
                            node.AddChild(node2);
                        }
                        else
                        {
                            result = false;
                        }
                    }

                    node.Range.EndPoint = prevPosition;
                }
                else
                {
                    // On failure the node is kept but moved to prevPosition, with its range ending
                    // at the current token.
                    result = false;
                    node.Position = new Point(prevPosition.X, prevPosition.Y);
                    node.Range.EndPoint = TokenPosition;
                }
            }

            return result;
        }

        /// <summary>
        /// Tries to parse import statement.
        /// </summary>
        protected virtual bool TryParseImportsStatement(out bool parsed)
        {
            // Handles from module import names. It consumes from and one optional '.' token. The
            // statement counts only when import follows the module name; otherwise parsed becomes
            // false and the state is rewound.
            var result = true;

            var p = TokenPosition;
            var s = string.Empty;
            var typeNode = (ISyntaxNode)null;
            parsed = true;

            SaveState();
            try
            {
                var line = lineIndex;
                MoveNext();

                var p1 = TokenPosition;
                var dots = string.Empty;

                if (Token == (int)PythonLexerToken.Dot)
                {
                    dots = TokenString;
                    MoveNext();
                }

                // If the line changed after from, an ImportStatement with an empty ImportKeyValue
                // is added and false is returned, while parsed stays true, so the state is kept.
                if (line != lineIndex)
                {
                    var node = new SyntaxNode(p, string.Empty,
                        (int)PythonNodeType.ImportStatement);
                    AddNode(node);
                    var errorNode = new SyntaxNode(prevPosition, string.Empty,
                        (int)PythonNodeType.ImportKeyValue,
                        SyntaxNodeOptions.IsDefinition | SyntaxNodeOptions.IsReference);
                    node.AddChild(errorNode);
                    errorNode.Range.EndPoint = TokenPosition;
                    node.Range.EndPoint = TokenPosition;
                    return false;
                }

                // For from . import x, the identifier read fails on import and leaves that text in
                // s, but b is false, so only the dots are kept and the module name is ".".
                var b = ParseQualifiedIdentifier(out s, out typeNode);
                if (b || s != string.Empty || dots != string.Empty)
                {
                    s = b ? dots + s : dots;
                    // ParseImportsStatement then starts on import and reads the names.
                    result = Token == (int)PythonLexerToken.Import;
                    if (result)
                    {
                        var node = new SyntaxNode(p, s,
                            (int)PythonNodeType.ImportStatement,
                            SyntaxNodeOptions.IsDefinition | SyntaxNodeOptions.IsReference);
                        node.AddAttribute(new SyntaxAttribute(p1, PythonNodeType.Name.ToString(), s));
                        AddNode(node);
                        result = ParseImportsStatement(node);
                    }
                    else
                    {
                        parsed = false;
                    }
                }
                else
                {
                    parsed = false;
                }
            }
            finally
            {
                // RestoreState rewinds only when parsed is false.
                RestoreState(!parsed);
            }

            return result;
        }

        /// <summary>
        /// Parses global-statement in the source code.
        /// </summary>
        protected virtual bool ParseGlobalStatement()
        {
            // Names are parsed only when they are on the same line as global.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.GlobalStatement);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                int line = lineIndex;
                MoveNext();
                if (line == lineIndex)
                {
                    if (!ParseStatementExpressionList())
                    {
                        result = false;
                    }
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Parses exec-statement in the source code.
        /// </summary>
        protected virtual bool ParseExecStatement()
        {
            // exec reads one expression, followed on the same line by an optional in and a list.
            bool result = true;
            var node = new SyntaxNode(TokenPosition, TokenString,
                (int)PythonNodeType.ExecStatement);
            AddNode(node);

            SyntaxTree.Push(node);
            try
            {
                int line = lineIndex;
                MoveNext();

                ParseStatementExpression();

                if (line == lineIndex)
                {
                    if (Token == (int)PythonLexerToken.In)
                    {
                        MoveNext();
                        if (!ParseStatementExpressionList())
                        {
                            result = false;
                        }
                    }
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;

            return result;
        }

        /// <summary>
        /// Checks if single line declaration is used. Methods and types
        /// can be declared in one line of code (case when there are not many methods defined).
        /// </summary>
        protected virtual bool CheckBlockStart(int singeLine)
        {
            // With singeLine set to a line index, a missing ':' is accepted when the parser is
            // still on that line or at EOF; otherwise a ':' is required and consumed.
            if (Token != (int)PythonLexerToken.Colon && singeLine >= 0)
            {
                return singeLine == lineIndex || Eof || Expected(PythonLexerToken.Colon);
            }

            return Expected(PythonLexerToken.Colon);
        }

        /// <summary>
        /// Determines whether the if statement is single line.
        /// </summary>
        /// <param name="node">Node to check.</param>
        /// <returns></returns>
        protected virtual bool IsSigneLineIfStatementNext(ISyntaxNode node)
        {
            // Applies only while the token is on the line where node starts, and only to elif and
            // else.
            if (lineIndex == node.Position.Y)
            {
                switch (this.Token)
                {
                    case (int)PythonLexerToken.Elif:
                    case (int)PythonLexerToken.Else:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parses ':' declaration block. Returns parsed block as node.
        /// </summary>
        /// <param name="parentNode">Node to parse block in.</param>
        protected virtual bool ParseBlock(ISyntaxNode parentNode)
        {
            // The ':' must come first; without it nothing is parsed.
            bool result = true;
            var p = TokenPosition;

            if (Expected(PythonLexerToken.Colon))
            {
                // The scope attributes go on the node on top of SyntaxTree and sit at the colon.
                // The statements that follow are measured against parentNode for the dedent, and
                // the two may be different nodes.
                AddAttribute(new SyntaxAttribute(p, SyntaxConsts.BlockScope, null));
                AddAttribute(new SyntaxAttribute(p, SyntaxConsts.DefinitionScope, null));

                if (!ParseStatementList(parentNode))
                {
                    result = false;
                }

                // DefinitionScopeEnd is added at prevPosition only when every statement parsed.
                if (result)
                {
                    AddAttribute(new SyntaxAttribute(prevPosition,
                        SyntaxConsts.DefinitionScopeEnd, null));
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Parses block-statement.
        /// </summary>
        protected virtual bool ParseBlockStatement()
        {
            // Parses the body into a new BlockStatement node, then copies its DefinitionScope and
            // DefinitionScopeEnd attributes onto the current node, so a method node called through
            // ParseMethodBody carries its own scope bounds.
            var block = (ISyntaxNode)null;
            bool result = ParseBlockStatement(null, SyntaxNodeOptions.None, out block);

            ISyntaxAttribute attr = block.FindAttribute(SyntaxConsts.DefinitionScope);
            if (attr is not null)
            {
                AddAttribute(attr);
            }

            attr = block.FindAttribute(SyntaxConsts.DefinitionScopeEnd);

            if (attr is not null)
            {
                AddAttribute(attr);
            }

            return result;
        }

        /// <summary>
        /// Parses block-statement.
        /// </summary>
        protected virtual bool ParseBlockStatement(ISyntaxAttributes attrs, SyntaxNodeOptions options, out ISyntaxNode node)
        {
            var result = false;

            // The parent is captured before the push: the block node receives the scope
            // attributes, but the dedent check uses the parent's column, so a method body ends at
            // the first token that is not indented past def.
            ISyntaxNode parent = SyntaxTree.Current;

            node = new SyntaxNode(TokenPosition, string.Empty,
                (int)PythonNodeType.BlockStatement, options);
            AddNode(node);
            if (attrs is not null)
            {
                node.AddAttributes(attrs);
            }

            SyntaxTree.Push(node);
            try
            {
                result = ParseBlock(parent);
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = prevPosition;
            return result;
        }

        /// <inheritdoc/>
        public override CodeCompletionType GetCompletionType(char ch)
        {
            // '(' and ',' ask for parameter info; '.' and any other configured completion
            // character list members; everything else goes to the base class.
            switch (ch)
            {
                case '(':
                case ',':
                    return CodeCompletionType.ParameterInfo;
                case '.':
                    return CodeCompletionType.ListMembers;
                default:
                    if (Array.IndexOf(CodeCompletionChars, ch) >= 0)
                    {
                        return CodeCompletionType.ListMembers;
                    }

                    return base.GetCompletionType(ch);
            }
        }

        /// <inheritdoc/>
        public override object FindDeclaration(string text, Point position)
        {
            // text is not used; the lookup goes by position only.
            return FindDeclaration(position);
        }

        /// <inheritdoc/>
        public override void FindReferences(Point position)
        {
            // Highlights references in the current document only; no event is raised when no
            // symbol is found.
            var references = FindReferences(position, false);
            if (references is not null)
            {
                Notify(new HighlightReferencesEventArgs(references, position));
            }
        }

        /// <inheritdoc/>
        public override void PositionChanged(int x, int y, int deltaX, int deltaY)
        {
            base.PositionChanged(x, y, deltaX, deltaY);
            // The classifier is told about each caret move, together with the character under the
            // new position, or '\0' when that position lies outside the text.
            classifier.PositionChanged(x, y, deltaX, deltaY, GetCurrentChar(x, y));
        }

        /// <inheritdoc/>
        public override int FindReferences(Point position, IRangeList references, bool allDocuments = false)
        {
            // Appends to the caller's list and returns its total count, which includes any entries
            // that were already in it.
            var list = FindReferences(position, allDocuments);
            if (list is not null)
            {
                foreach (IRange range in list)
                {
                    references.Add(range);
                }
            }

            return references.Count;
        }

        /// <inheritdoc/>
        public override void CodeCompletion(string text, StringItemInfo[] textData, Point position, CodeCompletionArgs e)
        {
            // The completion kind is decided first. Quick info shows a tooltip for the declaration
            // behind the node; list members fills the list and, for complete-word, preselects the
            // entry that matches the word at the caret; parameter info looks for the enclosing
            // call and the active argument index.
            var completionType = GetCompletionType(e, textData, position);
            if (completionType == CodeCompletionType.None)
            {
                return;
            }

            var node = (ISyntaxNode)default;
            var repository = CompletionRepository as IPythonRepository;

            // When the request asks for a reparse, the node comes from ReparseBlock, which may
            // also adjust position; otherwise it is found in the existing tree.
            if (e.NeedReparse)
            {
                ReparseBlock(ref position, text, ref node, completionType);
            }
            else
            {
                node = GetNodeForCodeCompletion(ref position);
            }

            switch (completionType)
            {
                case CodeCompletionType.QuickInfo:
                    if (node is not null)
                    {
                        var symbol = repository.FindDeclaration(Model, node);
                        if (symbol is not null && !string.IsNullOrEmpty(symbol.Name))
                        {
                            var info = repository.GetQuickInfo(symbol);
                            if (info is not null)
                            {
                                e.ToolTip = true;
                                e.Provider = info;
                                e.NeedShow = true;
                            }
                        }
                    }

                    // The delay is set for quick info even when nothing is shown.
                    e.Interval = SyntaxConsts.DefaultCompletionDelay;
                    break;
                case CodeCompletionType.CompleteWord:
                case CodeCompletionType.ListMembers:
                    if (node is not null)
                    {
                        var members = repository.ListMembers(Model, node, position);
                        if (members is not null)
                        {
                            e.Provider = members;
                            e.ToolTip = false;
                            e.NeedShow = members.Count > 0;
                            // Start and end cover the letters and digits around the caret.
                            if (CalculateListMembersPosition(position, text, out Point start, out Point end, out string name))
                            {
                                e.StartPosition = start;
                                e.EndPosition = end;
                                // For complete-word, the index of the member whose name matches
                                // the word is preselected.
                                if (e.CompletionType == CodeCompletionType.CompleteWord && FindMember(name, members, out int index))
                                {
                                    e.SelIndex = index;
                                }
                            }
                        }
                    }
                    break;
                case CodeCompletionType.ParameterInfo:
                    if (node is not null)
                    {
                        // paramIndex counts the arguments that end before the caret, so in f(a, |)
                        // it is 1.
                        var location = GetInvocationNode(node, position, out int paramIndex, out int paramCount);
                        if (location is not null)
                        {
                            var parameters = repository.ParameterInfo(Model, location, paramIndex);
                            if (parameters is not null)
                            {
                                e.Provider = parameters;
                                e.ToolTip = true;
                                e.NeedShow = parameters.Count > 0;
                                // The parameter tooltip is anchored to the range of the invocation
                                // node.
                                e.StartPosition = location.Position;
                                e.EndPosition = location.Range.EndPoint;
                            }
                        }
                    }
                    break;
                default:
                    base.CodeCompletion(text, textData, position, e);
                    break;
            }
        }

        /// <inheritdoc/>
        public override ICodeCompletionRepository CreateRepository()
        {
            return InternalCreateRepository();
        }

        /// <inheritdoc/>
        public override SymbolLocation FindDeclaration(Point position, bool includeNonSource = false)
        {
            // A node at the position that is not a valid reference there yields no declaration;
            // otherwise the repository resolves the symbol through the model, and the symbol is
            // turned into a location.
            var node = GetNodeAt(position);
            if (node is not null && !node.IsValidReference(position))
            {
                return null;
            }

            var symbol = (CompletionRepository as IPythonRepository).FindDeclaration(Model, node);
            if (symbol is null)
            {
                return null;
            }

            return symbol.CreateSymbolLocation();
        }

        /// <summary>
        /// Returns all references to the specified symbol at the specified position.
        /// </summary>
        protected virtual IRangeList FindReferences(Point position, bool allDocuments = false)
        {
            // Collects ranges for every reference that the model knows for the symbol at position.
            var symbolLocation = FindDeclaration(position);
            var symbol = symbolLocation?.Symbol as IPythonSymbol;
            if (symbol == null)
            {
                return null;
            }

            var references = Model.GetReferences(symbol);
            var result = new RangeList();

            if (references == null)
            {
                references = new List<SymbolReference>();
            }

            // The declaration itself is added when it is in source and not already listed.
            if (symbolLocation.InSource)
            {
                var currentLocation = FindReference(references, symbolLocation);
                if (currentLocation is null)
                {
                    references.Add(new SymbolReference() { Location = symbolLocation });
                }
            }

            // The cache of line lists is keyed by lowercased path and seeded with this document's
            // own lines, so the open document is never loaded from disk.
            var hash = new Dictionary<string, IStringList>();
            hash.Add(FileName.ToLower(), Strings);

            foreach (var reference in references)
            {
                var path = reference.Location.FileName;
                if (!string.IsNullOrEmpty(path))
                {
                    // Unless allDocuments is set, only references whose path equals FileName,
                    // ignoring case, are kept.
                    if (allDocuments || string.Compare(FileName, path, true) == 0)
                    {
                        string name = reference.Location.FileName.ToLower();

                        // Other files are loaded once each through PythonModuleLoader and then
                        // reused.
                        if (!hash.TryGetValue(name, out IStringList handle))
                        {
                            handle = PythonModuleLoader.LoadFile(path);
                            hash.Add(name, handle);
                        }

                        var range = reference.GetNameSpan();
                        var loc = new FileRange(
                            range.StartPoint,
                            range.EndPoint,
                            reference.Location.FileName,
                            GetLineText(handle, range.StartPoint.Y));
                        result.Add(loc);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Linear search for the reference whose location EqualsTo symbolLocation; returns null
        /// when none matches.
        /// </summary>
        private SymbolReference FindReference(IList<SymbolReference> references, SymbolLocation symbolLocation)
        {
            foreach (var reference in references)
            {
                if (reference.Location.EqualsTo(symbolLocation))
                {
                    return reference;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true if the specified node is argument of method invocation node.
        /// </summary>
        protected bool IsValidArgument(ISyntaxNode node, Point position)
        {
            if (node.Position.Y < position.Y ||
                (node.Position.Y == position.Y && node.Position.X < position.X))
            {
                if (node.Range.EndPoint.Y <= position.Y)
                {
                    if (node.Range.EndPoint.Y == position.Y)
                    {
                        return node.Range.EndPoint.X >= position.X;
                    }

                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if the specified node is invocation node.
        /// </summary>
        protected bool IsInvocationNode(ISyntaxNode node)
        {
            if (node.NodeType == (int)PythonNodeType.InvocationExpression)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns invocation node with specified position. The function
        /// fills paramIndex variable with active parameter index in the
        /// parent method declaration.
        /// </summary>
        protected ISyntaxNode GetInvocationNode(ISyntaxNode node, Point position,
            out int paramIndex, out int paramCount)
        {
            // Walks from node up through its parents. The first InvocationExpression whose
            // argument list contains position is returned.
            paramIndex = -1;
            paramCount = 0;

            while (node is not null)
            {
                // For an ArgumentList that contains position, paramIndex becomes the number of
                // Argument children that end before position, and paramCount grows by the number
                // of Argument children.
                if (node.NodeType == (int)PythonNodeType.ArgumentList)
                {
                    if (IsValidArgument(node, position))
                    {
                        paramIndex = 0;
                        if (node.HasChildren)
                        {
                            foreach (ISyntaxNode child in node.ChildList)
                            {
                                if (child.NodeType == (int)PythonNodeType.Argument)
                                {
                                    var p = child.Range.EndPoint;

                                    if (p.Y < position.Y || (p.Y == position.Y &&
                                        p.X < position.X))
                                    {
                                        paramIndex++;
                                    }

                                    paramCount++;
                                }
                            }
                        }
                    }
                }

                // An invocation whose argument list does not contain position is passed over, and
                // the walk continues to the parent.
                if (IsInvocationNode(node))
                {
                    if (node.HasChildren)
                    {
                        foreach (ISyntaxNode child in node.ChildList)
                        {
                            if (child.NodeType == (int)PythonNodeType.ArgumentList)
                            {
                                if (!IsValidArgument(child, position))
                                {
                                    break;
                                }

                                return node;
                            }
                        }
                    }
                }

                node = node.Parent;
            }

            return null;
        }

        /// <summary>
        /// Creates the classifier implementation.
        /// </summary>
        protected virtual IPythonClassifier CreateClassifier()
        {
            // Factory called from the constructor; derived parsers override it to supply their own
            // classifier.
            return new PythonClassifier();
        }

        /// <summary>
        /// Creates the semantic model implementation.
        /// </summary>
        protected virtual IPythonSemanticModel CreateSemanticModel()
        {
            // Factory called from the constructor and from FinishParsing; derived parsers override
            // it to supply their own model.
            return new PythonSemanticModel();
        }

        /// <summary>
        /// Creates a new code completion repository.
        /// </summary>
        protected virtual ICodeCompletionRepository InternalCreateRepository()
        {
            // The repository receives this parser, its case sensitivity and the current syntax
            // tree.
            return new PythonRepository(
                this,
                CaseSensitive,
                SyntaxTree);
        }

        /// <summary>
        /// Returns character at specified position.
        /// </summary>
        private char GetCurrentChar(int x, int y)
        {
            // Checked against both the line list and the line itself; '\0' is returned outside the
            // text.
            if (Strings is not null && y >= 0 && y < Strings.Count)
            {
                var s = Strings[y];

                if (x >= 0 && x < s.Length)
                {
                    return s[x];
                }
            }

            return '\u0000';
        }

        /// <summary>
        /// Returns line text at specified index.
        /// </summary>
        private string GetLineText(IStringList strings, int index)
        {
            // Returns an empty string when the list is null or the index is out of range;
            // FindReferences uses it for the line text shown with each reference.
            if (strings is not null && index >= 0 && index < strings.Count)
            {
                return strings[index];
            }

            return string.Empty;
        }

        /// <summary>
        /// Calculates list members position menu at current position.
        /// </summary>
        private bool CalculateListMembersPosition(Point position, string text, out Point start, out Point end, out string name)
        {
            // Finds the word around the caret in text, the current line. Only letters and digits
            // count, so '_' ends a word. For "x = prin" with the caret at 8, start is 4, end is 8
            // and name is "prin". Returns false for empty text, or when either scan finds no
            // letter or digit.
            start = position;
            end = position;
            name = string.Empty;
            if (text.Length == 0)
            {
                return false;
            }

            var any = false;
            var index = MathUtilities.Clamp(position.X - 1, 0, text.Length - 1);
            for (; index >= 0; index--)
            {
                var ch = text[index];
                if (!char.IsLetterOrDigit(ch))
                {
                    break;
                }

                any = true;
            }

            if (!any)
            {
                return false;
            }

            start = new Point(index + 1, position.Y);

            // The right-hand scan starts from the same clamped character as the left one, the one
            // just before the caret.
            index = MathUtilities.Clamp(position.X - 1, 0, text.Length - 1);
            any = false;
            for (; index < text.Length; index++)
            {
                var ch = text[index];
                if (!char.IsLetterOrDigit(ch))
                {
                    break;
                }

                any = true;
            }

            if (!any)
            {
                return false;
            }

            // end is never left of the caret column, so the range always reaches at least the
            // caret.
            end = new Point(Math.Max(index, position.X), position.Y);
            name = text.Substring(start.X, end.X - start.X);
            return true;
        }
    }
}
