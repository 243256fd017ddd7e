// Stand-in for the Veldevik script editor control (Veldevik.Editor.Common) and its text source
// (Veldevik.Editor.TextSource): a custom-painted code editor with a gutter (line numbers, style markers, clicks), line
// styles that move with the text, selection, clipboard, a context menu, and code completion from its parser (member
// lists, parameter info, quick info on hover).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Veldevik.Common;
using Veldevik.Editor.CodeCompletion;
using Veldevik.Syntax;
using Veldevik.Syntax.CodeCompletion;
using Veldevik.Syntax.Lexer;
using EditText = Veldevik.Editor.TextSource.TextSource;

namespace Veldevik.Editor.TextSource
{
    /// <summary>A line style (index into the editor's styles) put on a line, or on a range of it.</summary>
    public class LineStyle
    {
        public int Line { get; internal set; }
        public int Index { get; internal set; }

        /// <summary>The part of the line styled; null for the whole line.</summary>
        public IRange Range { get; internal set; }
    }

    public class LineStyles : IEnumerable<LineStyle>
    {
        private readonly List<LineStyle> items = new List<LineStyle>();
        private readonly Action changed;

        internal LineStyles(Action changed) => this.changed = changed;

        /// <summary>Puts style <paramref name="styleIndex"/> (or, if none, <paramref name="lineStyle"/>) on the line.</summary>
        public void SetLineStyle(int line, int lineStyle = -1, int styleIndex = -1) => Set(line, null, styleIndex >= 0 ? styleIndex : lineStyle);

        public void SetLineStyle(IRange range, int lineStyle = -1, int styleIndex = -1) =>
            Set(range.StartPoint.Y, range, styleIndex >= 0 ? styleIndex : lineStyle);

        public void RemoveLineStyle(int line, int styleIndex)
        {
            if (items.RemoveAll(s => s.Line == line && s.Index == styleIndex) > 0)
                changed();
        }

        public LineStyle GetLineStyle(int line, int styleIndex) => items.FirstOrDefault(s => s.Line == line && s.Index == styleIndex);

        public IEnumerator<LineStyle> GetEnumerator() => items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Lines were inserted (<paramref name="deltaY"/> &gt; 0) or removed after (x, y).</summary>
        internal void Shift(int x, int y, int deltaY)
        {
            foreach (var s in items.Where(s => s.Line > y || (deltaY > 0 && s.Line == y && x == 0)))
            {
                s.Line += deltaY;
                if (s.Range != null)
                    s.Range = new Veldevik.Common.Range(s.Range.StartPoint.X, s.Line, s.Range.EndPoint.X, s.Line + s.Range.EndPoint.Y - s.Range.StartPoint.Y);
            }
        }

        internal void RemoveLines(int first, int count) => items.RemoveAll(s => s.Line >= first && s.Line < first + count);

        private void Set(int line, IRange range, int index)
        {
            items.RemoveAll(s => s.Line == line && s.Index == index);
            items.Add(new LineStyle { Line = line, Index = index, Range = range });
            changed();
        }
    }

    /// <summary>The editor's text as lines, its file name and its line styles.</summary>
    public class TextSource
    {
        public TextSource(Action changed) => LineStyles = new LineStyles(changed);

        public StringList Lines { get; } = new StringList { string.Empty };
        public string FileName { get; set; }
        public LineStyles LineStyles { get; }

        public string Text
        {
            get => string.Join(Environment.NewLine, Lines);
            set
            {
                Lines.Clear();
                Lines.AddRange((value ?? string.Empty).Replace("\r\n", "\n").Replace("\t", "    ").Split('\n'));
            }
        }
    }
}

namespace Veldevik.Editor.Common
{
    [Flags]
    public enum GutterOptions
    {
        None = 0,
        ShowLineNumbers = 1,
        ShowBookmarkPanel = 2,
    }

    public enum UpdateReason
    {
        Insert,
        Delete,
    }

    public enum ScrollBarAnnotationHorizontalAlignment
    {
        Near,
        Center,
        Far,
    }

    public enum ScrollBarAnnotationVerticalAlignment
    {
        Top,
        Center,
        Bottom,
    }

    /// <summary>How lines with a style are marked beside the vertical scroll bar.</summary>
    public class ScrollBarAnnotationTypeAppearance
    {
        public ScrollBarAnnotationTypeAppearance(ScrollBarAnnotationHorizontalAlignment horizontalAlignment,
            ScrollBarAnnotationVerticalAlignment verticalAlignment, Color color)
        {
            HorizontalAlignment = horizontalAlignment;
            VerticalAlignment = verticalAlignment;
            Color = color;
        }

        public ScrollBarAnnotationHorizontalAlignment HorizontalAlignment { get; }
        public ScrollBarAnnotationVerticalAlignment VerticalAlignment { get; }
        public Color Color { get; }
    }

    public class ScrollBarAnnotations
    {
        internal readonly Dictionary<int, ScrollBarAnnotationTypeAppearance> Appearances = new Dictionary<int, ScrollBarAnnotationTypeAppearance>();

        public void SetLineStyleAnnotationAppearance(int lineStyle, ScrollBarAnnotationTypeAppearance appearance) => Appearances[lineStyle] = appearance;
    }

    public class Scrolling
    {
        public ScrollBarAnnotations Annotations { get; } = new ScrollBarAnnotations();
    }

    public class Gutter
    {
        private readonly Action changed;
        private GutterOptions options = GutterOptions.ShowLineNumbers | GutterOptions.ShowBookmarkPanel;

        internal Gutter(Action changed) => this.changed = changed;

        /// <summary>Raised for a click in the gutter, after the editor's position moved to the clicked line.</summary>
        public event EventHandler Click;

        public GutterOptions Options
        {
            get => options;
            set
            {
                options = value;
                changed();
            }
        }

        internal void OnClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A style for marked lines: the line is filled with <see cref="ForeColor"/>, its text drawn in
    /// <see cref="BackColor"/>, framed with <see cref="PenColor"/> if set; the gutter shows a mark of <see cref="ForeColor"/>.</summary>
    public class EditLineStyle
    {
        public EditLineStyle(ScriptCodeEdit edit) => Edit = edit;

        public ScriptCodeEdit Edit { get; }
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color PenColor { get; set; }
        public int ImageIndex { get; set; } = -1;
    }

    public class EditLineStyles : List<EditLineStyle> { }

    public class EditPainter
    {
        private readonly ScriptCodeEdit edit;

        internal EditPainter(ScriptCodeEdit edit) => this.edit = edit;

        public int FontWidth => (int)Math.Round(edit.CharWidth);
        public int FontHeight => edit.Font.Height;
    }

    public class Selection
    {
        private readonly ScriptCodeEdit edit;

        internal Selection(ScriptCodeEdit edit) => this.edit = edit;

        public int SelectionLength => edit.GetText(edit.SelectionStart, edit.SelectionEnd).Length;

        public void SelectLine() => edit.Select(new Point(0, edit.Position.Y), new Point(edit.Lines[edit.Position.Y].Length, edit.Position.Y));

        public void Clear() => edit.Select(edit.Position, edit.Position);
    }

    /// <summary>Where a declaration is; line and column count from 0.</summary>
    public class DeclarationLocation
    {
        public string FileName { get; set; }
        public int Line { get; set; }
        public int Column { get; set; }
    }

    public partial interface IScriptEdit
    {
        Point Position { get; set; }
        bool ReadOnly { get; set; }
        void MakeVisible(Point position, bool centerLine);
        void SelectWord();
        Task<DeclarationLocation> FindDeclarationAsync();
        Task<int> FindReferencesAsync(Point position, IRangeList references);
        Task<int> FindImplementationsAsync(Point position, IRangeList references);
    }

    public interface IControl
    {
        bool Focus();
    }

    public partial class ScriptCodeEdit : IScriptEdit, IControl
    {
        private readonly VScrollBar vScroll = new VScrollBar { Dock = DockStyle.Right, TabStop = false };
        private readonly Timer hoverTimer = new Timer { Interval = SyntaxConsts.DefaultCompletionDelay };
        private readonly CodeCompletionBox box;
        private readonly CodeCompletionHint hint;
        private Point position, anchor, hoverPoint, boxStart;
        private int topLine, leftCol;
        private float charWidth;
        private bool dragging, parsed, hoverDisabled;
        private ILexer lexer;
        private ToolStripMenuItem miCut, miCopy, miPaste;

        public ScriptCodeEdit()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
            var family = new[] { "Consolas", "DejaVu Sans Mono" }.FirstOrDefault(n => FontFamily.Families.Any(f => f.Name == n));
            Font = family != null ? new Font(family, 10f) : new Font(FontFamily.GenericMonospace, 10f);
            BackColor = SystemColors.Window;
            Cursor = Cursors.IBeam;
            Source = new EditText(Invalidate);
            Gutter = new Gutter(Invalidate);
            Selection = new Selection(this);
            Painter = new EditPainter(this);
            vScroll.ValueChanged += (s, e) =>
            {
                topLine = vScroll.Value;
                Invalidate();
            };
            Controls.Add(vScroll);
            hoverTimer.Tick += (s, e) =>
            {
                hoverTimer.Stop();
                ShowQuickInfo();
            };
            box = new CodeCompletionBox(this);
            box.Closing += (s, e) =>
            {
                if (e.Accepted && position.Y == boxStart.Y && position.X >= boxStart.X)
                    Replace(boxStart, position, e.Text);
            };
            hint = new CodeCompletionHint(this);
            DefaultMenu = new ContextMenuStrip();
            InitDefaultMenu();
        }

        public EditText Source { get; }
        public EditLineStyles LineStyles { get; } = new EditLineStyles();
        public Gutter Gutter { get; }
        public Scrolling Scrolling { get; } = new Scrolling();
        public Selection Selection { get; }
        public EditPainter Painter { get; }
        public ContextMenuStrip DefaultMenu { get; }
        public IVisualTheme Theme { get; private set; }
        public bool ReadOnly { get; set; }
        public StringList Lines => Source.Lines;

        public string FileName
        {
            get => Source.FileName;
            set
            {
                Source.FileName = value;
                UpdateLexer();
            }
        }

        /// <summary>The parser that gives completion for the text (from <see cref="Parsers"/> by the file's extension).</summary>
        public ILexer Lexer
        {
            get => lexer;
            set
            {
                lexer = value;
                if (value is SyntaxParser p)
                {
                    p.Strings = Lines;
                    p.FileName = FileName;
                }

                parsed = false;
            }
        }

        public override string Text
        {
            get => Source.Text;
            set
            {
                Source.Text = value;
                position = anchor = Point.Empty;
                topLine = leftCol = 0;
                parsed = false;
                UpdateScroll();
                OnTextChanged(EventArgs.Empty);
                Invalidate();
            }
        }

        /// <summary>The caret: column and line, from 0. Setting it clears the selection and scrolls to it.</summary>
        public Point Position
        {
            get => position;
            set
            {
                position = anchor = ClampPoint(value);
                ScrollTo(position, false);
            }
        }

        internal Point SelectionStart => Before(anchor, position) ? anchor : position;
        internal Point SelectionEnd => Before(anchor, position) ? position : anchor;
        internal float CharWidth
        {
            get
            {
                if (charWidth == 0)
                {
                    using (var g = CreateGraphics())
                        charWidth = g.MeasureString(new string('M', 20), Font, PointF.Empty, StringFormat.GenericTypographic).Width / 20;
                }

                return charWidth;
            }
        }

        private int LineHeight => Font.Height + 4;
        private int VisibleLines => Math.Max(1, ClientSize.Height / LineHeight);

        private int GutterWidth =>
            ((Gutter.Options & GutterOptions.ShowBookmarkPanel) != 0 ? LineHeight : 0) +
            ((Gutter.Options & GutterOptions.ShowLineNumbers) != 0 ? (int)((Lines.Count.ToString().Length + 1) * CharWidth) : 0) + 4;

        public Point ScreenToText(Point point)
        {
            int line = MathUtilities.Clamp(topLine + point.Y / LineHeight, 0, Lines.Count - 1);
            int col = leftCol + (int)Math.Round((point.X - GutterWidth) / CharWidth);
            return new Point(MathUtilities.Clamp(col, 0, Lines[line].Length), line);
        }

        public Point TextToScreen(Point position) =>
            new Point(GutterWidth + (int)((position.X - leftCol) * CharWidth), (position.Y - topLine) * LineHeight);

        public void MakeVisible(Point position) => MakeVisible(position, false);

        public virtual void MakeVisible(Point position, bool centerLine) => ScrollTo(ClampPoint(position), centerLine);

        public void Select(Point start, Point end)
        {
            anchor = ClampPoint(start);
            position = ClampPoint(end);
            ScrollTo(position, false);
        }

        public void SelectWord()
        {
            string line = Lines[position.Y];
            int a = position.X, b = position.X;
            while (a > 0 && IsWordChar(line[a - 1]))
                a--;
            while (b < line.Length && IsWordChar(line[b]))
                b++;
            Select(new Point(a, position.Y), new Point(b, position.Y));
        }

        public string GetText(Point start, Point end)
        {
            if (start.Y == end.Y)
                return Lines[start.Y].Substring(start.X, end.X - start.X);
            var parts = new List<string> { Lines[start.Y].Substring(start.X) };
            parts.AddRange(Lines.Skip(start.Y + 1).Take(end.Y - start.Y - 1));
            parts.Add(Lines[end.Y].Substring(0, end.X));
            return string.Join(Environment.NewLine, parts);
        }

        public void DisableCodeCompletionTimer()
        {
            hoverTimer.Stop();
            hoverDisabled = true;
        }

        public Task<DeclarationLocation> FindDeclarationAsync()
        {
            var loc = Parsed()?.FindDeclaration(position, false);
            return Task.FromResult(loc?.Range == null ? null : new DeclarationLocation
            {
                FileName = loc.FileName ?? FileName,
                Line = loc.Range.StartPoint.Y,
                Column = loc.Range.StartPoint.X,
            });
        }

        public Task<int> FindReferencesAsync(Point position, IRangeList references)
        {
            var found = new RangeList();
            Parsed()?.FindReferences(position, found, false);
            foreach (var r in found)
                references.Add(new FileRange(r.StartPoint, r.EndPoint, FileName, Lines[r.StartPoint.Y].Trim()));
            return Task.FromResult(references.Count);
        }

        /// <summary>Python has no implementations of declarations: nothing is found.</summary>
        public Task<int> FindImplementationsAsync(Point position, IRangeList references) => Task.FromResult(0);

        public virtual void ApplyTheme(IVisualTheme theme)
        {
            Theme = theme;
            Invalidate();
        }

        public virtual async void JumpToDeclaration()
        {
            var loc = await FindDeclarationAsync();
            if (loc != null && loc.FileName == FileName)
                MakeVisible(new Point(loc.Column, loc.Line), true);
        }

        /// <summary>Asks the parser for completion of <paramref name="type"/> at the caret.</summary>
        protected void Complete(CodeCompletionType type)
        {
            if (!(lexer is SyntaxParser p))
                return;
            var e = new CodeCompletionArgs { CompletionType = type, NeedReparse = true, Notify = true };
            p.CodeCompletion(Lines[position.Y], null, position, e);
            if (e.Provider != null)
                OnNeedCompletion(e);
        }

        /// <summary>Shows what a completion request found: a member list, or a hint (parameter info, quick info).</summary>
        protected virtual bool OnNeedCompletion(CodeCompletionArgs e)
        {
            if (e.Handled || !e.NeedShow || e.Provider == null)
                return false;
            var at = e.CompletionType == CodeCompletionType.QuickInfo ? hoverPoint : TextToScreen(position);
            at = PointToScreen(at + new Size(0, LineHeight + 2));
            if ((e.CompletionType == CodeCompletionType.ListMembers || e.CompletionType == CodeCompletionType.CompleteWord) && e.Provider is IListMembers members)
            {
                hint.Close(false);
                boxStart = e.StartPosition.Y == position.Y && e.StartPosition.X <= position.X ? e.StartPosition : position;
                box.Images = members.Images;
                box.AlphaImages = members.AlphaImages;
                box.Provider = members;
                box.PopupAt(at);
                if (e.SelIndex >= 0)
                    box.ListBox.SelectedIndex = e.SelIndex;
                else
                    box.SelectItem(GetText(boxStart, position));
            }
            else
            {
                hint.Provider = e.Provider;
                hint.PopupAt(at);
            }

            return true;
        }

        protected virtual void InitDefaultMenu()
        {
            miCut = new ToolStripMenuItem("Cut", null, (s, e) => Cut());
            miCopy = new ToolStripMenuItem("Copy", null, (s, e) => Copy());
            miPaste = new ToolStripMenuItem("Paste", null, (s, e) => Paste());
            DefaultMenu.Items.AddRange(new ToolStripItem[] { miCut, miCopy, miPaste, new ToolStripSeparator(),
                new ToolStripMenuItem("Select All", null, (s, e) => Select(Point.Empty, new Point(Lines[Lines.Count - 1].Length, Lines.Count - 1))) });
        }

        protected virtual void UpdateMenu()
        {
            miCut.Enabled = !ReadOnly && anchor != position;
            miCopy.Enabled = anchor != position;
            miPaste.Enabled = !ReadOnly && Clipboard.ContainsText();
        }

        protected virtual void PopupDefaultMenu(Point pos)
        {
            UpdateMenu();
            DefaultMenu.Show(this, pos);
        }

        protected virtual void UpdateLexer()
        {
            var ext = Path.GetExtension(FileName ?? string.Empty);
            Lexer = ext.Length > 0 && Parsers.TryGetValue(ext, out var type) ? CreateParserFunc(type) : null;
        }

        /// <summary>Lines <paramref name="rect"/>.Top .. Bottom - 1 are about to be deleted: their styles go.</summary>
        protected virtual void BlockDeleting(Rectangle rect) => Source.LineStyles.RemoveLines(rect.Top, rect.Height);

        /// <summary>Text changed at <see cref="Position"/> (the change's start): the parser follows.</summary>
        protected virtual void PositionChanged(UpdateReason reason, int deltaX, int deltaY) =>
            (lexer as SyntaxParser)?.PositionChanged(position.X, position.Y, deltaX, deltaY);

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Tab: case Keys.Enter:
                case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown: case Keys.Escape:
                    return true;
            }

            return base.IsInputKey(keyData);
        }

        /// <summary>Typed characters are text (not mnemonics of the form's menus and buttons).</summary>
        protected override bool IsInputChar(char charCode) => true;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || (box.IsVisible && box.ProcessKey(e.KeyCode)))
            {
                e.Handled = e.SuppressKeyPress = true;
                return;
            }

            var p = position;
            var start = SelectionStart;
            var end = SelectionEnd;
            switch (e.KeyCode)
            {
                case Keys.Left: p = p.X > 0 ? new Point(p.X - 1, p.Y) : p.Y > 0 ? new Point(Lines[p.Y - 1].Length, p.Y - 1) : p; break;
                case Keys.Right: p = p.X < Lines[p.Y].Length ? new Point(p.X + 1, p.Y) : p.Y < Lines.Count - 1 ? new Point(0, p.Y + 1) : p; break;
                case Keys.Up: p.Y--; break;
                case Keys.Down: p.Y++; break;
                case Keys.PageUp: p.Y -= VisibleLines; break;
                case Keys.PageDown: p.Y += VisibleLines; break;
                case Keys.Home: p = e.Control ? Point.Empty : new Point(p.X == Indent(p.Y) ? 0 : Indent(p.Y), p.Y); break;
                case Keys.End: p = e.Control ? new Point(Lines[Lines.Count - 1].Length, Lines.Count - 1) : new Point(Lines[p.Y].Length, p.Y); break;
                default:
                    if (!DoKey(e, p, start, end))
                        return;
                    e.Handled = e.SuppressKeyPress = true;
                    return;
            }

            e.Handled = e.SuppressKeyPress = true;
            MoveTo(ClampPoint(new Point(Math.Max(0, p.X), p.Y)), e.Shift);
        }

        private bool DoKey(KeyEventArgs e, Point p, Point start, Point end)
        {
            switch (e.KeyCode)
            {
                case Keys.Back:
                    Replace(start != end ? start : p.X > 0 ? new Point(p.X - 1, p.Y) : p.Y > 0 ? new Point(Lines[p.Y - 1].Length, p.Y - 1) : p, end, string.Empty);
                    break;
                case Keys.Delete:
                    Replace(start, start != end ? end : p.X < Lines[p.Y].Length ? new Point(p.X + 1, p.Y) : p.Y < Lines.Count - 1 ? new Point(0, p.Y + 1) : p, string.Empty);
                    break;
                case Keys.Enter:
                    Replace(start, end, "\n" + new string(' ', Indent(p.Y)) + (Lines[p.Y].Substring(0, p.X).TrimEnd().EndsWith(":") ? "    " : string.Empty));
                    break;
                case Keys.Tab: Replace(start, end, "    "); break;
                case Keys.Escape: hint.Close(false); break;
                case Keys.A when e.Control: Select(Point.Empty, new Point(Lines[Lines.Count - 1].Length, Lines.Count - 1)); break;
                case Keys.C when e.Control: Copy(); break;
                case Keys.X when e.Control: Cut(); break;
                case Keys.V when e.Control: Paste(); break;
                case Keys.Space when e.Control: Complete(CodeCompletionType.CompleteWord); break;
                case Keys.F12: JumpToDeclaration(); break;
                default: return false;
            }

            return true;
        }

        private int Indent(int line) => Lines[line].Length - Lines[line].TrimStart().Length;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            char c = e.KeyChar;
            if (e.Handled || c < ' ' || ReadOnly)
                return;
            Replace(SelectionStart, SelectionEnd, c.ToString());
            if (box.IsVisible && !IsWordChar(c))
                box.Close(false);
            if (box.IsVisible)
                box.SelectItem(GetText(boxStart, position));
            else if (c == ')')
                hint.Close(false);
            if (!box.IsVisible && lexer is SyntaxParser p && p.GetCompletionType(c) is var type && type != CodeCompletionType.None)
                Complete(type);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            hint.Close(false);
            box.Close(false);
            if (e.Button != MouseButtons.Left)
                return;
            var p = ScreenToText(e.Location);
            if (e.X < GutterWidth)
            {
                Position = new Point(0, p.Y);
                Gutter.OnClick();
                return;
            }

            dragging = true;
            MoveTo(p, ModifierKeys == Keys.Shift);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
                MoveTo(ScreenToText(e.Location), true);
            else if (Math.Abs(e.X - hoverPoint.X) + Math.Abs(e.Y - hoverPoint.Y) > 3)
            {
                hoverPoint = e.Location;
                hoverDisabled = false;
                if (hint.Provider is IQuickInfo)
                    hint.Close(false);
                hoverTimer.Stop();
                hoverTimer.Start();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
            if (e.Button == MouseButtons.Right)
                PopupDefaultMenu(e.Location);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hoverTimer.Stop();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (PointToClient(Cursor.Position).X >= GutterWidth)
                SelectWord();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            topLine = MathUtilities.Clamp(topLine - Math.Sign(e.Delta) * 3, 0, Lines.Count - 1);
            UpdateScroll();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScroll();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            charWidth = 0;
            base.OnFontChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            int lh = LineHeight, gw = GutterWidth, width = ClientSize.Width - vScroll.Width;
            bool marks = (Gutter.Options & GutterOptions.ShowBookmarkPanel) != 0, numbers = (Gutter.Options & GutterOptions.ShowLineNumbers) != 0;
            g.Clear(BackColor);
            g.FillRectangle(SystemBrushes.Control, 0, 0, gw - 2, ClientSize.Height);
            var styles = Source.LineStyles.Where(s => s.Index >= 0 && s.Index < LineStyles.Count).ToList();
            Point a = SelectionStart, z = SelectionEnd;
            for (int i = topLine; i < Lines.Count && (i - topLine) * lh < ClientSize.Height; i++)
            {
                int y = (i - topLine) * lh;
                string s = Lines[i];
                var fore = ForeColor;
                var st = styles.Where(x => x.Line == i).OrderBy(x => x.Index).FirstOrDefault();
                if (st != null)
                {
                    var style = LineStyles[st.Index];
                    var r = st.Range == null || st.Range.EndPoint.Y != i ? new Rectangle(gw, y, width - gw, lh)
                        : Rectangle.FromLTRB(TextToScreen(st.Range.StartPoint).X, y, TextToScreen(st.Range.EndPoint).X, y + lh);
                    using (var b = new SolidBrush(style.ForeColor))
                    {
                        g.FillRectangle(b, r);
                        if (marks)
                            g.FillEllipse(b, 2, y + 2, lh - 4, lh - 4);
                    }

                    if (!style.PenColor.IsEmpty)
                    {
                        using (var pen = new Pen(style.PenColor))
                            g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
                    }

                    fore = style.BackColor;
                }

                if (a != z && i >= a.Y && i <= z.Y)
                {
                    int x0 = i == a.Y ? a.X : 0, x1 = i == z.Y ? z.X : s.Length + 1;
                    g.FillRectangle(SystemBrushes.Highlight, TextToScreen(new Point(x0, i)).X, y, (x1 - x0) * CharWidth, lh);
                }

                if (numbers)
                    TextRenderer.DrawText(g, (i + 1).ToString(), Font, new Rectangle(0, y, gw - 4, lh), SystemColors.GrayText, TextFormatFlags.Right | TextFormatFlags.NoPadding);
                if (leftCol < s.Length)
                {
                    using (var b = new SolidBrush(fore))
                        g.DrawString(s.Substring(leftCol), Font, b, gw, y, StringFormat.GenericTypographic);
                }
            }

            if (Focused && position.Y >= topLine)
            {
                var c = TextToScreen(position);
                if (c.X >= gw)
                    g.DrawLine(SystemPens.WindowText, c.X, c.Y, c.X, c.Y + lh - 1);
            }

            foreach (var st in styles)
            {
                if (Scrolling.Annotations.Appearances.TryGetValue(st.Index, out var ap))
                {
                    using (var b = new SolidBrush(ap.Color))
                        g.FillRectangle(b, width - 5, st.Line * (ClientSize.Height - 3) / Math.Max(1, Lines.Count), 4, 3);
                }
            }
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_';

        private static bool Before(Point a, Point b) => a.Y < b.Y || (a.Y == b.Y && a.X < b.X);

        private Point ClampPoint(Point p)
        {
            int y = MathUtilities.Clamp(p.Y, 0, Lines.Count - 1);
            return new Point(MathUtilities.Clamp(p.X, 0, Lines[y].Length), y);
        }

        private SyntaxParser Parsed()
        {
            var p = lexer as SyntaxParser;
            if (p != null && !parsed)
            {
                p.ReparseText();
                parsed = true;
            }

            return p;
        }

        private void MoveTo(Point p, bool extend)
        {
            position = p;
            if (!extend)
                anchor = p;
            if (box.IsVisible && (p.Y != boxStart.Y || p.X < boxStart.X))
                box.Close(false);
            ScrollTo(p, false);
        }

        private void ScrollTo(Point p, bool center)
        {
            int vis = VisibleLines;
            if (p.Y < topLine || p.Y >= topLine + vis)
                topLine = center ? p.Y - vis / 2 : p.Y < topLine ? p.Y : p.Y - vis + 1;
            int cols = Math.Max(1, (int)((ClientSize.Width - vScroll.Width - GutterWidth) / CharWidth) - 1);
            if (p.X < leftCol)
                leftCol = p.X;
            else if (p.X > leftCol + cols)
                leftCol = p.X - cols;
            UpdateScroll();
            Invalidate();
        }

        private void UpdateScroll()
        {
            topLine = MathUtilities.Clamp(topLine, 0, Lines.Count - 1);
            vScroll.LargeChange = VisibleLines;
            vScroll.Maximum = Lines.Count - 1 + VisibleLines - 1;
            vScroll.Value = topLine;
            Invalidate();
        }

        /// <summary>Replaces the text from <paramref name="start"/> to <paramref name="end"/>; the caret goes after the new text.</summary>
        private void Replace(Point start, Point end, string text)
        {
            if (ReadOnly || (start == end && string.IsNullOrEmpty(text)))
                return;
            var ins = text.Replace("\r\n", "\n").Replace("\t", "    ").Split('\n');
            int removed = end.Y - start.Y;
            if (removed > 0)
                BlockDeleting(new Rectangle(0, start.Y + 1, 0, removed));
            string head = Lines[start.Y].Substring(0, start.X), tail = Lines[end.Y].Substring(end.X);
            Lines.RemoveRange(start.Y + 1, removed);
            Lines[start.Y] = head + ins[0];
            Lines.InsertRange(start.Y + 1, ins.Skip(1));
            var caret = new Point((ins.Length == 1 ? head.Length : 0) + ins[ins.Length - 1].Length, start.Y + ins.Length - 1);
            Lines[caret.Y] += tail;
            position = anchor = start;
            if (removed > 0)
            {
                Source.LineStyles.Shift(start.X, start.Y + removed, -removed);
                PositionChanged(UpdateReason.Delete, start.X - end.X, -removed);
            }

            if (ins.Length > 1)
                Source.LineStyles.Shift(start.X, start.Y, ins.Length - 1);
            PositionChanged(UpdateReason.Insert, caret.X - start.X, ins.Length - 1);
            position = anchor = caret;
            parsed = false;
            OnTextChanged(EventArgs.Empty);
            ScrollTo(caret, false);
        }

        private void Copy()
        {
            if (anchor != position)
                Clipboard.SetText(GetText(SelectionStart, SelectionEnd));
        }

        private void Cut()
        {
            Copy();
            Replace(SelectionStart, SelectionEnd, string.Empty);
        }

        private void Paste()
        {
            if (Clipboard.ContainsText())
                Replace(SelectionStart, SelectionEnd, Clipboard.GetText());
        }

        private void ShowQuickInfo()
        {
            if (hoverDisabled || !(lexer is SyntaxParser p) || !ClientRectangle.Contains(hoverPoint) || hoverPoint.X < GutterWidth)
                return;
            var t = ScreenToText(hoverPoint);
            string line = Lines[t.Y];
            if (t.X >= line.Length || !IsWordChar(line[t.X]))
                return;
            Parsed();
            var e = new CodeCompletionArgs { CompletionType = CodeCompletionType.QuickInfo, Notify = true };
            p.CodeCompletion(line, null, t, e);
            if (e.Provider != null)
                OnNeedCompletion(e);
        }
    }
}
