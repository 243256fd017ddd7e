/*
 * Describes how one report column is displayed, and applies that in two ways: GetString turns a
 * value into text itself, while Set copies the same settings onto a TX Text Control MergeField.
 * The static As… factories build an instance for each column type. RunReport3.AddCol stores the
 * result in each column's ExtendedProperties, and RunReport3.Apply gathers those into a dictionary
 * per table.
 */
using Veldevik.Editor;
using TXTextControl.DocumentServer.Fields;
using System.Globalization;

namespace DALVEREX.DORROTRA.Report3
{
    using Veldevik.Syntax;
    using System;
    using System.Web;

    public class MergeFieldFormat
    {
        public string NumericFormat;
        public string DateTimeFormat;
        public bool Image;
        public bool QRCode;
        public bool BarCode;
        public bool showunit;
        public string Description = baa.bgt.E();
        /// <summary>
        /// Suffix text, used by GetString and Set only while showunit is true, placed after the
        /// separator from baa.bgt.ad().
        /// </summary>
        public string unit = baa.bgt.E();
        public TextFormatOptions TextFormat;
    
        public MergeFieldFormat(string desc = "")
        {
            Description = desc;
        }
    
        /// <summary>
        /// Picks a branch by the runtime type of val: doubles and ints need NumericFormat and
        /// DateTime/TimeSpan need DateTimeFormat, otherwise they fall through to val.ToString();
        /// strings follow TextFormat and images yield baa.bgt.E(). Any exception, such as a null
        /// val reaching val.ToString() or a format string the type rejects, is swallowed and
        /// baa.bgt.E() returned instead.
        /// </summary>
        public string GetString(object val)
        {
            try
            {
                if (val is double && NumericFormat != null)
                {
                    double d = (double)val;
                    string unitstr = baa.bgt.E();
                    if (showunit)
                        unitstr = baa.bgt.ad() + unit;
                    // Example: AsDouble(2, u, desc) gives NumericFormat baa.bgt.FR() + "2",
                    // because the int is appended as its digits; with showunit set, baa.bgt.ad()
                    // and u follow the number.
                    return d.ToString(NumericFormat) + unitstr;
                }
                if (val is DateTime && DateTimeFormat != null)
                    return ((DateTime)val).ToString(DateTimeFormat);
                if (val is TimeSpan && DateTimeFormat != null)
                    return ((TimeSpan)val).ToString(DateTimeFormat);
                if (val is int && NumericFormat != null)
                    return ((int)val).ToString(NumericFormat);
                if (val is string)
                {
                    string s = (string)val;
                    TextInfo Ti = CultureInfo.CurrentCulture.TextInfo;
                    switch (TextFormat)
                    {
                        case TextFormatOptions.None:
                            return s;
                        case TextFormatOptions.Uppercase:
                            return s.ToUpper();
                        case TextFormatOptions.Lowercase:
                            return s.ToLower();
                        case TextFormatOptions.FirstUpperAfterPeriod:
                            return FirstLetterOfSentenceUpper(s);
                        case TextFormatOptions.FirstUpperAfterWhitespace:
                            // ToTitleCase capitalises each word's first letter and lowercases the
                            // rest, but leaves words that are entirely uppercase as they are, so
                            // "ice CREAM cone" becomes "Ice CREAM Cone".
                            return Ti.ToTitleCase(s);
                        default:
                            return s.ToString();
                    }
                }
                if (val is System.Drawing.Image)
                    return baa.bgt.E();
                return val.ToString();
            }
            catch
            {
                return baa.bgt.E();
            }
        }
    
        /// <summary>
        /// Uppercases only the very first character of the whole string and lowercases every other
        /// one, so "hello. WORLD" becomes "Hello. world"; null or empty input is returned
        /// unchanged.
        /// </summary>
        private string FirstLetterOfSentenceUpper(string s)
        {
            if (String.IsNullOrEmpty(s))
                return s;
            char[] buffer = s.ToCharArray();
            buffer[0] = Char.ToUpper(buffer[0]);
            for (int i = 1; i < s.Length; i++)
                buffer[i] = Char.ToLower(buffer[i]);
            return new string(buffer);
        }
    
        /// <summary>
        /// Only one format property of f is set, in the priority NumericFormat, DateTimeFormat,
        /// TextFormat, and an image format sets none of them; QRCode and BarCode are not read here.
        /// </summary>
        public void Set(MergeField f)
        {
            if (NumericFormat != null)
                f.NumericFormat = NumericFormat;
            else if (DateTimeFormat != null)
                f.DateTimeFormat = DateTimeFormat;
            else if (!Image)
                f.TextFormat = TextFormat;
            // TextAfter is always written, so a suffix left on f by an earlier call is replaced
            // with baa.bgt.E() when no unit is shown.
            if (showunit && unit != baa.bgt.E())
                f.TextAfter = baa.bgt.ad() + unit;
            else f.TextAfter = baa.bgt.E();
        }
    
        public static MergeFieldFormat AsDouble(int dec, string unit, string desc)
        {
            return new MergeFieldFormat(desc) { NumericFormat = baa.bgt.FR() + dec, unit = unit };
        }
    
        /// <summary>
        /// Unlike AsDouble, no unit is set, and the format prefix comes from baa.bgt.Fr() rather
        /// than baa.bgt.FR().
        /// </summary>
        public static MergeFieldFormat AsCurrency(int dec, string desc = "")
        {
            return new MergeFieldFormat(desc) { NumericFormat = baa.bgt.Fr() + dec };
        }
    
        public static MergeFieldFormat AsDate(string desc = "")
        {
            return new MergeFieldFormat(desc) { DateTimeFormat = baa.bgt.FS() };
        }
    
        public static MergeFieldFormat AsTime(string desc = "")
        {
            return new MergeFieldFormat(desc) { DateTimeFormat = baa.bgt.E() };
        }
    
        public static MergeFieldFormat AsInt(string desc = "")
        {
            return new MergeFieldFormat(desc) { NumericFormat = baa.bgt.Fs() };
        }
    
        public static MergeFieldFormat AsString(string desc = "")
        {
            return new MergeFieldFormat(desc);
        }
    
        public static MergeFieldFormat AsImage(string desc = "")
        {
            return new MergeFieldFormat(desc) { Image = true };
        }
    
        public static MergeFieldFormat AsQRCode(string desc = "")
        {
            return new MergeFieldFormat(desc) { QRCode = true };
        }
        public static MergeFieldFormat AsBarCode(string desc = "")
        {
            return new MergeFieldFormat(desc) { BarCode = true };
        }
        /// <summary>
        /// Carries no settings, like AsString; GetString then renders bools through val.ToString().
        /// </summary>
        public static MergeFieldFormat AsBool(string desc = "")
        {
            return new MergeFieldFormat(desc);
        }
        /// <summary>
        /// Chosen from the runtime type of val; a null val or an unlisted type gets a plain string
        /// format, and doubles get AsDouble with dec 3 and unit baa.bgt.E().
        /// </summary>
        public static MergeFieldFormat AsAuto(object val, string desc = "")
        {
            if (val is double)
                return AsDouble(3, baa.bgt.E(), desc);
            if (val is int)
                return AsInt(desc);
            if (val is DateTime)
                return AsDate(desc);
            if (val is TimeSpan)
                return AsTime(desc);
            if (val is string)
                return AsString(desc);
            if (val is System.Drawing.Image)
                return AsImage(desc);
            if (val is bool)
                return AsBool(desc);
            return AsString(desc);
        }
        /// <summary>
        /// Same mapping as AsAuto(object) but from a column type, so no sample value is needed; the
        /// description is always baa.bgt.E().
        /// </summary>
        public static MergeFieldFormat AsAuto(Type t)
        {
            var desc = baa.bgt.E();
            if (t == typeof(double))
                return AsDouble(3, baa.bgt.E(), desc);
            if (t == typeof(int))
                return AsInt(desc);
            if (t == typeof(DateTime))
                return AsDate(desc);
            if (t == typeof(TimeSpan))
                return AsTime(desc);
            if (t == typeof(string))
                return AsString(desc);
            if (t == typeof(System.Drawing.Image))
                return AsImage(desc);
            if (t == typeof(bool))
                return AsBool(desc);
            return AsString(desc);
        }
    }
}
