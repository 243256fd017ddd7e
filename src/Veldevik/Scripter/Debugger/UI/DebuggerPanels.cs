/*
 * Provides the debugger's tool panels, each a UserControl derived from DebuggerPanel. Assigning
 * Debugger unhooks the previous debugger and calls the virtual Hook for the new one; derived
 * panels extend Hook to subscribe to their own debugger or script-run events, and their handlers
 * post the work to the UI synchronization context captured at construction. List panels build
 * ListView rows whose Tag holds the source object, and in Errors, FindResults and CallStack
 * activating a row raises a click event carrying that Tag. Locals and Watches share
 * EvaluationPanel, which recreates its tree controller whenever a debugger is hooked or unhooked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Veldevik.Common;

namespace Veldevik.Scripter.Debugger.UI
{
    /// <summary>
    /// Event data for the panel click events, carrying the Tag object of the activated row.
    /// </summary>
    public class CallStackClickEventArgs : EventArgs
    {
        public CallStackClickEventArgs(StackFrame stackFrame) => StackFrame = stackFrame;
        public StackFrame StackFrame { get; }
    }

    public class ErrorClickEventArgs : EventArgs
    {
        public ErrorClickEventArgs(ScriptCompilationDiagnostic error) => Error = error;
        public ScriptCompilationDiagnostic Error { get; }
    }

    public class FindResultClickEventArgs : EventArgs
    {
        public FindResultClickEventArgs(IFileRange fileRange) => FileRange = fileRange;
        public IFileRange FileRange { get; }
    }

    /// <summary>
    /// Base of the debugger panels: the debugger they show, and a way to update them from the debugger's thread.
    /// </summary>
    [DesignerCategory("Code")]
    public class DebuggerPanel : UserControl
    {
        /// <summary>
        /// Captured when the panel is constructed, normally on the UI thread; when there is no
        /// current context a new Windows Forms context is created.
        /// </summary>
        private readonly SynchronizationContext ui = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
        private IScriptDebuggerBase debugger;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IScriptDebuggerBase Debugger
        {
            get => debugger;
            set
            {
                // Assigning the same debugger again returns early, so handlers are never attached
                // twice; otherwise the old debugger is unhooked before the new one is hooked.
                if (debugger == value)
                    return;
                if (debugger != null)
                    Hook(debugger, false);
                debugger = value;
                if (debugger != null)
                    Hook(debugger, true);
            }
        }

        /// <summary>Subscribes to (or unsubscribes from) the debugger's events.</summary>
        protected virtual void Hook(IScriptDebuggerBase debugger, bool subscribe)
        {
            if (subscribe)
                debugger.DebuggingStopped += Debugger_DebuggingStopped;
            else
                debugger.DebuggingStopped -= Debugger_DebuggingStopped;
        }

        /// <summary>Clears what only a running script has.</summary>
        protected virtual void OnDebuggingStopped()
        {
        }

        /// <summary>
        /// Debugger events can arrive on the debugger's thread; Post queues the action to the
        /// captured context, so it runs asynchronously, after the event handler has returned.
        /// </summary>
        protected void Post(Action action) => ui.Post(_ => action(), null);

        protected static ListView MakeList(params string[] columns)
        {
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            // Width goes by column title: every column whose title equals the last one gets 400
            // pixels, the others 120.
            foreach (var c in columns)
                list.Columns.Add(c, c == columns.Last() ? 400 : 120);
            return list;
        }

        /// <summary>
        /// Stopping is marshalled to the UI context before the panel clears its state.
        /// </summary>
        private void Debugger_DebuggingStopped(object sender, DebuggingStoppedEventArgs e) => Post(OnDebuggingStopped);
    }

    /// <summary>The script's output and debugger messages.</summary>
    public class Output : DebuggerPanel
    {
        private readonly TextBox text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };

        public Output()
        {
            text.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f);
            Controls.Add(text);
        }

        /// <summary>Appends text (from any thread).</summary>
        public void CustomLog(string message) => Post(() => text.AppendText(message.Replace("\r\n", "\n").Replace("\n", Environment.NewLine)));

        protected override void Hook(IScriptDebuggerBase debugger, bool subscribe)
        {
            // Each override calls the base first so the stop handler stays attached alongside the
            // panel's own events.
            base.Hook(debugger, subscribe);
            if (subscribe)
                debugger.ScriptRun.ScriptOutput += ScriptRun_ScriptOutput;
            else
                debugger.ScriptRun.ScriptOutput -= ScriptRun_ScriptOutput;
        }

        /// <summary>
        /// Script output goes through CustomLog, which posts to the UI thread and turns CRLF and
        /// bare LF endings into Environment.NewLine; CRLF is reduced to LF first, so it is not
        /// doubled.
        /// </summary>
        private void ScriptRun_ScriptOutput(object sender, ScriptOutputEventArgs e) => CustomLog(e.Text);
    }

    /// <summary>The errors of the last compile or run; activating one raises <see cref="ErrorClick"/>.</summary>
    public class Errors : DebuggerPanel
    {
        private readonly ListView list = MakeList("Line", "File", "Description");

        public Errors()
        {
            // Activation uses the first selected row; its Tag is the diagnostic it was built from.
            list.ItemActivate += (s, e) => ErrorClick?.Invoke(this, new ErrorClickEventArgs((ScriptCompilationDiagnostic)list.SelectedItems[0].Tag));
            Controls.Add(list);
        }

        public event EventHandler<ErrorClickEventArgs> ErrorClick;

        protected override void Hook(IScriptDebuggerBase debugger, bool subscribe)
        {
            base.Hook(debugger, subscribe);
            if (subscribe)
                debugger.ScriptRun.ScriptError += ScriptRun_ScriptError;
            else
                debugger.ScriptRun.ScriptError -= ScriptRun_ScriptError;
        }

        private void ScriptRun_ScriptError(object sender, ScriptErrorEventArgs e) => Post(() =>
        {
            list.Items.Clear();
            foreach (var error in e.Errors)
                list.Items.Add(new ListViewItem(new[] { (error.Line + 1).ToString(), Path.GetFileName(error.FileName), error.Message }) { Tag = error });
        });
    }

    /// <summary>Found references; activating one raises <see cref="FindResultClick"/>.</summary>
    public class FindResults : DebuggerPanel
    {
        private readonly ListView list = MakeList("File", "Line", "Text");

        public FindResults()
        {
            list.ItemActivate += (s, e) => FindResultClick?.Invoke(this, new FindResultClickEventArgs((IFileRange)list.SelectedItems[0].Tag));
            Controls.Add(list);
        }

        public event EventHandler<FindResultClickEventArgs> FindResultClick;

        public void AddFindResults(IRangeList ranges, bool append)
        {
            // With append the new ranges follow the earlier results; otherwise they replace them.
            if (!append)
                list.Items.Clear();
            // Only file ranges are listed; the start point's Y is the zero-based line, shown
            // one-based.
            foreach (var range in ranges.OfType<IFileRange>())
                list.Items.Add(new ListViewItem(new[] { Path.GetFileName(range.FileName), (range.StartPoint.Y + 1).ToString(), range.Text }) { Tag = range });
        }
    }

    public class Threads : DebuggerPanel
    {
        private readonly ListView list = MakeList("Id", "Name");

        public Threads() => Controls.Add(list);

        public void SetThreads(IList<ThreadInfo> threads)
        {
            list.Items.Clear();
            foreach (var t in threads)
                list.Items.Add(new ListViewItem(new[] { t.Id.ToString(), t.Name }));
        }

        /// <summary>
        /// Threads and call stack exist only while a script runs, so both lists are cleared when
        /// debugging stops.
        /// </summary>
        protected override void OnDebuggingStopped() => list.Items.Clear();
    }

    /// <summary>The call stack of the stopped script; activating a frame raises <see cref="CallStackClick"/>.</summary>
    public class CallStack : DebuggerPanel
    {
        private readonly ListView list = MakeList("Name", "Line", "File");

        public CallStack()
        {
            list.ItemActivate += (s, e) => CallStackClick?.Invoke(this, new CallStackClickEventArgs((StackFrame)list.SelectedItems[0].Tag));
            Controls.Add(list);
        }

        public event EventHandler<CallStackClickEventArgs> CallStackClick;

        public void SetFrames(IList<StackFrame> frames)
        {
            list.Items.Clear();
            // A frame without a line number gets an empty Line cell.
            foreach (var f in frames)
                list.Items.Add(new ListViewItem(new[] { f.Name, f.Line?.ToString(), f.File }) { Tag = f });
        }

        protected override void OnDebuggingStopped() => list.Items.Clear();
    }

    /// <summary>Evaluated expressions shown as a tree (locals and watches).</summary>
    public abstract class EvaluationPanel : DebuggerPanel
    {
        protected EvaluationPanel()
        {
            // Tree comes from its property initializer, which runs before this constructor body,
            // so it already exists here.
            Controls.Add(Tree);
        }

        protected TreeView Tree { get; } = new TreeView { Dock = DockStyle.Fill, ShowRootLines = true, HideSelection = false };
        protected EvaluationResultsTreeController TreeController { get; private set; }

        public Task CancelEvaluationAsync() => TreeController?.CancelEvaluationAsync() ?? Task.CompletedTask;

        protected override void Hook(IScriptDebuggerBase debugger, bool subscribe)
        {
            base.Hook(debugger, subscribe);
            // The old controller is disposed on every hook, and a replacement bound to the
            // debugger's evaluator is created only when subscribing.
            TreeController?.Dispose();
            TreeController = subscribe ? new EvaluationResultsTreeController(debugger.ExpressionEvaluator, Tree, () => { }) : null;
        }

        /// <summary>
        /// Without a debugger there is no controller and the returned task is already complete. The
        /// expressions are copied with ToList, so changes to the caller's list after the call do
        /// not affect this evaluation.
        /// </summary>
        protected Task Evaluate(IEnumerable<string> expressions) =>
            TreeController?.EvaluateExpressionsAsync(expressions.ToList(), EvaluationResultsTreeControllerOptions.PreserveExpandedNodes) ?? Task.CompletedTask;
    }

    /// <summary>The variables of the current scope; "Add Watch" on one raises <see cref="AddToWatchClick"/>.</summary>
    public class Locals : EvaluationPanel
    {
        public Locals()
        {
            Tree.ContextMenuStrip = new ContextMenuStrip();
            // Add Watch acts on the selected node; a node with no evaluation result does nothing.
            Tree.ContextMenuStrip.Items.Add("Add Watch", null, (s, e) =>
            {
                var result = EvaluationResultsTreeHelper.GetResultFromNode(Tree.SelectedNode);
                if (result != null)
                    AddToWatchClick?.Invoke(this, new AddToWatchClickEventArgs { Expression = result.Expression });
            });
            // Any mouse click, including the right click that opens the menu, selects the clicked
            // node, so Add Watch uses the node under the mouse.
            Tree.NodeMouseClick += (s, e) => Tree.SelectedNode = e.Node;
        }

        public event EventHandler<AddToWatchClickEventArgs> AddToWatchClick;

        public void EvaluateVariables(IList<string> variableNames) => Evaluate(variableNames);

        protected override void OnDebuggingStopped() => Tree.Nodes.Clear();
    }

    /// <summary>Watched expressions, evaluated whenever the script stops; Delete removes the selected one.</summary>
    public class Watches : EvaluationPanel
    {
        private readonly List<string> expressions = new List<string>();

        public Watches()
        {
            Tree.KeyDown += (s, e) =>
            {
                // Only top-level nodes holding an evaluation result can be deleted; the expression
                // is removed too, so later evaluations leave it out.
                if (e.KeyCode == Keys.Delete && Tree.SelectedNode?.Parent == null && Tree.SelectedNode?.Tag is ExpressionEvaluation.EvaluationResult r)
                {
                    expressions.Remove(r.Expression);
                    Tree.SelectedNode.Remove();
                }
            };
        }

        /// <summary>Adds a watch, evaluating the watches if asked, and focuses the list if asked.</summary>
        public void AddWatch(string expression, bool evaluate = true, bool focus = false)
        {
            // Duplicates are ignored, but evaluation and focusing still happen for an expression
            // that is already watched.
            if (!expressions.Contains(expression))
                expressions.Add(expression);
            if (evaluate)
                EvaluateWatchExpressions();
            if (focus)
                Tree.Focus();
        }

        public void EvaluateWatchExpressions() => Evaluate(expressions);
    }

    /// <summary>The breakpoints; the check box enables or disables one.</summary>
    public class Breakpoints : DebuggerPanel
    {
        private readonly ListView list = MakeList("Line", "File");
        /// <summary>
        /// Set while Fill rebuilds the list: adding a checked item raises ItemChecked, and the flag
        /// keeps that from calling EnableBreakpoint on the debugger.
        /// </summary>
        private bool filling;

        public Breakpoints()
        {
            list.CheckBoxes = true;
            list.ItemChecked += (s, e) =>
            {
                if (!filling)
                    Debugger?.Breakpoints.EnableBreakpoint((Breakpoint)e.Item.Tag, e.Item.Checked);
            };
            Controls.Add(list);
        }

        protected override void Hook(IScriptDebuggerBase debugger, bool subscribe)
        {
            base.Hook(debugger, subscribe);
            if (subscribe)
            {
                debugger.Breakpoints.BreakpointStateChanged += Breakpoints_Changed;
                debugger.Breakpoints.BreakpointRemoved += Breakpoints_Changed;
            }
            else
            {
                debugger.Breakpoints.BreakpointStateChanged -= Breakpoints_Changed;
                debugger.Breakpoints.BreakpointRemoved -= Breakpoints_Changed;
            }

            // The list is rebuilt from whatever Debugger holds at that moment, on subscribe and on
            // unsubscribe alike.
            Fill();
        }

        /// <summary>
        /// Breakpoint events may come from another thread, so the rebuild is posted to the UI
        /// context.
        /// </summary>
        private void Breakpoints_Changed(object sender, BreakpointEventArgs e) => Post(Fill);

        private void Fill()
        {
            filling = true;
            list.Items.Clear();
            // Rows are sorted by file path, then by line; with no debugger the list ends up empty.
            foreach (var bp in Debugger?.Breakpoints.Breakpoints.OrderBy(b => b.FilePath).ThenBy(b => b.LineNumber) ?? Enumerable.Empty<Breakpoint>())
                list.Items.Add(new ListViewItem(new[] { bp.LineNumber.ToString(), bp.FilePath }) { Tag = bp, Checked = bp.Enabled });
            filling = false;
        }
    }
}
