/*
 * Adds debugger presentation to the script editor: it paints line styles for the current execution
 * point, selected stack frames and enabled or disabled breakpoints, and keeps the attached
 * debugger's breakpoint list in step with edits. Debugger callbacks such as ExecutionStopped,
 * SwitchStackFrame and BreakpointStateChanged receive one-based lines and turn them into
 * zero-based line styles on Source. Gutter clicks, F9 and the context menu all go through
 * ToggleBreakpoint, while PositionChanged and BlockDeleting move or drop breakpoints as lines
 * shift or vanish. Hovering while the debugger is Ready either opens a data tip or evaluates the
 * symbol asynchronously and shows its value as quick info. Setting Debugger or
 * SingleEditorDebuggingUI rebuilds an optional private controller whose container holds this
 * editor as its only editor.
 */
namespace Veldevik.Scripter.Integration
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Veldevik.Common;
    using Veldevik.Editor;
    using Veldevik.Editor.Common;
    using Veldevik.Editor.TextSource;
    using Veldevik.Scripter.Debugger;
    using Veldevik.Scripter.Debugger.UI;
    using Veldevik.Scripter.Debugger.UI.DataTips;
    using Veldevik.Scripter.Debugger.UI.DataTips.Painting;
    using Veldevik.Syntax;
    using Veldevik.Syntax.CodeCompletion;
    using Point = System.Drawing.Point;
    using TextRange = Veldevik.Common.Range;

    /// <summary>
    /// Represents debugger's text editor.
    /// </summary>
    /// <remarks>
    /// <para>
    /// You must override this control instead of <see cref="ScriptCodeEdit"/>
    /// and bind <see cref="ScriptCodeEdit.Lexer"/> property in
    /// constructor to the parsers that you have created.
    /// </para>
    /// </remarks>
    [DesignerCategory("Code")]
    public class DebugCodeEdit : ScriptCodeEdit, IDebugEdit
    {
        /// <summary>
        /// The bookmark for trace marker.
        /// </summary>
        public const int TraceBookmark = 11;

        /// <summary>
        /// Annotation index for trace and stack positions.
        /// </summary>
        public const int StackBookmark = 12;

        /// <summary>
        /// The bookmark for disabled breakpoint marker.
        /// </summary>
        public const int DisabledBookmark = 14;

        /// <summary>
        /// The index of <see cref="TraceStyle"/> line style.
        /// </summary>
        public const int TraceStyle = 0;

        /// <summary>
        /// The index of <see cref="BreakpointStyle"/> line style.
        /// </summary>
        public const int BreakpointStyle = 1;

        /// <summary>
        /// The index of <see cref="StackStyle"/> line style.
        /// </summary>
        public const int StackStyle = 2;

        /// <summary>
        /// The index of <see cref="BreakpointDisabledStyle"/> line style.
        /// </summary>
        public const int BreakpointDisabledStyle = 3;

        /// <summary>
        /// Every menu action the class offers; the constructor assigns it to AllowedActions, and
        /// DefaultMenu_Opened hides the item of any flag later cleared.
        /// </summary>
        private const AllowedActions DefaultActions = AllowedActions.BreakpointToggle |
            AllowedActions.SetNextStatement | AllowedActions.GotoDefinition |
            AllowedActions.FindAllReferences | AllowedActions.FindAllImplementations;
        /// <summary>
        /// Backing field for Debugger; assigning through the property is what runs
        /// OnDebuggerChanged and rebuilds the single-editor controller.
        /// </summary>
        private IScriptDebuggerBase? debugger;
        /// <summary>
        /// Copied from CodeCompletionArgs.Notify when an evaluation starts; Evaluate shows the
        /// result as quick info only while this is still true, and resets it once shown.
        /// </summary>
        private bool isQuickInfo = false;
        /// <summary>
        /// Symbol last sent to Evaluate; OnNeedCompletion skips a second request for the same
        /// symbol, and Evaluate drops any result whose Expression no longer matches. It is emptied
        /// after the value is shown and is never set on the data-tip path.
        /// </summary>
        private string quickInfoExpression = string.Empty;
        /// <summary>
        /// The five menu items are created in InitDefaultMenu; LoadFromResource, UpdateMenu and
        /// DefaultMenu_Opened all dereference them and assume that has run.
        /// </summary>
        private ToolStripMenuItem miToggleBreakpoint;
        private ToolStripMenuItem miSetNextStatement;
        private ToolStripMenuItem miGotoDefinition;
        private ToolStripMenuItem miFindReferences;
        private ToolStripMenuItem miFindImplementations;
        /// <summary>
        /// The tip opened last; ShowDataTip keeps it while it is open for the same expression and
        /// closes it before opening another.
        /// </summary>
        private IDataTip? dataTip;

        /// <summary>
        /// Exists only while SingleEditorDebuggingUI is true and a debugger is attached;
        /// UpdateSingleEditorDebuggingUI detaches and replaces it.
        /// </summary>
        private DebuggerUIController? singleEditorDebuggerUIController;
        private bool singleEditorDebuggingUI;

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugCodeEdit"/> class.
        /// </summary>
        public DebugCodeEdit()
            : base()
        {
            AllowedActions = DefaultActions;

            // A gutter click toggles with removeIfExists false, so it never removes a breakpoint
            // that sits on a different line from the click.
            Gutter.Click += Gutter_Click;

            Gutter.Options |= GutterOptions.ShowLineNumbers;
            // Hidden by default; UpdateLexer shows the panel again unless the lexer is a syntax
            // parser that supports code actions.
            Gutter.Options &= ~GutterOptions.ShowBookmarkPanel;

            // The order of these four Add calls sets each style's index, and it must stay trace,
            // breakpoint, stack, breakpointdisabled to match the TraceStyle (0), BreakpointStyle
            // (1), StackStyle (2) and BreakpointDisabledStyle (3) constants used as indices
            // throughout the class.
            LineStyles.Add(new EditLineStyle(this)
            {
                Name = "trace",
                BackColor = Color.Black,
                ForeColor = Color.FromArgb(255, 241, 129),
                ImageIndex = StackBookmark,
            });

            LineStyles.Add(new EditLineStyle(this)
            {
                Name = "breakpoint",
                BackColor = Color.White,
                ForeColor = Color.FromArgb(171, 97, 107),
                ImageIndex = TraceBookmark,
            });

            LineStyles.Add(new EditLineStyle(this)
            {
                Name = "stack",
                BackColor = Color.Black,
                ForeColor = Color.LightGreen,
                ImageIndex = StackBookmark,
            });

            // Unlike the other styles, the disabled-breakpoint style also sets PenColor.
            LineStyles.Add(new EditLineStyle(this)
            {
                Name = "breakpointdisabled",
                BackColor = Color.Black,
                ForeColor = Color.FromArgb(222, 192, 197),
                PenColor = Color.FromArgb(171, 97, 107),
                ImageIndex = DisabledBookmark,
            });

            // Scroll bar markers are set up here only for the trace and breakpoint styles, in the
            // same colour as each style's ForeColor; stack and disabled-breakpoint lines get no
            // marker from this constructor.
            Scrolling.Annotations.SetLineStyleAnnotationAppearance(
                TraceStyle,
                new ScrollBarAnnotationTypeAppearance(
                    ScrollBarAnnotationHorizontalAlignment.Far,
                    ScrollBarAnnotationVerticalAlignment.Center,
                    color: LineStyles[TraceStyle].ForeColor));

            Scrolling.Annotations.SetLineStyleAnnotationAppearance(
                BreakpointStyle,
                new ScrollBarAnnotationTypeAppearance(
                    ScrollBarAnnotationHorizontalAlignment.Far,
                    ScrollBarAnnotationVerticalAlignment.Center,
                    color: LineStyles[BreakpointStyle].ForeColor));
        }

        /// <summary>
        /// Occurs when breakpoint toggling initialized.
        /// </summary>
        public event EventHandler? BreakpointToggle;

        /// <summary>
        /// Occurs when setting the next statement requested.
        /// </summary>
        public event EventHandler? SetNextStatement;

        /// <summary>
        /// Occurs when definition navigation requested.
        /// </summary>
        public event EventHandler? GotoDefinition;

        /// <summary>
        /// Occurs when requested to find all references of the symbol under the caret.
        /// </summary>
        public event EventHandler? FindAllReferences;

        /// <summary>
        /// Occurs when requested to find all implementations of the symbol under the caret.
        /// </summary>
        public event EventHandler? FindAllImplementations;

        /// <summary>
        /// Occurs when an add to watch requested.
        /// </summary>
        public event EventHandler<AddToWatchClickEventArgs>? AddToWatchClick;

        /// <summary>
        /// Gets or sets the value indicating whether datatips are enabled.
        /// </summary>
        [DefaultValue(true)]
        public bool DataTipsEnabled { get; set; } = true;

        /// <summary>
        /// Gets or sets the debugger.
        /// </summary>
        /// <value>The debugger.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IScriptDebuggerBase? Debugger
        {
            get
            {
                return debugger;
            }

            set
            {
                // Assigning the same debugger again does nothing, so the controller is not torn
                // down and rebuilt.
                if (debugger == value)
                {
                    return;
                }

                // The previous debugger is captured before the field changes so that overrides of
                // OnDebuggerChanged receive both values.
                var oldValue = debugger;
                debugger = value;
                OnDebuggerChanged(oldValue, debugger);
            }
        }

        /// <summary>
        /// Gets or sets allowed debugger actions.
        /// </summary>
        public AllowedActions AllowedActions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this editor hosts its own debugging UI.
        /// </summary>
        /// <value>
        /// <c>true</c> if this editor hosts its own debugging UI; otherwise, <c>false</c>.
        /// </value>
        public bool SingleEditorDebuggingUI
        {
            get
            {
                return singleEditorDebuggingUI;
            }

            set
            {
                // Only a real change rebuilds the controller; turning the option off ends in
                // UpdateBreakpoints redrawing the breakpoint marks.
                if (singleEditorDebuggingUI == value)
                {
                    return;
                }

                singleEditorDebuggingUI = value;
                UpdateSingleEditorDebuggingUI(debugger);
            }
        }

        /// <summary>
        /// Occurs when execution position has been changed.
        /// </summary>
        /// <param name="executionPos">The execution pos.</param>
        public virtual void ExecutionStopped(ExecutionPosition? executionPos)
        {
            // A null position, or a start line below zero, means there is nowhere to show; nothing
            // is styled and the view does not scroll.
            if (executionPos == null || executionPos.StartLine < 0)
            {
                return;
            }

            // Equal start and end lines with both columns at zero count as a whole-line position,
            // so the whole zero-based line gets the trace style; for example StartLine 10 styles
            // line index 9.
            if (executionPos.StartLine == executionPos.EndLine &&
                executionPos.StartColumn == 0 &&
                executionPos.EndColumn == 0)
            {
                Source.LineStyles.SetLineStyle(
                    executionPos.StartLine - 1,
                    BreakpointStyle,
                    styleIndex: TraceStyle);
            }
            else
            {
                Source.LineStyles.SetLineStyle(
                    new TextRange(
                        executionPos.StartColumn - 1,
                        executionPos.StartLine - 1,
                        executionPos.EndColumn,
                        executionPos.EndLine - 1),
                        lineStyle: BreakpointStyle,
                        styleIndex: TraceStyle);
            }

            MakeVisible(new Point(0, Math.Max(0, executionPos.Line - 1)), true);
        }

        /// <inheritdoc/>
        public override void MakeVisible(Point position, bool centerLine)
        {
            base.MakeVisible(position, centerLine);
            // Every scroll made through this override also moves the caret to the point, which
            // ExecutionStopped and SwitchStackFrame rely on to place the caret.
            Position = position;
        }

        /// <summary>
        /// Occurs when a call on stack selected.
        /// </summary>
        /// <param name="stackFrame">The stack frame.</param>
        /// <param name="executionPos">The execution pos.</param>
        public virtual void SwitchStackFrame(StackFrame? stackFrame, ExecutionPosition? executionPos)
        {
            if (executionPos == null)
            {
                return;
            }

            // A frame that is null or has no line gives -1, and any line of zero or less is
            // ignored.
            int line = stackFrame?.Line.HasValue == true ? stackFrame.Line.Value : -1;
            if (line <= 0)
            {
                return;
            }

            // The file names are compared case-sensitively. When the frame is on the current
            // execution line of the same file, the frame with index 0 gets no stack style, so that
            // line keeps whatever ExecutionStopped painted; outer frames on that line are styled,
            // and the caret moves there without centring or selecting.
            if (string.Compare(executionPos.File, stackFrame!.File) == 0 &&
                line == executionPos.StartLine)
            {
                if (stackFrame.Index > 0)
                {
                    Source.LineStyles.SetLineStyle(
                        line - 1,
                        StackStyle,
                        styleIndex: StackStyle);
                }

                Position = new Point(0, line - 1);
                MakeVisible(Position);
                return;
            }

            // A frame elsewhere gets the stack style, its line is selected, and it is scrolled to
            // the centre; ClearStackFrame undoes both the style and the selection.
            Source.LineStyles.SetLineStyle(
                line - 1,
                StackStyle,
                styleIndex: StackStyle);
            Position = new Point(0, line - 1);
            Selection.SelectLine();
            MakeVisible(new Point(0, line - 1), true);
        }

        /// <summary>
        /// Clears the stack frame.
        /// </summary>
        /// <param name="stackFrame">The stack frame.</param>
        public virtual void ClearStackFrame(StackFrame? stackFrame)
        {
            // Uses the same line rule as SwitchStackFrame, so a frame without a positive line
            // leaves both styles and selection as they are.
            int line = stackFrame?.Line.HasValue == true ? stackFrame.Line.Value : -1;
            if (line <= 0)
            {
                return;
            }

            Source.LineStyles.RemoveLineStyle(line - 1, StackStyle);
            Selection.Clear();
        }

        /// <summary>
        /// Clears debug styles.
        /// </summary>
        /// <param name="executionPos">The execution pos.</param>
        public virtual void ClearDebugStyles(ExecutionPosition? executionPos)
        {
            // Without an attached debugger the trace style is left in place.
            if (debugger == null)
            {
                return;
            }

            if (executionPos == null || executionPos.StartLine < 0)
            {
                return;
            }

            // Removes the trace style only at the start line of the position passed in.
            Source.LineStyles.RemoveLineStyle(
                executionPos.StartLine - 1,
                TraceStyle);
        }

        /// <summary>
        /// Breakpoints the state changed.
        /// </summary>
        /// <param name="breakpoint">The breakpoint.</param>
        public virtual void BreakpointStateChanged(Breakpoint breakpoint)
        {
            // Both breakpoint styles are removed first so the line never carries both; then the
            // one that matches Enabled is set on the whole line, not on a statement range as
            // UpdateBreakpoints can do.
            Source.LineStyles.RemoveLineStyle(
                breakpoint.LineNumber - 1,
                BreakpointStyle);
            Source.LineStyles.RemoveLineStyle(
                breakpoint.LineNumber - 1,
                BreakpointDisabledStyle);

            Source.LineStyles.SetLineStyle(
                breakpoint.LineNumber - 1,
                breakpoint.Enabled ? BreakpointStyle : BreakpointDisabledStyle);
        }

        /// <summary>
        /// Breakpoints the deleted.
        /// </summary>
        /// <param name="breakpoint">The breakpoint.</param>
        public virtual void BreakpointDeleted(Breakpoint breakpoint)
        {
            // Skipped while the breakpoint collection is inside a BeginUpdate/EndUpdate batch,
            // such as the ones BreakpointsChanged and BreakpointsDeleted open.
            if (Debugger != null && Debugger.Breakpoints.UpdateCount > 0)
            {
                return;
            }

            Source.LineStyles.RemoveLineStyle(
                breakpoint.LineNumber - 1,
                BreakpointStyle);
            Source.LineStyles.RemoveLineStyle(
                breakpoint.LineNumber - 1,
                BreakpointDisabledStyle);
        }

        /// <summary>
        /// Updates breakpoints.
        /// </summary>
        public void UpdateBreakpoints()
        {
            // The matching styles are copied to a list first so that removing them does not change
            // the sequence being enumerated.
            var lineStyles = Source.LineStyles.Where(x => x.Index == BreakpointStyle ||
            x.Index == BreakpointDisabledStyle).ToList();
            foreach (var lineStyle in lineStyles)
            {
                Source.LineStyles.RemoveLineStyle(lineStyle.Line, lineStyle.Index);
            }

            // Old marks are already cleared at this point, so without a debugger the editor shows
            // no breakpoints at all.
            if (debugger == null)
            {
                return;
            }

            // Only breakpoints whose FilePath equals FileName in a case-sensitive comparison are
            // drawn.
            var breakpoints = debugger.Breakpoints.Breakpoints.Where(
                x => string.Compare(FileName, x.FilePath) == 0).ToList();
            var parser = Lexer as ISyntaxParser;
            foreach (var breakpoint in breakpoints)
            {
                IRange? activeStatement = null;

                // When the debugger supports BreakpointUpdate, the parser is asked for the
                // statement at column 0 of the breakpoint's line; a non-empty result has its range
                // styled, while a null parser or a null or empty statement falls back to styling
                // the whole line.
                if (debugger != null && debugger.Capabilities.HasFlag(DebuggerCapabilities.BreakpointUpdate))
                {
                    activeStatement = parser?.GetActiveStatementAt(
                    new Point(
                        0,
                        breakpoint.LineNumber - 1));
                }

                int style = breakpoint.Enabled ? BreakpointStyle : BreakpointDisabledStyle;
                if (activeStatement != null && !activeStatement.IsEmpty)
                {
                    Source.LineStyles.SetLineStyle(
                        activeStatement,
                        lineStyle: -1,
                        styleIndex: style);
                }
                else
                {
                    Source.LineStyles.SetLineStyle(
                        breakpoint.LineNumber - 1,
                        styleIndex: style);
                }
            }
        }

        /// <summary>
        /// Localizes UI messages.
        /// </summary>
        public void Localize()
        {
            LoadFromResource();
        }

        /// <inheritdoc/>
        public override void JumpToDeclaration()
        {
            // A subscriber to GotoDefinition takes over navigation completely; the editor's own
            // jump runs only when nobody is subscribed.
            if (GotoDefinition != null)
            {
                GotoDefinition(this, EventArgs.Empty);
                return;
            }

            base.JumpToDeclaration();
        }

        /// <inheritdoc/>
        public override void ApplyTheme(IVisualTheme? theme)
        {
            // The painter is assigned through DataTip rather than through this editor's tip, so it
            // applies to data tips opened afterwards; a null theme restores the plain
            // DataTipPainter.
            base.ApplyTheme(theme);
            if (theme == null)
            {
                DataTip.DefaultPainter = new DataTipPainter();
            }
            else
            {
                DataTip.DefaultPainter = new ThemedDataPainter(theme);
            }
        }

        /// <inheritdoc/>
        protected virtual void BreakpointsChanged(int deltaY)
        {
            // Reached from PositionChanged whenever the caret move came with a vertical shift of
            // deltaY lines, that is when lines were inserted or removed.
            if (Debugger == null)
            {
                return;
            }

            // This filter matches file paths without regard to case, unlike UpdateBreakpoints.
            var breakpoints = Debugger!.Breakpoints.Breakpoints.Where(
                breakpoint => string.Compare(
                    breakpoint.FilePath, FileName, true) == 0).ToArray();

            if (!breakpoints.Any())
            {
                return;
            }

            // The first pass only checks whether any breakpoint would move, so no update batch is
            // opened when none does. A true result from TextRange.UpdatePos is taken to mean the
            // point moved, and point.Y then holds its new zero-based line.
            var shouldUpdate = false;
            foreach (var breakpoint in breakpoints)
            {
                var point = GetBreakpointPosition(breakpoint);

                if (TextRange.UpdatePos(
                        Position.X,
                        Position.Y,
                        0,
                        deltaY,
                        ref point,
                        false))
                {
                    shouldUpdate = true;
                    break;
                }
            }

            if (!shouldUpdate)
            {
                return;
            }

            Debugger.Breakpoints.BeginUpdate();
            try
            {
                // The positions are computed again because the first pass stopped at the first hit
                // and kept none of its results.
                foreach (var breakpoint in breakpoints)
                {
                    var point = GetBreakpointPosition(breakpoint);

                    if (TextRange.UpdatePos(
                        Position.X,
                        Position.Y,
                        0,
                        deltaY,
                        ref point,
                        false))
                    {
                        Debugger.Breakpoints.RemoveBreakpoint(breakpoint);
                        Debugger.Breakpoints.AddBreakpoint(breakpoint.FilePath, point.Y + 1);
                    }
                }
            }
            finally
            {
                Debugger.Breakpoints.EndUpdate();
            }
        }

        /// <inheritdoc/>
        protected virtual void BreakpointsDeleted(Rectangle rect)
        {
            if (Debugger == null)
            {
                return;
            }

            var breakpoints = Debugger!.Breakpoints.Breakpoints.Where(
                breakpoint => breakpoint.LineNumber - 1 >= rect.Top &&
                breakpoint.LineNumber - 1 < rect.Bottom &&
                string.Compare(breakpoint.FilePath, FileName, true) == 0).ToArray();

            if (!breakpoints.Any())
            {
                return;
            }

            Debugger.Breakpoints.BeginUpdate();
            try
            {
                foreach (var breakpoint in breakpoints)
                {
                    Debugger.Breakpoints.RemoveBreakpoint(breakpoint);
                }
            }
            finally
            {
                Debugger.Breakpoints.EndUpdate();
            }
        }

        /// <inheritdoc/>
        protected override void PositionChanged(
            UpdateReason reason,
            int deltaX,
            int deltaY)
        {
            // Only vertical shifts move breakpoints, and they are moved before the base handler
            // runs.
            if (deltaY != 0)
            {
                BreakpointsChanged(deltaY);
            }

            base.PositionChanged(reason, deltaX, deltaY);
        }

        /// <inheritdoc/>
        protected override void BlockDeleting(Rectangle rect)
        {
            // Breakpoints inside the block are removed from the debugger before the base class
            // deletes the text.
            BreakpointsDeleted(rect);
            base.BlockDeleting(rect);
        }

        /// <summary>
        /// Called when the <see cref="Debugger"/> property value changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDebuggerChanged(IScriptDebuggerBase? oldValue, IScriptDebuggerBase? newValue)
        {
            UpdateSingleEditorDebuggingUI(newValue);
        }

        /// <inheritdoc/>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // F9 runs the same path as the menu command, with removeIfExists true, after the base
            // key handling.
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.F9)
            {
                DoToggleBreakpoint(this, new EventArgs());
            }
        }

        /// <inheritdoc/>
        protected override void InitDefaultMenu()
        {
            base.InitDefaultMenu();

            // The menu items are built only after base.InitDefaultMenu has created DefaultMenu,
            // which the Add calls below need.
            miToggleBreakpoint = new ToolStripMenuItem(
                StringConsts.ToggleBreakpoint,
                null,
                DoToggleBreakpoint)
            {
                Name = "cmiToggleBreakpoint",
                ShortcutKeys = Keys.F9,
                ShowShortcutKeys = true,
            };

            miSetNextStatement = new ToolStripMenuItem(
                StringConsts.SetNextStatement,
                null,
                DoSetNextStatement)
            {
                Name = "cmiSetNextStatement",
            };

            miGotoDefinition = new ToolStripMenuItem(
                StringConsts.GotoDefinition,
                null,
                DoGotoDefinition)
            {
                Name = "cmiGotoDefinition",
                ShortcutKeys = Keys.F12,
            };

            miFindReferences = new ToolStripMenuItem(
                StringConsts.FindReferences,
                null,
                DoFindReferences)
            {
                Name = "cmiFindReferences",
                ShortcutKeys = Keys.Shift | Keys.F12,
            };

            miFindImplementations = new ToolStripMenuItem(
                StringConsts.FindImplementations,
                null,
                DoFindImplementations)
            {
                Name = "cmiFindImplementations",
                ShortcutKeys = Keys.Control | Keys.Shift | Keys.F12,
            };

            DefaultMenu.Items.Add("-");
            DefaultMenu.Items.Add(miToggleBreakpoint);
            DefaultMenu.Items.Add(miSetNextStatement);
            DefaultMenu.Items.Add(miGotoDefinition);
            DefaultMenu.Items.Add(miFindReferences);
            DefaultMenu.Items.Add(miFindImplementations);
            // Visibility is recomputed on each opening so that changes to AllowedActions after
            // construction take effect.
            DefaultMenu.Opened += DefaultMenu_Opened;
            // Sets the item texts again from StringConsts; Localize calls the same method to
            // refresh them later.
            LoadFromResource();
        }

        /// <inheritdoc/>
        protected override void PopupDefaultMenu(Point pos)
        {
            // With no selection, the caret moves to the right-clicked text so that commands such
            // as toggling a breakpoint act on the clicked line; a selection keeps the caret where
            // it is.
            if (Selection.SelectionLength == 0)
            {
                Position = ScreenToText(pos);
            }

            base.PopupDefaultMenu(pos);
        }

        /// <inheritdoc/>
        protected override void UpdateLexer()
        {
            base.UpdateLexer();

            // With Gutter still null, the lexer is updated but the gutter options stay as they
            // are.
            if (Gutter == null)
            {
                return;
            }

            // Any lexer that is not an ISyntaxParser, or one without code actions, shows the
            // bookmark panel; a parser that supports code actions hides it.
            if (Lexer is not ISyntaxParser parser || !parser.SupportsCodeActions())
            {
                Gutter.Options |= GutterOptions.ShowBookmarkPanel;
            }
            else
            {
                Gutter.Options &= ~GutterOptions.ShowBookmarkPanel;
            }
        }

        /// <summary>
        /// Handles <see cref="SetNextStatement"/> menu item click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void DoSetNextStatement(object? sender, EventArgs e)
        {
            // Only raises the event; with no subscriber the menu command does nothing.
            if (this.SetNextStatement != null)
            {
                this.SetNextStatement(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles <see cref="GotoDefinition"/> menu item click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void DoGotoDefinition(object? sender, EventArgs e)
        {
            // Unlike JumpToDeclaration, this has no fallback to the editor's own navigation when
            // nobody is subscribed.
            if (GotoDefinition != null)
            {
                GotoDefinition(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles <see cref="DoFindReferences"/> menu item click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void DoFindReferences(object? sender, EventArgs e)
        {
            if (FindAllReferences != null)
            {
                FindAllReferences(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles <see cref="DoFindImplementations"/> menu item click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void DoFindImplementations(object? sender, EventArgs e)
        {
            if (FindAllImplementations != null)
            {
                FindAllImplementations(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc/>
        protected override void UpdateMenu()
        {
            base.UpdateMenu();
            // Toggling needs only an attached debugger, while setting the next statement also
            // requires the Ready state.
            miToggleBreakpoint.Enabled = Debugger != null;
            miSetNextStatement.Enabled = Debugger != null && Debugger.State == DebuggerState.Ready;
        }

        /// <summary>
        /// Handles <see cref="ToggleBreakpoint"/> menu item click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void DoToggleBreakpoint(object? sender, EventArgs e)
        {
            // BreakpointToggle is raised after the attempt even if ToggleBreakpoint returned early
            // without a debugger or changed nothing.
            ToggleBreakpoint(true);
            if (BreakpointToggle != null)
            {
                BreakpointToggle(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Toggles the breakpoint at current cursor position or updates
        /// existing breakpoint if exists.
        /// </summary>
        /// <param name="removeIfExists">Whether to remove a breakpoint found at the start line of the active statement.</param>
        protected virtual void ToggleBreakpoint(bool removeIfExists)
        {
            // Debugger can be null if the designer hosts the DebugCodeEdit
            if (Debugger == null)
            {
                return;
            }

            // The breakpoint line is the caret's line made one-based, in Source's file.
            var position = Position;
            int line = position.Y + 1;
            string file = Source.FileName;

            // A breakpoint already on the caret line, found by exact path equality, is removed
            // together with both of its styles without asking the parser anything.
            var inserted = Debugger!.Breakpoints.Breakpoints.FirstOrDefault(x => x.FilePath == file &&
                x.LineNumber == line);

            if (inserted != null)
            {
                Debugger.Breakpoints.RemoveBreakpoint(inserted);
                Source.LineStyles.RemoveLineStyle(line - 1, BreakpointStyle);
                Source.LineStyles.RemoveLineStyle(line - 1, BreakpointDisabledStyle);
                return;
            }

            IRange? activeStatement = null;
            // With BreakpointUpdate support, the breakpoint is moved to the start of the statement
            // active at the caret; if there is no parser, or it finds no statement, the caret line
            // is used as it is.
            if (debugger != null && debugger.Capabilities.HasFlag(DebuggerCapabilities.BreakpointUpdate))
            {
                activeStatement = (Lexer as ISyntaxParser)?.GetActiveStatementAt(Position);
                if (activeStatement != null)
                {
                    // An empty statement, for example where there is no code to stop on, adds no
                    // breakpoint at all.
                    if (activeStatement.IsEmpty)
                    {
                        return;
                    }

                    position = activeStatement.StartPoint;
                    var newLine = position.Y + 1;

                    if (line != newLine)
                    {
                        inserted = Debugger.Breakpoints.Breakpoints.FirstOrDefault(x => x.FilePath == file &&
                        x.LineNumber == newLine);
                        if (inserted != null)
                        {
                            if (removeIfExists)
                            {
                                Debugger.Breakpoints.RemoveBreakpoint(inserted);
                                Source.LineStyles.RemoveLineStyle(newLine - 1, BreakpointStyle);
                                Source.LineStyles.RemoveLineStyle(
                                    newLine - 1,
                                    BreakpointDisabledStyle);
                            }

                            return;
                        }

                        line = newLine;
                    }
                }
            }

            // The statement range is styled when one was found; here it is known not to be empty,
            // so otherwise the whole line is styled.
            Debugger.Breakpoints.AddBreakpoint(file, line);

            if (activeStatement != null)
            {
                Source.LineStyles.SetLineStyle(activeStatement, -1, BreakpointStyle);
            }
            else
            {
                Source.LineStyles.SetLineStyle(line - 1, BreakpointStyle);
            }
        }

        /// <inheritdoc/>
        protected override bool OnNeedCompletion(CodeCompletionArgs e)
        {
            // Only quick-info requests made while the debugger is Ready are handled here, and
            // every one of them returns true without reaching the base class, so the normal quick
            // info is not shown in that state.
            if (e.CompletionType == CodeCompletionType.QuickInfo && debugger != null && debugger.State == DebuggerState.Ready)
            {
                // A symbol is taken only from a provider that is IQuickInfo and reports that it
                // can evaluate the symbol; anything else gives an empty string.
                var symbol = e.Provider is IQuickInfo quickInfo && quickInfo.CanEvaluateSymbol
                ? quickInfo.Symbol : string.Empty;
                // An empty symbol, a symbol already being evaluated, or a debugger that has not
                // started stops the completion timer instead.
                if (!string.IsNullOrEmpty(symbol) && quickInfoExpression != symbol && debugger.IsStarted)
                {
                    if (DataTipsEnabled)
                    {
                        ShowDataTip(e, symbol);
                    }
                    else
                    {
                        // Without data tips the expression is evaluated in the background; marking
                        // the request handled means the value appears later through Evaluate.
                        isQuickInfo = e.Notify;
                        quickInfoExpression = symbol;
                        Evaluate(symbol);
                        e.Handled = true;
                    }
                }
                else
                {
                    DisableCodeCompletionTimer();
                }

                return true;
            }

            return base.OnNeedCompletion(e);
        }

        /// <summary>
        /// Shows datatip with the specified text.
        /// </summary>
        /// <param name="e">The event args</param>
        /// <param name="text">The text to show in datatip.</param>
        protected virtual void ShowDataTip(CodeCompletionArgs e, string text)
        {
            // A new tip is opened only when there is none, the old one is closed, or it shows
            // another expression.
            if (dataTip == null ||
                dataTip.State == DataTipState.Closed ||
                dataTip.Parameters.Expression != text)
            {
                if (dataTip != null && dataTip.State != DataTipState.Closed)
                {
                    // An open tip for another expression stays while the mouse is within 5 pixels
                    // of its screen bounds, so the pointer can move onto the tip without replacing
                    // it.
                    if (dataTip.ScreenBounds.Inflated(5).Contains(Cursor.Position))
                    {
                        return;
                    }
                }

                if (dataTip != null)
                {
                    dataTip.Close();
                }

                // The new tip's add-to-watch request is forwarded through
                // DataTip_AddWatchRequested to AddToWatchClick.
                dataTip = DataTip.Show(GetDataTipParameters(text));
                dataTip.AddWatchRequested += DataTip_AddWatchRequested;
            }
        }

        /// <summary>
        /// Creates a new instance of <see cref="DataTipShowParameters"/>.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The parameters used to show a datatip.</returns>
        protected virtual DataTipShowParameters GetDataTipParameters(string? text)
        {
            // The mouse position is snapped to the text cell under it and converted back, then
            // moved by one character width and one line height, so the tip opens just below and
            // right of that character. The Debugger! assertion relies on OnNeedCompletion having
            // checked the debugger before this is reached.
            return new DataTipShowParameters(
                this,
                Debugger!,
                text,
                TextToScreen(ScreenToText(PointToClient(Cursor.Position))) +
                new Size(Painter.FontWidth, Painter.FontHeight));
        }

        private Point GetBreakpointPosition(Breakpoint breakpoint)
        {
            var result = new Point(0, breakpoint.LineNumber - 1);

            if (Debugger != null && Debugger.Capabilities.HasFlag(DebuggerCapabilities.BreakpointUpdate))
            {
                var range = Source.LineStyles.GetLineStyle(
                        result.Y,
                        BreakpointStyle)?.Range;
                if (range != null)
                {
                    if (range.StartPoint.Y == result.Y)
                    {
                        result.X = range.StartPoint.X;
                    }
                }
            }

            return result;
        }

        private void UpdateSingleEditorDebuggingUI(IScriptDebuggerBase? debugger)
        {
            // The old controller is detached from its debugger before the reference is dropped, so
            // it stops acting on debugger events.
            if (singleEditorDebuggerUIController != null)
            {
                singleEditorDebuggerUIController.Debugger = null;
                singleEditorDebuggerUIController = null;
            }

            if (SingleEditorDebuggingUI && debugger != null)
            {
                // The container gets the debugger field, not the parameter; when reached through
                // the Debugger and SingleEditorDebuggingUI setters the two are the same.
                var container = new SingleEditorDebugEditContainer(this, this.debugger!);
                singleEditorDebuggerUIController = new DebuggerUIController(
                    this,
                    container);

                singleEditorDebuggerUIController.Debugger = debugger;
            }
            else
            {
                // Without a controller the editor draws its own breakpoint marks, and they are
                // cleared entirely when no debugger is attached.
                UpdateBreakpoints();
            }
        }

        /// <summary>
        /// Runs as async void from OnNeedCompletion; an exception from the evaluation is caught and
        /// nothing is shown.
        /// </summary>
        private async void Evaluate(string text)
        {
            ExpressionEvaluationResult result;
            try
            {
                result = await debugger!.EvaluateExpressionAsync(new ExpressionEvaluationRequest(text));
            }
            catch (Exception)
            {
                return;
            }

            if (isQuickInfo)
            {
                // Invoke runs the display on the control's thread, whatever thread the awaited
                // evaluation continued on.
                Invoke(new Action(() =>
                {
                    // A result without a value, or for an expression that is no longer pending, is
                    // dropped, so a slow answer for an older symbol never shows.
                    if (result.Result != null && result.Expression == quickInfoExpression)
                    {
                        var value = result.Result.Value;

                        isQuickInfo = false;
                        // Builds a one-item member list reading, for example, "count = 3" and
                        // passes it to base.OnNeedCompletion, bypassing this class's own
                        // quick-info handling.
                        IListMembers cc = new ListMembers();
                        var member = cc.AddListMember();
                        member.Name = string.Format("{0} = {1}", result.Expression, value);
                        quickInfoExpression = string.Empty;
                        base.OnNeedCompletion(new CodeCompletionArgs
                        {
                            Provider = cc,
                            NeedShow = true,
                        });
                    }
                }));
            }
        }

        private void Gutter_Click(object? sender, EventArgs e)
        {
            // With removeIfExists false, a click inside a statement whose start line already has a
            // breakpoint leaves that breakpoint as it is.
            ToggleBreakpoint(false);
            if (BreakpointToggle != null)
            {
                BreakpointToggle(this, EventArgs.Empty);
            }
        }

        private void DefaultMenu_Opened(object? sender, EventArgs e)
        {
            miSetNextStatement.Visible = AllowedActions.HasFlag(AllowedActions.SetNextStatement);
            miFindImplementations.Visible = AllowedActions.HasFlag(AllowedActions.FindAllImplementations);
            miFindReferences.Visible = AllowedActions.HasFlag(AllowedActions.FindAllReferences);
            miGotoDefinition.Visible = AllowedActions.HasFlag(AllowedActions.GotoDefinition);
            miToggleBreakpoint.Visible = AllowedActions.HasFlag(AllowedActions.BreakpointToggle);
        }

        /// <summary>
        /// The event arguments are passed on unchanged, but the sender becomes this editor instead
        /// of the tip.
        /// </summary>
        private void DataTip_AddWatchRequested(object? sender, AddToWatchClickEventArgs e)
        {
            if (AddToWatchClick != null)
            {
                AddToWatchClick(this, e);
            }
        }

        private void LoadFromResource()
        {
            // With DefaultMenu null, the menu items were never created, so leaving here avoids
            // using them.
            if (DefaultMenu == null)
            {
                // In Form Designer, DefaultMenu is null.

                return;
            }

            miToggleBreakpoint.Text = StringConsts.ToggleBreakpoint;
            miSetNextStatement.Text = StringConsts.SetNextStatement;
            miGotoDefinition.Text = StringConsts.GotoDefinition;
            miFindReferences.Text = StringConsts.FindReferences;
            miFindImplementations.Text = StringConsts.FindImplementations;
        }

        /// <summary>
        /// A container that holds this editor and nothing else, for the single-editor controller.
        /// Its events have empty accessors, so subscribers are never called; each file lookup
        /// returns this editor whatever the name; and CloseFile does nothing.
        /// </summary>
        private class SingleEditorDebugEditContainer : IDebugEditContainer
        {
            private IDebugEdit edit;
            private IScriptDebuggerBase debugger;

            public SingleEditorDebugEditContainer(IDebugEdit edit, IScriptDebuggerBase debugger)
            {
                this.edit = edit;
                this.debugger = debugger;
            }

            event EventHandler<DebugEditRequestedEventArgs> IDebugEditContainer.EditorRequested
            {
                add
                {
                }

                remove
                {
                }
            }

            event EventHandler<DebugEditCommandExecutedEventArgs>? IDebugEditContainer.CommandExecuted
            {
                add
                {
                }

                remove
                {
                }
            }

            /// <summary>
            /// A new one-element array is created on each read.
            /// </summary>
            IReadOnlyCollection<IDebugEdit> IDebugEditContainer.Editors => new IDebugEdit[] { edit };

            IDebugEdit IDebugEditContainer.ActiveEditor => edit;

            IScriptDebuggerBase IDebugEditContainer.Debugger
            {
                get => debugger;
                set => debugger = value;
            }

            void IDebugEditContainer.CloseFile(string fileName)
            {
            }

            /// <summary>
            /// The file name is ignored; the single editor is always the one returned.
            /// </summary>
            IDebugEdit IDebugEditContainer.TryActivateEditor(string fileName)
            {
                return edit;
            }

            IDebugEdit IDebugEditContainer.TryGetEditorByFileName(string fileName)
            {
                return edit;
            }
        }
    }
}
