// Stand-in for the Veldevik.Syntax parser engine (Veldevik editor core): the base a language parser derives from.
// It runs the token loop over the text lines with the lexer procedures a parser registers per lexer state and
// first character, saves/restores the lexer state for look-ahead, and keeps the syntax tree being built.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Veldevik.Common;
using Veldevik.Syntax.CodeCompletion;
using Veldevik.Syntax.Lexer;

namespace Veldevik.Syntax
{
    [Flags]
    public enum SyntaxOptions
    {
        None = 0,
        AllowBlockRegions = 1,
        HTMLPreprocessor = 2,
        NoEventNotifications = 4,
        Default = AllowBlockRegions | HTMLPreprocessor,
    }

    public partial interface ISyntaxParser
    {
        ISyntaxTree SyntaxTree { get; }
        LexScheme Scheme { get; }
        ISyntaxNode GetNodeAt(Point position);
    }

    public class SyntaxParserEventArgs : EventArgs
    {
        public SyntaxParserEventArgs(bool reparsed, bool repaint, int firstLine, int lastLine)
        {
            Reparsed = reparsed;
            Repaint = repaint;
            FirstLine = firstLine;
            LastLine = lastLine;
        }

        public bool Reparsed { get; }
        public bool Repaint { get; }
        public int FirstLine { get; }
        public int LastLine { get; }
    }

    public class HighlightReferencesEventArgs : EventArgs
    {
        public HighlightReferencesEventArgs(IRangeList references, Point position)
        {
            References = references;
            Position = position;
        }

        public IRangeList References { get; }
        public Point Position { get; }
    }

    public abstract partial class SyntaxParser : ISyntaxParser, ILexer
    {
        private readonly Dictionary<int, Dictionary<char, LexerProc>> procs = new Dictionary<int, Dictionary<char, LexerProc>>();
        private readonly Dictionary<int, LexerProc> defaultProcs = new Dictionary<int, LexerProc>();
        private readonly Stack<object[]> states = new Stack<object[]>();
        private ICodeCompletionRepository repository;

        /// <summary>The line being lexed, the lexer position in it, the current token's start and the line's index.</summary>
        protected string source = string.Empty;
        protected int currentPos;
        protected int tokenPos;
        protected int lineIndex;

        protected SyntaxParser()
        {
            InitLexer();
            InitStyles();
            InitLanguage();
            ResetOptions();
            ResetCodeCompletionChars();
        }

        public event EventHandler Notification;

        public IStringList Strings { get; set; } = new StringList();
        public string FileName { get; set; } = string.Empty;
        public ISyntaxTree SyntaxTree { get; private set; } = new SyntaxTree();
        public LexScheme Scheme { get; } = new LexScheme();
        public SyntaxOptions Options { get; set; }
        public char[] CodeCompletionChars { get; set; }
        public ICodeCompletionRepository CompletionRepository => repository ?? (repository = CreateRepository());
        public abstract bool CaseSensitive { get; }

        protected int Token { get; private set; } = -1;
        protected string TokenString => source.Substring(tokenPos, Math.Max(0, Math.Min(currentPos, source.Length) - tokenPos));
        protected Point TokenPosition => new Point(tokenPos, lineIndex);
        protected Point CurrentPosition => new Point(currentPos, lineIndex);
        protected bool Eof { get; private set; }

        /// <summary>Lexer state (selects the lexer procedures; kept across lines).</summary>
        protected int State { get; set; }

        /// <summary>Saved lexer states (look-ahead depth).</summary>
        protected System.Collections.ICollection Stack => states;

        protected IComparer<ISyntaxNode> PointComparer { get; } = Comparer<ISyntaxNode>.Create((a, b) =>
            Contains(a.Range, b.Position) ? 0 : Compare(a.Range.StartPoint, b.Position));

        protected IComparer<ISyntaxNode> RangeComparer { get; } = Comparer<ISyntaxNode>.Create((a, b) => Compare(a.Position, b.Position));

        public virtual int NextToken()
        {
            while (currentPos >= source.Length)
            {
                if (lineIndex + 1 >= Strings.Count)
                {
                    tokenPos = currentPos;
                    Eof = true;
                    return Token = -1;
                }

                lineIndex++;
                source = Strings[lineIndex] ?? string.Empty;
                currentPos = 0;
            }

            tokenPos = currentPos;
            Token = FindProc(State, source[currentPos])();
            if (currentPos == tokenPos)
                currentPos++;
            return Token;
        }

        public void SaveState() => states.Push(new object[] { source, currentPos, tokenPos, lineIndex, Token, State, Eof });

        public virtual void RestoreState(bool restore)
        {
            var s = states.Pop();
            if (restore)
            {
                source = (string)s[0];
                currentPos = (int)s[1];
                tokenPos = (int)s[2];
                lineIndex = (int)s[3];
                Token = (int)s[4];
                State = (int)s[5];
                Eof = (bool)s[6];
            }
        }

        /// <summary>Starts a new syntax tree and puts the lexer before the first token.</summary>
        public virtual void Reset()
        {
            SyntaxTree = new SyntaxTree();
            states.Clear();
            lineIndex = currentPos = tokenPos = State = 0;
            source = Strings.Count > 0 ? Strings[0] ?? string.Empty : string.Empty;
            Token = -1;
            Eof = false;
        }

        public virtual void ReparseText()
        {
            // The text-style (highlighting) pass is the editor's; a parser overrides this to build its tree.
        }

        public abstract bool ReparseBlock(Point position);

        public virtual void PositionChanged(int x, int y, int deltaX, int deltaY)
        {
            // Text moved in the editor: the tree is rebuilt on the next reparse.
        }

        public virtual ISyntaxNode GetNodeAt(Point position)
        {
            ISyntaxNode result = null;
            for (var node = SyntaxTree.Root; node != null;)
            {
                result = node;
                node = node.HasChildren
                    ? node.ChildList.LastOrDefault(c => Contains(c.Range, position) || Contains(c.GetNameRange(), position))
                    : null;
            }

            return result;
        }

        public virtual CodeCompletionType GetCompletionType(char ch) => CodeCompletionType.None;

        public virtual void CodeCompletion(string text, StringItemInfo[] textData, Point position, CodeCompletionArgs e)
        {
            // A language parser lists members, parameters or quick info; the base has none.
        }

        public abstract ICodeCompletionRepository CreateRepository();
        public abstract object FindDeclaration(string text, Point position);
        public abstract SymbolLocation FindDeclaration(Point position, bool includeNonSource = false);
        public abstract void FindReferences(Point position);
        public abstract int FindReferences(Point position, IRangeList references, bool allDocuments = false);
        public abstract string GetSingleLineComment();
        public abstract void ResetOptions();
        public abstract void ResetCodeCompletionChars();
        public abstract bool ShouldSerializeOptions();
        public abstract bool ShouldSerializeCodeCompletionChars();

        protected abstract bool IsValidToken(int token);
        protected abstract int GetLexerStyle(int token);
        protected abstract void InitLanguage();

        protected virtual void InitLexer()
        {
            procs.Clear();
            defaultProcs.Clear();
        }

        protected virtual void InitStyles() => InitDefaultStyles();

        protected virtual void InitDefaultStyles()
        {
            AddStyle("identifiers", Color.Black);
            AddStyle("numbers", Color.Black);
            AddStyle(StringConsts.ReswordsInternalName, Color.Blue);
            AddStyle("comments", Color.Green);
            AddStyle("symbols", Color.Gray);
            AddStyle("whitespace", Color.Black);
            AddStyle("strings", Color.Maroon);
        }

        protected void AddStyle(string name, Color foreColor) => Scheme.Styles.Add(new LexStyle { Name = name, ForeColor = foreColor });

        /// <summary>Registers the lexer procedure used in <paramref name="state"/> for characters no other procedure is registered for.</summary>
        protected void RegisterLexerProc(int state, LexerProc proc) => defaultProcs[state] = proc;

        protected void RegisterLexerProc(int state, char ch, LexerProc proc) => RegisterLexerProc(state, ch, ch, proc);

        protected void RegisterLexerProc(int state, char first, char last, LexerProc proc)
        {
            for (char c = first; c <= last && c >= first; c++)
                Procs(state)[c] = proc;
        }

        protected void RegisterLexerProc(int state, char[] chars, LexerProc proc)
        {
            foreach (char c in chars)
                Procs(state)[c] = proc;
        }

        protected char CurChar() => currentPos < source.Length ? source[currentPos] : '\0';

        protected virtual bool IsIdentChar(char ch) => char.IsLetterOrDigit(ch) || ch == '_';

        protected void LexIdent()
        {
            while (currentPos < source.Length && IsIdentChar(source[currentPos]))
                currentPos++;
        }

        protected void LexSpace()
        {
            while (currentPos < source.Length && char.IsWhiteSpace(source[currentPos]))
                currentPos++;
        }

        protected virtual void LexNum()
        {
            while (currentPos < source.Length && char.IsDigit(source[currentPos]))
                currentPos++;
        }

        protected virtual void AssignParser(ISyntaxParser parser)
        {
            var p = (SyntaxParser)parser;
            p.Strings = Strings;
            p.FileName = FileName;
            p.Options = Options;
            p.CodeCompletionChars = CodeCompletionChars;
        }

        /// <summary>Takes over the tree that <paramref name="parser"/> built (in the background).</summary>
        protected virtual void FinishParsing(ISyntaxParser parser) => SyntaxTree = parser.SyntaxTree;

        protected void Notify(EventArgs e) => Notification?.Invoke(this, e);

        protected virtual CodeCompletionType GetCompletionType(CodeCompletionArgs e, StringItemInfo[] textData, Point position) => e.CompletionType;

        /// <summary>Reparses with <paramref name="text"/> as the line at <paramref name="position"/> and finds the node to complete there.</summary>
        protected virtual void ReparseBlock(ref Point position, string text, ref ISyntaxNode node, CodeCompletionType completionType)
        {
            if (text != null && position.Y >= 0 && position.Y < Strings.Count && Strings[position.Y] != text)
                Strings[position.Y] = text;
            ReparseBlock(position);
            node = GetNodeForCodeCompletion(ref position);
        }

        protected virtual ISyntaxNode GetNodeForCodeCompletion(ref Point position) => GetNodeAt(position);

        /// <summary>Finds the member named <paramref name="name"/>, or else the first one starting with it.</summary>
        protected bool FindMember(string name, IListMembers members, out int index)
        {
            var cmp = CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int pass = 0; pass < 2; pass++)
            {
                for (index = 0; index < members.Count; index++)
                {
                    string s = members[index].Name ?? string.Empty;
                    if (pass == 0 ? string.Equals(s, name, cmp) : s.StartsWith(name, cmp))
                        return true;
                }
            }

            index = -1;
            return false;
        }

        private static int Compare(Point a, Point b) => a.Y != b.Y ? a.Y.CompareTo(b.Y) : a.X.CompareTo(b.X);

        private static bool Contains(IRange range, Point p) => Compare(range.StartPoint, p) <= 0 && Compare(p, range.EndPoint) <= 0;

        private Dictionary<char, LexerProc> Procs(int state)
        {
            if (!procs.TryGetValue(state, out var table))
                procs[state] = table = new Dictionary<char, LexerProc>();
            return table;
        }

        private LexerProc FindProc(int state, char ch)
        {
            if (procs.TryGetValue(state, out var table) && table.TryGetValue(ch, out var proc))
                return proc;
            return defaultProcs.TryGetValue(state, out proc) || defaultProcs.TryGetValue(0, out proc) ? proc : () => -1;
        }
    }
}
