/*
 * Connects a script debugger, a container of debuggable editors and an optional set of debugger
 * panels, and runs UI work on the owner control's thread. Setting Debugger or DebuggerPanels moves
 * event subscriptions from the old object to the new one and rebuilds the default command set,
 * which keeps the panels and debugger it was built with. Debugger events such as stops, resumes,
 * state changes, breakpoint changes, frame switches and errors update editor highlighting,
 * read-only state and panel contents. Panel clicks and editor commands go the other way and move
 * the caret in editors. Evaluation requests go to CommandsListener first and fall back to the
 * built-in commands, which show the evaluation dialog and add watches to the panels.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Veldevik.Common;
using Veldevik.Editor.Common;
using Veldevik.Scripter.Debugger;
using Veldevik.Scripter.Debugger.UI;
using static Veldevik.Scripter.Debugger.UI.EvaluateDialog;
using Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion;

#pragma warning disable CA1416, CA1717, SA1124, SA1615, SA1629, SA1649
// .NET 8.0 version preview

namespace Veldevik.Scripter.Integration
{
    /// <summary>
    /// Connects editors, debugger, and the debugger panels.
    /// </summary>
    public class DebuggerUIController
    {
        /// <summary>
        /// Control whose thread runs the UI updates triggered by debugger events; Invoke and
        /// BeginInvoke marshal to it.
        /// </summary>
        private readonly Control owner;
        /// <summary>
        /// Supplies editor commands and finds editors by file name; its CommandExecuted event is
        /// subscribed once, in the constructor.
        /// </summary>
        private readonly IDebugEditContainer editorContainer;
        /// <summary>
        /// Last stop location reported by the debugger; used to clear its highlighting later and
        /// handed to editors when a stack frame is switched.
        /// </summary>
        private ExecutionPosition? executionPosition;
        private IScriptDebuggerBase? debugger;
        /// <summary>
        /// Replaced whenever Debugger changes or a non-null panel set is assigned, because each
        /// command object keeps the panels and debugger it was constructed with.
        /// </summary>
        private IDebuggerUICommands defaultCommands;
        private IDebuggerPanels? debuggerPanels;
        /// <summary>
        /// Frame currently shown as switched in an editor; ClearStackFrame removes its style and
        /// resets this to null.
        /// </summary>
        private StackFrame? stackFrame;

        /// <summary>
        /// Initializes a new instance of the <see cref="DebuggerUIController"/> class.
        /// </summary>
        /// <param name="owner">An owner control.</param>
        /// <param name="editorContainer">A debuggable editors container.</param>
        /// <exception cref="ArgumentNullException"><paramref name="owner" /> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="editorContainer" /> is <see langword="null"/>.</exception>
        public DebuggerUIController(Control owner, IDebugEditContainer editorContainer)
        {
            this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
            this.editorContainer = editorContainer ?? throw new ArgumentNullException(nameof(editorContainer));
            // From here on, go to definition, find references and find implementations requests
            // from any editor in the container reach EditorContainer_CommandExecuted.
            this.editorContainer.CommandExecuted += EditorContainer_CommandExecuted;
            // The panels field is still null here and no debugger is set, so this first command
            // set has neither until one of the setters replaces it.
            defaultCommands = new DefaultDebuggerUIControllerCommands(debuggerPanels, null);
        }

        /// <summary>
        /// Gets or sets current debugger.
        /// </summary>
        /// <remarks>
        /// Setting debugger automatically sets this debugger to
        /// all debuggable editors, initialize debugger to locals pane and
        /// call stack pane.<br/>
        /// Setting debugger to <see langword="null"/> clears debugger references
        /// from all debuggable editors.
        /// </remarks>
        public IScriptDebuggerBase? Debugger
        {
            get
            {
                return debugger;
            }

            set
            {
                // Reference comparison; assigning the same debugger again does not resubscribe
                // events, rebuild commands or reload breakpoints.
                if (debugger == value)
                    return;

                var oldValue = debugger;
                debugger = value;
                // Commands are rebuilt before OnDebuggerChanged runs, so an override of that
                // method already sees DefaultCommands bound to the new debugger.
                defaultCommands = new DefaultDebuggerUIControllerCommands(debuggerPanels, debugger);
                OnDebuggerChanged(oldValue);
            }
        }

        /// <summary>
        /// Gets built-in :NET implementation of the debugging commands.
        /// </summary>
        public IDebuggerUICommands DefaultCommands => defaultCommands;

        /// <summary>
        /// Gets or sets <see cref="IDebuggerPanels"/> set.
        /// </summary>
        /// <remarks>
        /// Setting debugger panels automatically sets it to debugger.
        /// </remarks>
        public IDebuggerPanels? DebuggerPanels
        {
            get
            {
                return debuggerPanels;
            }

            set
            {
                if (debuggerPanels == value)
                    return;

                IDebuggerPanels? oldPanels = debuggerPanels;
                debuggerPanels = value;

                // Handlers come off the previous panel set first, so clicks in panels that are no
                // longer in use stop moving the editors.
                if (oldPanels is not null)
                {
                    oldPanels.CallStack.CallStackClick -= CallStack_CallStackClick;
                    oldPanels.ActivePanelsChanged -= DebuggerPanels_ActivePanelsChanged;
                    oldPanels.Locals.AddToWatchClick -= Locals_AddToWatchClick;
                    oldPanels.Errors.ErrorClick -= Errors_ErrorClick;
                    oldPanels.FindResults.FindResultClick -= FindResults_FindResultClick;
                }

                if (debuggerPanels is not null)
                {
                    debuggerPanels.CallStack.CallStackClick += CallStack_CallStackClick;
                    debuggerPanels.ActivePanelsChanged += DebuggerPanels_ActivePanelsChanged;
                    debuggerPanels.Locals.AddToWatchClick += Locals_AddToWatchClick;
                    debuggerPanels.Errors.ErrorClick += Errors_ErrorClick;
                    debuggerPanels.FindResults.FindResultClick += FindResults_FindResultClick;

                    // Only a non-null assignment rebuilds the commands; assigning null keeps the
                    // existing command object as it was.
                    defaultCommands = new DefaultDebuggerUIControllerCommands(debuggerPanels, debugger);
                }
            }
        }

        /// <summary>
        /// Gets or sets an object that can receive commands from an editor.
        /// </summary>
        public IDebuggerUICommands? CommandsListener { get; set; }

        /// <summary>
        /// Force all editors to update breakpoints.
        /// </summary>
        public void UpdateBreakpoints()
        {
            // Each editor reloads its breakpoint markers; OnDebuggerChanged calls this after every
            // debugger switch, including a switch to null.
            foreach (IDebugEdit edit in editorContainer.Editors)
            {
                edit.UpdateBreakpoints();
            }
        }

        /// <summary>
        /// A function that is called when the debugger changes.
        /// </summary>
        /// <param name="oldValue">An old value.</param>
        protected virtual void OnDebuggerChanged(IScriptDebuggerBase? oldValue)
        {
            // Handlers are removed from the old debugger first, so events it raises after the
            // switch no longer reach editors or panels.
            if (oldValue is not null)
            {
                oldValue.Breakpoints.BreakpointStateChanged -= Breakpoints_BreakpointStateChanged;
                oldValue.Breakpoints.BreakpointRemoved -= Breakpoints_BreakpointRemoved;
                oldValue.StackFrameSwitched -= Debugger_StackFrameSwitched;
                oldValue.DebuggingStarted -= Debugger_DebuggingStarted;
                oldValue.DebuggingStopped -= Debugger_DebuggingStopped;
                oldValue.StateChanged -= Debugger_StateChanged;
                oldValue.ExecutionStopped -= Debugger_ExecutionStopped;
                oldValue.ExecutionResumed -= Debugger_ExecutionResumed;
                oldValue.DebuggerErrorOccured -= Debugger_DebuggerErrorOccured;
                oldValue.BeforeContinue -= Debugger_BeforeContinue;
                oldValue.BeforeStep -= Debugger_BeforeStep;
                oldValue.BeforeStop -= Debugger_BeforeStop;

                // ScriptRun may be null, and the script error handler is attached or detached only
                // if it is present at the moment of the switch.
                if (oldValue.ScriptRun is not null)
                {
                    oldValue.ScriptRun.ScriptError -= ScriptRun_ScriptError;
                }
            }

            // Reads the property, which the setter has already updated, so this is the value just
            // assigned.
            IScriptDebuggerBase? newValue = Debugger;

            if (newValue is not null)
            {
                newValue.Breakpoints.BreakpointStateChanged += Breakpoints_BreakpointStateChanged;
                newValue.Breakpoints.BreakpointRemoved += Breakpoints_BreakpointRemoved;
                newValue.StackFrameSwitched += Debugger_StackFrameSwitched;
                newValue.DebuggingStarted += Debugger_DebuggingStarted;
                newValue.DebuggingStopped += Debugger_DebuggingStopped;
                newValue.StateChanged += Debugger_StateChanged;
                newValue.ExecutionStopped += Debugger_ExecutionStopped;
                newValue.ExecutionResumed += Debugger_ExecutionResumed;
                newValue.BeforeContinue += Debugger_BeforeContinue;
                newValue.BeforeStep += Debugger_BeforeStep;
                newValue.BeforeStop += Debugger_BeforeStop;
                newValue.DebuggerErrorOccured += Debugger_DebuggerErrorOccured;
                if (newValue.ScriptRun is not null)
                {
                    newValue.ScriptRun.ScriptError += ScriptRun_ScriptError;
                }
            }

            // Breakpoint markers are refreshed even when the new debugger is null.
            UpdateBreakpoints();
        }

        /// <summary>
        /// A function that called when debugger resumes execution.
        /// </summary>
        /// <param name="e">A debugger event arguments.</param>
        protected virtual void OnDebuggerExecutionResumed(ExecutionResumedEventArgs e)
        {
        }

        /// <summary>
        /// A function that called when debugger stops execution.
        /// </summary>
        /// <param name="e">A debugger event arguments.</param>
        protected virtual void OnDebuggerExecutionStopped(ExecutionStoppedEventArgs e)
        {
        }

        /// <summary>
        /// A function that called when debugger changes its state.
        /// </summary>
        /// <param name="e">A debugger event arguments.</param>
        protected virtual void OnDebuggerStateChanged(DebuggerStateChangedEventArgs e)
        {
        }

        /// <summary>
        /// A function that called when debugging stops before return to
        /// <see cref="DebuggerState.Idle"/>.
        /// </summary>
        /// <param name="e">An event arguments.</param>
        protected virtual void OnDebuggingStopped(DebuggingStoppedEventArgs e)
        {
        }

        /// <summary>
        /// A function that is called when an exception occurred.
        /// </summary>
        /// <param name="e">An event arguments.</param>
        protected virtual void OnException(ExecutionStoppedEventArgs e)
        {
            // The dialog text is the exception type on the first line and its message on the
            // second. Exception and debugger are dereferenced without checks because this runs
            // from the stop handler only for exception stop reasons.
            string exMessage = e.Exception!.ExceptionType + "\n" + e.Exception.Message;

            using DebuggerException dlg = new(debugger!, exMessage);

            // UnhandledException gets one title; HandledException, the only other reason that
            // leads here, gets the other.
            dlg.Text = e.StopReason == ExecutionStopReason.UnhandledException
                ? StringConsts.UnhandledException
                : StringConsts.DebuggerException;

            dlg.ExceptionEvaluationExpression =
                e.Exception.ExceptionEvaluationExpression;
            // The evaluate button goes to Dlg_OnEvaluate, which can open the evaluation dialog
            // over this one.
            dlg.OnEvaluate += Dlg_OnEvaluate;
            // Modal: OnDebuggerExecutionStopped, called after OnException by the stop handler,
            // runs only once this dialog is closed.
            dlg.ShowDialog();
        }

        private void Dlg_OnEvaluate(object? sender, EventArgs e)
        {
            // CommandsListener gets the first chance; a true result means it handled the request
            // and the built-in evaluation dialog is skipped.
            if (CommandsListener is not null &&
                CommandsListener.EvaluateCurrentException())
                return;
            defaultCommands.EvaluateCurrentException();
        }

        /// <summary>
        /// async void event handler: while a search is awaited the message loop keeps running, and
        /// the code after await resumes on the captured UI synchronization context when the event
        /// is raised on the UI thread.
        /// </summary>
        private async void EditorContainer_CommandExecuted(
            object? sender,
            DebugEditCommandExecutedEventArgs e)
        {
            switch (e.Command)
            {
                case DebugEditCommand.GotoDefinition:
                    GoToDefinition(e.DebugEdit);
                    break;
                case DebugEditCommand.FindReferences:
                    {
                        // A new list is filled by the editor's search; only its final count
                        // decides what happens next, not the returned integer.
                        IRangeList references = new RangeList();

                        await FindReferencesAsync(e.DebugEdit, references);
                        // When nothing is found the command ends without any message or
                        // navigation.
                        if (references.Count > 0)
                        {
                            if (DebuggerPanels is not null)
                            {
                                DebuggerPanels.FindResults.AddFindResults(
                                    references,
                                    false);

                                // если найдена одна ссылка то сразу туда переходим
                                if (references.Count > 1)
                                {
                                    // Two or more results stay listed in the panel and the panel
                                    // gets focus; exactly one result opens its location in the
                                    // editor straight away.
                                    DebuggerPanels.FocusPanel(DebuggerPanelKinds.FindResults);
                                }
                                else
                                {
                                    NavigateToRange(references[0] as IFileRange);
                                }
                            }
                            else
                            {
                                // Without panels the first result is opened directly, however many
                                // were found.
                                NavigateToRange(references[0] as IFileRange);
                            }
                        }
                    }

                    break;
                case DebugEditCommand.FindImplementations:
                    {
                        IRangeList references = new RangeList();

                        // Filled the same way as for references, through the editor at its current
                        // caret position.
                        await FindImplementationsAsync(e.DebugEdit, references);

                        if (references.Count > 0)
                        {
                            if (DebuggerPanels is not null)
                            {
                                DebuggerPanels.FindResults.AddFindResults(
                                    references,
                                    false);

                                // если найдена одна ссылка то сразу туда переходим
                                if (references.Count > 1)
                                {
                                    DebuggerPanels.FocusPanel(DebuggerPanelKinds.FindResults);
                                }
                                else
                                {
                                    NavigateToRange(references[0] as IFileRange);
                                }
                            }
                        }
                        else
                        {
                            // With no implementation found, the command falls back to go to
                            // definition, so the caret still lands on the symbol's declaration.
                            GoToDefinition(e.DebugEdit);
                        }
                    }

                    break;
            }
        }

        private void ScriptRun_ScriptError(
            object? sender,
            ScriptErrorEventArgs e)
        {
            // Errors are shown only through the panels, so without panels this handler does
            // nothing.
            if (debuggerPanels is null)
                return;

            if (e.Errors is not null)
            {
                // Only diagnostics of kind Error move focus to the errors panel; a result holding
                // only other kinds leaves focus where it is.
                if (e.Errors.Any(x => x.Kind == ScriptCompilationDiagnosticKind.Error))
                {
                    // The panel is focused on the owner's thread; if the owner has no handle yet,
                    // the focus change is skipped.
                    Invoke(() =>
                    {
                        debuggerPanels.FocusPanel(DebuggerPanelKinds.Errors);
                    });
                }
            }
        }

        private void Errors_ErrorClick(
            object? sender,
            ErrorClickEventArgs e)
        {
            NavigateToCompilationError(e.Error);
        }

        private void NavigateToCompilationError(ScriptCompilationDiagnostic error)
        {
            // Diagnostics without a file name are ignored.
            if (!string.IsNullOrEmpty(error.FileName))
            {
                var ed = editorContainer.TryActivateEditor(error.FileName);
                if (ed == null)
                    return;
                // The point is built as (column, line), the same order used by GoToDefinition; the
                // values are passed on without adjustment.
                ed.MakeVisible(new Point(error.Column, error.Line), true);
                ed.Focus();
            }
        }

        private void FindResults_FindResultClick(
            object? sender,
            FindResultClickEventArgs e)
        {
            NavigateToRange(e.FileRange);
        }

        private void NavigateToRange(IFileRange? range)
        {
            // Results that are not IFileRange arrive here as null from the casts in the command
            // handler and are ignored, as are ranges without a file name.
            if (range is not null && !string.IsNullOrEmpty(range.FileName))
            {
                var ed = editorContainer.TryActivateEditor(range.FileName);
                if (ed == null)
                    return;

                // The caret goes to the start of the range; the end point is not used.
                ed.MakeVisible(
                    new Point(
                        range.StartPoint.X,
                        range.StartPoint.Y),
                    true);
                ed.Focus();
            }
        }

        // локаль добавлена в watch для дебага.
        private void Locals_AddToWatchClick(
            object? sender,
            AddToWatchClickEventArgs e)
        {
            // Without panels there is no watch list to add to, so the request is dropped.
            if (DebuggerPanels is null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(e.Expression))
            {
                // An empty expression adds nothing; otherwise the watch is added and the watches
                // panel brought to the front.
                DebuggerPanels.Watches.AddWatch(
                    e.Expression,
                    true,
                    true);
                DebuggerPanels.FocusPanel(DebuggerPanelKinds.Watches);
            }
        }

        private void DebuggerPanels_ActivePanelsChanged(object? sender, EventArgs e)
        {
            // Panels that become active are filled at once instead of waiting for the next stop.
            UpdateDebugPanels();
        }

        private void Debugger_DebuggerErrorOccured(
            object? sender,
            DebuggerErrorOccuredEventArgs e)
        {
            if (debuggerPanels is null)
                return;

            // The error text is followed by a CRLF so that successive errors appear on separate
            // lines in the output log.
            Invoke(() =>
            {
                debuggerPanels.Output.CustomLog(e.Exception!.Message + "\r\n");
                debuggerPanels.FocusPanel(DebuggerPanelKinds.Output);
            });
        }

        private void Debugger_BeforeStop(
            object? sender,
            EventArgs e)
        {
            // Pending local and watch evaluations are cancelled before debugging stops; the step
            // and continue handlers below do the same.
            CancelLocalsAndWatchesEvaluation();
        }

        private void Debugger_BeforeStep(
            object? sender,
            EventArgs e)
        {
            CancelLocalsAndWatchesEvaluation();
        }

        /// <summary>
        /// async void: the before-stop, before-step and before-continue handlers return at the
        /// first await, without waiting for cancellation to finish. Locals are cancelled only while
        /// the debugger reports IsStarted, watches always.
        /// </summary>
        private async void CancelLocalsAndWatchesEvaluation()
        {
            if (DebuggerPanels is null)
                return;

            // The debugger is assumed non-null because this is reached only from the debugger's
            // own events.
            if (debugger!.IsStarted)
                await DebuggerPanels.Locals.CancelEvaluationAsync();

            await DebuggerPanels.Watches.CancelEvaluationAsync();
        }

        private void Debugger_BeforeContinue(
            object? sender,
            EventArgs e)
        {
            CancelLocalsAndWatchesEvaluation();
        }

        private async Task<int> FindReferencesAsync(
            IDebugEdit editor,
            IRangeList references)
        {
            // Searches from the editor's current position; the returned count is passed through,
            // while the caller reads the filled list.
            return await editor.FindReferencesAsync(editor.Position, references);
        }

        private async Task<int> FindImplementationsAsync(
            IDebugEdit editor,
            IRangeList references)
        {
            return await editor.FindImplementationsAsync(editor.Position, references);
        }

        /// <summary>
        /// async void, started from the command handler; the editor is dereferenced without a null
        /// check.
        /// </summary>
        private async void GoToDefinition(IDebugEdit? editor)
        {
            var loc = await editor!.FindDeclarationAsync();
            // A null location means no declaration was found, and the caret stays where it is.
            if (loc is null)
                return;
            if (!string.IsNullOrEmpty(loc.FileName))
            {
                var resultEditor = editorContainer.TryActivateEditor(loc.FileName);
                if (resultEditor is not null)
                {
                    resultEditor.MakeVisible(
                        new Point(loc.Column, loc.Line),
                        true);
                    // The word at the target is selected, which is why this path uses SelectWord
                    // instead of Focus like the other navigation helpers.
                    resultEditor.SelectWord();
                }
            }
        }

        /// <summary>
        /// Refreshes only the active panels. Call stack, locals and threads also need a started
        /// debugger, while watches are re-evaluated in any state. An exception in any step shows a
        /// message and skips the panels after it.
        /// </summary>
        private async void UpdateDebugPanels()
        {
            var panels = DebuggerPanels;
            if (panels is null)
                return;
            try
            {
                if (panels.IsPanelActive(
                    DebuggerPanelKinds.CallStack) &&
                    debugger!.IsStarted)
                {
                    CallStack stack = panels.CallStack;
                    // The default token means this request cannot be cancelled.
                    StackFramesRetrievalResult frames = await debugger!.GetStackFramesAsync(default);
                    stack.SetFrames(frames.Frames);
                }

                if (panels.IsPanelActive(
                    DebuggerPanelKinds.Locals) &&
                    debugger!.IsStarted)
                {
                    Locals locals = panels.Locals;

                    VariablesRetrievalResult variables =
                        await debugger!.GetVariablesInScopeAsync(default);
                    // Only variable names come from the debugger; the Locals panel evaluates their
                    // values itself.
                    locals.EvaluateVariables(variables.VariableNames);
                }

                if (panels.IsPanelActive(DebuggerPanelKinds.Watches))
                {
                    panels.Watches.EvaluateWatchExpressions();
                }

                // Threads are fetched only when the debugger also reports the Threads capability.
                if (panels.IsPanelActive(DebuggerPanelKinds.Threads) &&
                    debugger!.IsStarted &&
                    debugger.Capabilities.HasFlag(DebuggerCapabilities.Threads))
                {
                    Threads threads = DebuggerPanels.Threads;
                    ThreadsRetrievalResult result = await debugger!.GetThreadsAsync(default);
                    threads.SetThreads(result.Threads);
                }
            }
            catch (Exception ex)
            {
                // The whole exception, not just its message, is appended to the error text.
                MessageBoxHandler.Show(StringConsts.ErrorUpdatePanels + ex);
            }
        }

        private void CallStack_CallStackClick(
            object? sender,
            CallStackClickEventArgs e)
        {
            // Frames without a file cannot be shown, so the click is ignored.
            if (e.StackFrame is null || string.IsNullOrEmpty(e.StackFrame.File))
                return;
            var ed = editorContainer.TryActivateEditor(e.StackFrame.File);
            if (ed == null)
                return;
            if (e.StackFrame.Line.HasValue)
                ed.MakeVisible(new Point(0, (e.StackFrame.Line.Value - 1)), true);
            ed.Focus();
        }

        private void Breakpoints_BreakpointRemoved(
            object? sender,
            BreakpointEventArgs e)
        {
            // Runs on the owner's thread and only touches an editor already open for the
            // breakpoint's file; other files get their markers the next time UpdateBreakpoints
            // runs.
            Invoke(() =>
            {
                IDebugEdit? edit = TryGetEditorByFileName(e.Breakpoint.FilePath);

                if (edit is not null)
                {
                    edit.BreakpointDeleted(e.Breakpoint);
                }
            });
        }

        private void Breakpoints_BreakpointStateChanged(
            object? sender,
            BreakpointEventArgs e)
        {
            Invoke(() =>
            {
                IDebugEdit? edit = TryGetEditorByFileName(e.Breakpoint.FilePath);

                if (edit is not null)
                {
                    edit.BreakpointStateChanged(e.Breakpoint);
                }
            });
        }

        private void Debugger_DebuggingStarted(
            object? sender,
            DebuggingStartedEventArgs e)
        {
            // A new session starts with no recorded stop location.
            executionPosition = null;
        }

        /// <summary>
        /// Synchronous: waits until the action has run on the owner's thread. If the owner has no
        /// handle yet, the action is dropped.
        /// </summary>
        private void Invoke(Action action)
        {
            if (owner.IsHandleCreated)
                owner.Invoke(action);
        }

        private void BeginInvoke(Action action)
        {
            // Asynchronous: queues the action on the owner's message loop and returns at once;
            // unlike Invoke, it does not check the handle.
            owner.BeginInvoke(action);
        }

        private void Debugger_StateChanged(
            object? sender,
            DebuggerStateChangedEventArgs e)
        {
            Invoke(
                () =>
                {
                    foreach (IDebugEdit edit in editorContainer.Editors)
                    {
                        // Editors become read-only in every state other than Idle, so script text
                        // cannot be edited during a debugging session.
                        edit.ReadOnly = debugger!.State != DebuggerState.Idle;
                    }

                    OnDebuggerStateChanged(e);
                });
        }

        private void Debugger_ExecutionResumed(
            object? sender,
            ExecutionResumedEventArgs e)
        {
            Invoke(
                () =>
                {
                    // The stop highlighting is removed before an override of
                    // OnDebuggerExecutionResumed runs.
                    ClearExecutionPosition();
                    OnDebuggerExecutionResumed(e);
                });
        }

        private void Debugger_ExecutionStopped(
            object? sender,
            ExecutionStoppedEventArgs e)
        {
            // Queued rather than invoked, so the debugger's stop notification returns without
            // waiting for the panel refresh or the modal exception dialog.
            BeginInvoke(
                () =>
                {
                    // async void: the refresh runs on while the rest of this block marks the stop
                    // position and may show the exception dialog.
                    UpdateDebugPanels();

                    // Stored even when null or without a file, replacing any earlier position.
                    executionPosition = e.Position;
                    if (e.Position is not null &&
                        !string.IsNullOrEmpty(e.Position.File))
                    {
                        // Only an editor already open for the file gets the stop styling; the
                        // file's editor is then brought forward.
                        TryGetEditorByFileName(e.Position.File)?.ExecutionStopped(e.Position);
                        editorContainer.TryActivateEditor(e.Position.File);
                    }

                    if (e.StopReason == ExecutionStopReason.UnhandledException ||
                        e.StopReason == ExecutionStopReason.HandledException)
                    {
                        // Handled and unhandled exception stops both show the modal exception
                        // dialog, before an override of OnDebuggerExecutionStopped runs.
                        OnException(e);
                    }

                    OnDebuggerExecutionStopped(e);
                });
        }

        private void Debugger_DebuggingStopped(
            object? sender,
            DebuggingStoppedEventArgs e)
        {
            Invoke(
                () =>
                {
                    // Both highlights are cleared before an override of OnDebuggingStopped runs.
                    ClearExecutionPosition();
                    ClearStackFrame();
                    OnDebuggingStopped(e);
                });
        }

        private void ClearStackFrame()
        {
            // The frame style is removed through the editor for the execution position's file;
            // when no position is recorded, the frame is only forgotten.
            if (stackFrame is not null)
            {
                if (executionPosition is not null)
                {
                    var edit = TryGetEditorByFileName(
                        executionPosition.File);
                    edit?.ClearStackFrame(stackFrame);
                }

                stackFrame = null;
            }
        }

        private void ClearExecutionPosition()
        {
            // Styles are cleared through the editor for the stored position's file, and the
            // position is reset whether or not that editor is open.
            if (executionPosition is not null)
            {
                var edit = TryGetEditorByFileName(
                    executionPosition.File);
                if (edit is not null)
                {
                    edit.ClearDebugStyles(executionPosition);
                    edit.ClearDebugStyles(executionPosition);
                }

                executionPosition = null;
            }
        }

        private void Debugger_StackFrameSwitched(
            object? sender,
            StackFrameSwitchedEventArgs e)
        {
            Invoke(() =>
            {
                // Frames without a line are ignored completely, even when an error message is
                // present.
                if (!e.Frame.Line.HasValue)
                    return;
                // An empty error message means the switch succeeded: the previous frame's style is
                // removed before the new frame is stored and shown.
                if (string.IsNullOrEmpty(e.ErrorMessage))
                {
                    ClearStackFrame();
                    stackFrame = e.Frame;
                    var edit = TryGetEditorByFileName(e.Frame.File);
                    // The editor receives the current stop location as well, which may be null.
                    edit?.SwitchStackFrame(e.Frame, executionPosition);
                }
                else
                {
                    MessageBoxHandler.Show(e.ErrorMessage);
                }
            });
        }

        private IDebugEdit? TryGetEditorByFileName(string? fileName)
        {
            // Only editors the container can already find by name are returned; callers treat null
            // as nothing to update.
            return editorContainer.TryGetEditorByFileName(fileName);
        }
    }

    /// <summary>
    /// Debugging commands that show the evaluation dialog and add watches to the debugger panels.
    /// </summary>
    internal class DefaultDebuggerUIControllerCommands : DefaultDebuggerUICommands
    {
        /// <summary>
        /// May be null; then added watches are not shown anywhere.
        /// </summary>
        private IDebuggerPanels? panels;

        public DefaultDebuggerUIControllerCommands(IDebuggerPanels? panels, IScriptDebuggerBase? debugger)
            : base(debugger)
        {
            this.panels = panels;
        }

        protected override bool EvaluateCore(bool evaluateCurrentException)
        {
            // Without a debugger nothing is shown and false is returned.
            if (Debugger is null)
                return false;

            using EvaluateDialog dialog = new(
                CodeCompletionOptions.Custom(
                    (site, scriptDebugger, textBox) =>
                        new EvaluationCodeCompletionController(site, scriptDebugger, textBox)))
            {
                // The evaluation dialog works against the debugger this command set was built
                // with; its code completion uses a controller created for each site, debugger and
                // text box.
                Debugger = Debugger,
                EvaluateCurrentException = evaluateCurrentException,
            };

            // The handler stays attached only for this dialog, which is disposed when the method
            // returns.
            dialog.WatchAdded += Dialog_WatchAdded;
            dialog.ShowDialog();
            // True as soon as the dialog has been shown, whatever the user did in it.
            return true;
        }

        private void Dialog_WatchAdded(object? sender, WatchAddedEventArgs e)
        {
            if (panels is null)
                return;

            // Uses the single-argument AddWatch, unlike the three-argument call made when a local
            // is added from the locals panel.
            panels.Watches.AddWatch(e.Expression);
            panels.FocusPanel(DebuggerPanelKinds.Watches);
        }
    }
}
