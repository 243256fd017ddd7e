using System;
using System.Collections.Generic;
using static System.Math;
using Veldevik.Common;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Colors Python identifiers from fixed keyword and builtin tables, user-supplied names, and
    /// per-position tokens that Build records from the semantic model. PositionChanged keeps those
    /// tokens in step with edits.
    /// </summary>
    public class PythonClassifier : IPythonClassifier
    {
        /// <summary>
        /// Line token.
        /// </summary>
        public class LineToken
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="LineToken"/> class.
            /// </summary>
            /// <param name="line">A line.</param>
            /// <param name="start">The start position on a line.</param>
            /// <param name="len">The length.</param>
            /// <param name="style">The style.</param>
            public LineToken(int line, int start, int len, int style)
            {
                this.Line = line;
                this.Start = start;
                this.Length = len;
                this.Style = style;
            }

            /// <summary>
            /// Gets or sets the line.
            /// </summary>
            /// <value>The start of the line.</value>
            public int Line { get; set; }

            /// <summary>
            /// Gets or sets the start of the line.
            /// </summary>
            /// <value>The start of the line.</value>
            public int Start { get; set; }

            /// <summary>
            /// Gets or sets the style.
            /// </summary>
            /// <value>The style.</value>
            public int Style { get; set; }

            /// <summary>
            /// Gets or sets the length.
            /// </summary>
            /// <value>The length.</value>
            public int Length { get; set; }

            /// <summary>
            /// Creates a copy of the current <see cref="LineToken"/> instance.
            /// </summary>
            public LineToken Clone()
            {
                // A separate instance, so the two halves of a split line can change their tokens
                // independently.
                return new LineToken(this.Line, this.Start,
                    this.Length, this.Style);
            }
        }

        /// <summary>
        /// TokenList.
        /// </summary>
        /// <remarks>
        /// TokenList is organized as a list of tokens for each line.
        /// </remarks>
        public class TokenList : List<IList<LineToken>>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="TokenList"/> class
            /// with the specified initial capacity.
            /// </summary>
            /// <param name="capacity">Items count.</param>
            public TokenList(int capacity)
            {
                // Only reserves capacity; the list starts with no lines. The index is the line
                // number, and an entry may be null for a line with no tokens.
                Capacity = capacity;
            }

            /// <summary>
            /// Position changed Y.
            /// </summary>
            /// <param name="x">X position.</param>
            /// <param name="y">Y position.</param>
            /// <param name="deltaY">Y position changes.</param>
            public void PositionChangedY(int x, int y, int deltaY)
            {
                // Lines were inserted (deltaY > 0) or removed (deltaY < 0) at line y, split or
                // joined at column x. A y outside the list is ignored.
                if (deltaY == 0 || y < 0 || y >= Count)
                {
                    return;
                }

                if (deltaY > 0)
                {
                    for (var i = 0; i < deltaY; i++)
                    {
                        Add(null);
                    }

                    // Shifts lines from y onward down by deltaY, starting at the end so no entry
                    // is overwritten before it is moved. Example: with Count 5, y 2 and deltaY 1,
                    // one null is added (Count 6), then 4 moves to 5, 3 to 4 and 2 to 3.
                    for (var i = Count - 1; i >= y + deltaY; i--)
                    {
                        this[i] = this[i - deltaY];
                    }

                    // Lines strictly between y and y + deltaY are new and hold no tokens.
                    for (var i = y + 1; i < y + deltaY; i++)
                    {
                        this[i] = null;
                    }

                    // The original list now lives only at y + deltaY. Line y gets clones of the
                    // tokens starting at or before x, so later changes to one line don't touch the
                    // other.
                    this[y] = CopyNextTokens(y, x);
                }
                else
                {
                    // Joining: line y takes clones of the tokens from line y - deltaY that start
                    // at x or later, and the lines below move up by -deltaY.
                    for (var i = y; i < Count + deltaY; i++)
                    {
                        if (i == y)
                        {
                            this[i] = CopyPrevTokens(this[i], i - deltaY, x);
                        }
                        else
                        {
                            this[i] = this[i - deltaY];
                        }
                    }

                    // The last -deltaY entries are now copies of lines already moved up, so they
                    // are dropped.
                    for (var i = 0; i < -deltaY; i++)
                    {
                        if (Count == 0)
                        {
                            break;
                        }

                        RemoveAt(Count - 1);
                    }
                }
            }

            /// <summary>
            /// Position changed X.
            /// </summary>
            /// <param name="x">X position.</param>
            /// <param name="y">Y position.</param>
            /// <param name="deltaX">X position changes.</param>
            /// <param name="ch">Changed char.</param>
            public void PositionChangedX(int x, int y, int deltaX, char ch)
            {
                if (deltaX == 0 || y < 0 || y >= Count)
                {
                    return;
                }

                var tokens = this[y];
                if (tokens == null)
                {
                    return;
                }

                // Tokens starting at or after x move by deltaX, clamped at column 0.
                foreach (var token in tokens)
                {
                    if (token.Start >= x)
                    {
                        token.Start += deltaX;
                        token.Start = Max(token.Start, 0);
                    }
                    else
                    {
                        // Deleting, and the token starts inside the removed span [x + deltaX, x):
                        // it loses |deltaX| characters, never going below zero.
                        if ((deltaX < 0) && token.Start >= x + deltaX)
                        {
                            token.Length += deltaX;
                            token.Length = Max(token.Length, 0);
                        }
                        else
                        {
                            // The token covers x. When inserting, a token ending exactly at x
                            // counts, so typing at its end extends it; when deleting, the token
                            // must extend past x.
                            if (((token.Start + token.Length >= x) && (deltaX > 0)) ||
                                ((token.Start + token.Length > x) && (deltaX < 0)))
                            {
                                // Typing punctuation or a separator right at a token's end leaves
                                // the token as is. Example: for a token with Start 2 and Length 3,
                                // typing "a" at x 5 gives Length 4, while typing "(" keeps Length
                                // 3.
                                if (token.Start + token.Length == x && deltaX > 0 &&
                                    IsStopChar(ch))
                                {
                                    // token is completed to be increased
                                }
                                else
                                {
                                    // A length of int.MaxValue is left unchanged.
                                    token.Length += (token.Length == int.MaxValue) ?
                                        0 : deltaX;
                                    token.Length = Max(token.Length, 0);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Position changed.
            /// </summary>
            /// <param name="x">X position.</param>
            /// <param name="y">Y position.</param>
            /// <param name="deltaX">X position changes.</param>
            /// <param name="deltaY">Y position changes.</param>
            /// <param name="ch">Changed char.</param>
            public void PositionChanged(int x, int y, int deltaX, int deltaY,
                char ch)
            {
                // Negative coordinates are ignored.
                if (y < 0 || x < 0)
                {
                    return;
                }

                // Order matters. On insert the lines are split first, then the moved tail at y +
                // deltaY is shifted. On delete the line being joined is shifted first, with x 0 so
                // every token on it moves. Its tokens are then already in the joined line's
                // columns when PositionChangedY copies those at or after x.
                if (deltaY > 0)
                {
                    PositionChangedY(x, y, deltaY);
                    PositionChangedX(x, y + deltaY, deltaX, ch);
                }
                else
                if (deltaY < 0)
                {
                    PositionChangedX(0, y - deltaY, deltaX, ch);
                    PositionChangedY(x, y, deltaY);
                }
                else
                {
                    PositionChangedX(x, y, deltaX, ch);
                }
            }

            /// <summary>
            /// Gets tokens.
            /// </summary>
            /// <param name="index">Index.</param>
            /// <param name="add">Should be added.</param>
            public IList<LineToken> GetTokens(int index, bool add)
            {
                if (index < 0)
                {
                    return null;
                }

                // Pads with null lines up to index even when add is false, so a lookup past the
                // end grows the list.
                while (index >= Count)
                {
                    Add(null);
                }

                var res = this[index];
                if (res == null && add)
                {
                    res = new List<LineToken>();
                    this[index] = res;
                }

                return res;
            }

            /// <summary>
            /// Adds the token.
            /// </summary>
            /// <param name="x">X position.</param>
            /// <param name="y">Y position.</param>
            /// <param name="length">The Length.</param>
            /// <param name="style">The style.</param>
            public void AddToken(int x, int y, int length, int style)
            {
                GetTokens(y, true).Add(new LineToken(y, x, length, style));
            }

            /// <summary>
            /// Gets the token.
            /// </summary>
            /// <param name="x">X position.</param>
            /// <param name="y">Y position.</param>
            /// <param name="style">The style.</param>
            public bool GetToken(int x, int y, out int style)
            {
                var tokens = GetTokens(y, false);
                if (tokens != null)
                {
                    foreach (var token in tokens)
                    {
                        // Uses the half-open range [Start, Start + Length); the first matching
                        // token in the line wins.
                        if (x >= token.Start && x < token.Start + token.Length)
                        {
                            style = token.Style;
                            return true;
                        }
                    }
                }

                // -1 means no token at this position.
                style = -1;
                return false;
            }

            private IList<LineToken> CopyNextTokens(int index, int start)
            {
                if (this[index] == null)
                {
                    return null;
                }

                IList<LineToken> res = new List<LineToken>();
                foreach (var token in this[index])
                {
                    // Inclusive, so a token starting exactly at x is kept on line index. The list
                    // it came from still holds it as well.
                    if (token.Start <= start)
                    {
                        res.Add(token.Clone());
                    }
                }

                return res;
            }

            private IList<LineToken> CopyPrevTokens(
                IList<LineToken> tokens, int index, int start)
            {
                // Appends to tokens in place when it is non-null. Returns null only when both
                // lines have no token list.
                IList<LineToken> res = tokens ?? (this[index] != null ?
                            new List<LineToken>() : null);

                if (res is not null && this[index] != null)
                {
                    foreach (var token in this[index])
                    {
                        if (token.Start >= start)
                        {
                            res.Add(token.Clone());
                        }
                    }
                }

                return res;
            }

            private bool IsStopChar(char ch)
            {
                // '\0' is never a stop char, so a change reported without a character always
                // extends a token at its end.
                return ch > '\0' && (char.IsPunctuation(ch) ||
                    char.IsSeparator(ch));
            }
        }

        /// <summary>
        /// PythonTokenizer.
        /// </summary>
        public class PythonTokenizer
        {
            /// <summary>
            /// Clears this instance.
            /// </summary>
            public void Clear()
            {
                tokens.Clear();
            }

            /// <summary>
            /// Position changed.
            /// </summary>
            /// <param name="x">X position.</param>
            /// <param name="y">Y position.</param>
            /// <param name="deltaX">X position changes.</param>
            /// <param name="deltaY">Y position changes.</param>
            /// <param name="ch">Changed char.</param>
            public virtual void PositionChanged(int x, int y, int deltaX,
                int deltaY, char ch)
            {
                tokens.PositionChanged(x, y, deltaX, deltaY, ch);
            }

            /// <summary>
            /// Adds the token.
            /// </summary>
            /// <param name="x">X position.</param>
            /// <param name="y">Y position.</param>
            /// <param name="length">The length.</param>
            /// <param name="style">The style.</param>
            public virtual void AddToken(int x, int y, int length, int style)
            {
                tokens.AddToken(x, y, length, style);
            }

            /// <summary>
            /// Gets the token.
            /// </summary>
            /// <param name="x">X position.</param>
            /// <param name="y">Y position.</param>
            /// <param name="style">The style.</param>
            public bool GetToken(int x, int y, out int style)
            {
                return tokens.GetToken(x, y, out style);
            }

            /// <summary>
            /// Starts empty; lines are added on demand by GetTokens.
            /// </summary>
            private TokenList tokens = new TokenList(0);
        }

        /// <summary>
        /// Gets the custom identifiers.
        /// </summary>
        /// <value>The custom identifiers.</value>
        public HashSet<string> CustomIdentifiers
        {
            get;
        } = new HashSet<string>();

        /// <summary>
        /// Static, so every classifier shares one table of each, built on first use.
        /// </summary>
        private static IDictionary<string, int>? knownFunctions;
        private static IDictionary<string, int>? reswords;
        private PythonTokenizer tokenizer = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="PythonClassifier"/>
        /// class.
        /// </summary>
        public PythonClassifier()
        {
            // Runs only while the shared table is still unset. Once any instance has filled it,
            // later instances reuse it as is.
            if (reswords is null)
            {
                InitReswords();
            }
        }

        /// <summary>
        /// Gets the known functions.
        /// </summary>
        /// <value>The known functions.</value>
        public static IDictionary<string, int> KnownFunctions
        {
            get
            {
                if (knownFunctions is null)
                {
                    InitKnownFunctions();
                }

                return knownFunctions!;
            }
        }

        /// <summary>
        /// Gets the reswords.
        /// </summary>
        /// <value>The reswords.</value>
        public IDictionary<string, int> Reswords
        {
            get
            {
                if (reswords is null)
                {
                    InitReswords();
                }

                return reswords!;
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public virtual void Clear()
        {
            tokenizer.Clear();
        }

        /// <summary>
        /// Adds the symbol.
        /// </summary>
        /// <param name="x">X position.</param>
        /// <param name="y">Y position.</param>
        /// <param name="length">The length.</param>
        /// <param name="symbol">The symbol.</param>
        public void AddSymbol(int x, int y, int length, IPythonSymbol symbol)
        {
            // Method symbols are tested first, so a symbol that is both gets 101. Only methods and
            // types produce a token.
            if (symbol is IPythonMethodSymbol)
            {
                tokenizer.AddToken(x, y, length, 101);
            }
            else
            if (symbol is IPythonTypeSymbol)
            {
                tokenizer.AddToken(x, y, length, 102);
            }
        }

        /// <summary>
        /// Builds semantic tokens.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="model">The model.</param>
        public void Build(ISyntaxNode root, IPythonSemanticModel model)
        {
            // Clears first so tokens from an earlier build don't survive.
            Clear();
            AddNode(root, model);
        }

        /// <summary>
        /// Positions the changed.
        /// </summary>
        /// <param name="x">X position.</param>
        /// <param name="y">Y position.</param>
        /// <param name="deltaX">X position changes.</param>
        /// <param name="deltaY">Y position changes.</param>
        /// <param name="ch">Changed char.</param>
        public virtual void PositionChanged(int x, int y, int deltaX, int deltaY,
            char ch)
        {
            tokenizer.PositionChanged(x, y, deltaX, deltaY, ch);
        }

        /// <summary>
        /// Classifies the identifier.
        /// </summary>
        /// <param name="x">X position.</param>
        /// <param name="y">Y position.</param>
        /// <param name="identifier">The identifier.</param>
        public virtual int ClassifyIdentifier(int x, int y, string identifier)
        {
            int token;

            // Precedence is keywords, then known builtins (101), then CustomIdentifiers (105),
            // then tokens from the last Build, and 100 when nothing matches. A name found in an
            // earlier table never reaches the position-based lookup.
            if (Reswords.TryGetValue(identifier, out token))
            {
                return token;
            }

            if (IsKnownFunction(identifier))
            {
                return 101;
            }

            if (CustomIdentifiers.Contains(identifier))
            {
                return 105;
            }

            if (tokenizer.GetToken(x, y, out token))
            {
                return token;
            }

            return 100;
        }

        /// <summary>
        /// Determines whether is reserved token.
        /// </summary>
        /// <param name="token">The token.</param>
        public virtual bool IsReswordToken(int token)
        {
            // Must match the 0 to 35 range assigned in InitReswords. A keyword value outside it is
            // not treated as reserved.
            return token >= 0 && token <= 35;
        }

        /// <summary>
        /// Initializes the reswords.
        /// </summary>
        protected virtual void InitReswords()
        {
            reswords = new Dictionary<string, int>();
            reswords.Add("and", 0);
            reswords.Add("as", 1);
            reswords.Add("assert", 2);
            reswords.Add("async", 3);
            reswords.Add("await", 4);
            reswords.Add("break", 5);
            reswords.Add("class", 6);
            reswords.Add("continue", 7);
            reswords.Add("def", 8);
            reswords.Add("del", 9);
            reswords.Add("elif", 10);
            reswords.Add("else", 11);
            reswords.Add("except", 12);
            reswords.Add("exec", 13);
            reswords.Add("False", 14);
            reswords.Add("finally", 15);
            reswords.Add("for", 16);
            reswords.Add("from", 17);
            reswords.Add("global", 18);
            reswords.Add("if", 19);
            reswords.Add("import", 20);
            reswords.Add("in", 21);
            reswords.Add("is", 22);
            reswords.Add("lambda", 23);
            reswords.Add("None", 24);
            reswords.Add("nonlocal", 25);
            reswords.Add("not", 26);
            reswords.Add("or", 27);
            reswords.Add("pass", 28);
            reswords.Add("raise", 29);
            reswords.Add("return", 30);
            reswords.Add("True", 31);
            reswords.Add("try", 32);
            reswords.Add("while", 33);
            reswords.Add("with", 34);
            reswords.Add("yield", 35);
        }

        /// <summary>
        /// Determines whether the specified node is valid reference.
        /// </summary>
        /// <param name="node">The node.</param>
        protected virtual bool IsValidReference(ISyntaxNode node)
        {
            // Accepts only nodes flagged IsReference, excluding ThisReference and SuperReference
            // nodes.
            if ((node.Options & SyntaxNodeOptions.IsReference) == 0)
            {
                return false;
            }

            var nodeType = (PythonNodeType)node.NodeType;
            if ((nodeType == PythonNodeType.ThisReference) ||
                (nodeType == PythonNodeType.SuperReference))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="model">The model.</param>
        protected virtual void AddNode(ISyntaxNode node,
            IPythonSemanticModel model)
        {
            // Visits every node of the tree depth-first; children are visited whether or not the
            // node itself produced a token.
            if (IsValidReference(node))
            {
                var symbol = model.GetSymbol(node);
                if (symbol != null)
                {
                    AddSymbol(node, symbol);
                }
            }

            if (node.HasChildren)
            {
                foreach (var attr in node.ChildList!)
                {
                    AddNode(attr, model);
                }
            }
        }

        /// <summary>
        /// Adds the symbol.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="symbol">The symbol.</param>
        protected virtual void AddSymbol(ISyntaxNode node,
            IPythonSymbol symbol)
        {
            if ((symbol is IPythonMethodSymbol) ||
                (symbol is IPythonTypeSymbol))
            {
                var range = node.GetNameRange();
                // Names spanning several lines are skipped, since a token lives on one line.
                // Example: start X 4 and end X 9 give length 5.
                if (range.StartPoint.Y == range.EndPoint.Y)
                {
                    AddSymbol(range.StartPoint.X, range.StartPoint.Y,
                        range.EndPoint.X - range.StartPoint.X, symbol);
                }
            }
        }

        /// <summary>
        /// We check here only a small list of common functions rather than
        /// large list of function names, because we don't know if the name
        /// of the function match the name of other variables
        /// (it cannot be keyword or other names).
        /// </summary>
        /// <param name="name">The function name.</param>
        protected virtual bool IsKnownFunction(string name)
        {
            return KnownFunctions.ContainsKey(name);
        }

        private static void InitKnownFunctions()
        {
            // Same value as the method style used by AddSymbol, so builtins are colored like
            // methods. IsKnownFunction only checks the key, and ClassifyIdentifier returns 101
            // itself.
            int func = 101;

            knownFunctions = new Dictionary<string, int>();
            knownFunctions.Add("abs", func);
            knownFunctions.Add("all", func);
            knownFunctions.Add("any", func);
            knownFunctions.Add("ascii", func);
            knownFunctions.Add("bin", func);
            knownFunctions.Add("bytearray", func);
            knownFunctions.Add("bytes", func);
            knownFunctions.Add("callable", func);
            knownFunctions.Add("chr", func);
            knownFunctions.Add("compile", func);
            knownFunctions.Add("complex", func);
            knownFunctions.Add("delattr", func);
            knownFunctions.Add("dict", func);
            knownFunctions.Add("dir", func);
            knownFunctions.Add("divmod", func);
            knownFunctions.Add("enumerate", func);
            knownFunctions.Add("eval", func);
            knownFunctions.Add("filter", func);
            knownFunctions.Add("format", func);
            knownFunctions.Add("frozenset", func);
            knownFunctions.Add("getattr", func);
            knownFunctions.Add("globals", func);
            knownFunctions.Add("hasattr", func);
            knownFunctions.Add("hex", func);
            knownFunctions.Add("id", func);
            knownFunctions.Add("input", func);
            knownFunctions.Add("issubclass", func);
            knownFunctions.Add("iter", func);
            knownFunctions.Add("locals", func);
            knownFunctions.Add("map", func);
            knownFunctions.Add("max", func);
            knownFunctions.Add("memoryview", func);
            knownFunctions.Add("min", func);
            knownFunctions.Add("next", func);
            knownFunctions.Add("object", func);
            knownFunctions.Add("oct", func);
            knownFunctions.Add("ord", func);
            knownFunctions.Add("pow", func);
            knownFunctions.Add("property", func);
            knownFunctions.Add("repr", func);
            knownFunctions.Add("reversed", func);
            knownFunctions.Add("round", func);
            knownFunctions.Add("set", func);
            knownFunctions.Add("setattr", func);
            knownFunctions.Add("slice", func);
            knownFunctions.Add("sorted", func);
            knownFunctions.Add("sum", func);
            knownFunctions.Add("super", func);
            knownFunctions.Add("vars", func);
            knownFunctions.Add("zip", func);
            knownFunctions.Add("int", func);
            knownFunctions.Add("float", func);
            knownFunctions.Add("str", func);
            knownFunctions.Add("bool", func);
            knownFunctions.Add("type", func);
            knownFunctions.Add("isinstance", func);
            knownFunctions.Add("print", func);
            knownFunctions.Add("len", func);
            knownFunctions.Add("list", func);
            knownFunctions.Add("tuple", func);
            knownFunctions.Add("open", func);
            knownFunctions.Add("range", func);
        }
    }
}
