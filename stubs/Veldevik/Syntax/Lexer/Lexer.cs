// Stand-in for Veldevik.Syntax.Lexer (Veldevik editor core): lexer procedures, the lexer interface and a
// language's text styles.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Veldevik.Syntax.Lexer
{
    public delegate int LexerProc();

    public partial interface ILexer { }

    public class LexStyle
    {
        public string Name { get; set; }
        public Color ForeColor { get; set; }
    }

    public class LexStyles : List<LexStyle>
    {
        public LexStyle FindLexStyle(string name) => this.FirstOrDefault(s => s.Name == name);
    }

    /// <summary>A language's name and text styles.</summary>
    public class LexScheme
    {
        public string FileType { get; set; }
        public LexStyles Styles { get; } = new LexStyles();
    }
}
