using System;
using System.Collections.Generic;

using Veldevik.Editor;
using Veldevik.Editor.Common;
using Veldevik.Scripter.Integration;
using Veldevik.Scripter.Debugger;
using Veldevik.Syntax;
using Veldevik.Scripter.Debugger.UI;
using Veldevik.Common;
using StackFrame = Veldevik.Scripter.Debugger.StackFrame;

namespace Veldevik.Scripter.Integration
{
    /// <summary>
    /// Represents interface for debug edit control.
    /// </summary>
    public interface IDebugEdit : IScriptEdit, IControl
    {
        /// <summary>
        /// Breakpoint state has been changed.
        /// </summary>
        event EventHandler? BreakpointToggle;

        /// <summary>
        /// Occurs when SetNextStatement command is called.
        /// </summary>
        event EventHandler? SetNextStatement;

        /// <summary>
        /// Occurs when GotoDefinition command is called.
        /// </summary>
        event EventHandler? GotoDefinition;

        /// <summary>
        /// Occurs when FindReferences command is called.
        /// </summary>
        event EventHandler? FindAllReferences;

        /// <summary>
        /// Occurs when FindImplementations command is called.
        /// </summary>
        event EventHandler? FindAllImplementations;

        /// <summary>
        /// Occurs when custom AddToWatchClick menu item is clicked.
        /// </summary>
        event EventHandler<AddToWatchClickEventArgs>? AddToWatchClick;

        /// <summary>
        /// Debugger managed by container.
        /// </summary>
        public IScriptDebuggerBase? Debugger { get; set; }

        /// <summary>
        /// Represents actions which available for current state.
        /// </summary>
        public AllowedActions AllowedActions { get; set; }

        /// <summary>
        /// Execution process has been stoped.
        /// </summary>
        void ExecutionStopped(ExecutionPosition executionPos);

        /// <summary>
        /// Clear all styles related to debugger.
        /// </summary>
        void ClearDebugStyles(ExecutionPosition executionPos);

        /// <summary>
        /// Clear stack frame styles.
        /// </summary>
        void ClearStackFrame(StackFrame stackFrame);

        /// <summary>
        /// The current StackFrame has been changed.
        /// </summary>
        void SwitchStackFrame(StackFrame stackFrame, ExecutionPosition executionPos);

        /// <summary>
        /// State of the given breakpoint has been changed.
        /// </summary>
        void BreakpointStateChanged(Breakpoint breakpoint);

        /// <summary>
        /// Breakpoint has been deleted.
        /// </summary>
        void BreakpointDeleted(Breakpoint breakpoint);

        /// <summary>
        /// Update all breakpoints after loading new script.
        /// </summary>
        void UpdateBreakpoints();

        /// <summary>
        /// Call localization process.
        /// </summary>
        void Localize();
    }

    /// <summary>
    /// Extends IEditorContraner for debugger purposes.
    /// </summary>
    public interface IDebugEditContainer
    {
        /// <summary>
        /// Editor control were requested for some filename.
        /// </summary>
        public event EventHandler<DebugEditRequestedEventArgs> EditorRequested;

        /// <summary>
        /// Command was requested to be applied for current editor.
        /// </summary>
        public event EventHandler<DebugEditCommandExecutedEventArgs> CommandExecuted;

        /// <summary>
        /// List of all opened IDebugEdit controls.
        /// </summary>
        public IReadOnlyCollection<IDebugEdit> Editors { get; }

        /// <summary>
        /// Current selected IDebugEdit.
        /// </summary>
        public IDebugEdit? ActiveEditor { get; }

        /// <summary>
        /// Predefined debugger.
        /// </summary>
        public IScriptDebuggerBase? Debugger { get; set; }

        /// <summary>
        /// Try to get opened IDebugEdit by filename.
        /// </summary>
        public IDebugEdit? TryGetEditorByFileName(string fileName);

        /// <summary>
        /// Try to activate tab with IDebugEdit by filename.
        /// </summary>
        public IDebugEdit? TryActivateEditor(string fileName);

        /// <summary>
        /// Try to close file if it's opened.
        /// </summary>
        public void CloseFile(string fileName);
    }

    /// <summary>
    /// Contains set of debugger panels which may be applied for application.
    /// </summary>
    public interface IDebuggerPanels
    {
        /// <summary>
        /// Some of the debug panels were opened or closed recently.
        /// </summary>
        event EventHandler? ActivePanelsChanged;

        /// <summary>
        /// Gets Output control.
        /// </summary>
        Output Output { get; }

        /// <summary>
        /// Gets Errors control.
        /// </summary>
        Errors Errors { get; }

        /// <summary>
        /// Gets Find references control.
        /// </summary>
        FindResults FindResults { get; }

        /// <summary>
        /// Gets Threads control.
        /// </summary>
        Threads Threads { get; }

        /// <summary>
        /// Gets Watches control.
        /// </summary>
        Watches Watches { get; }

        /// <summary>
        /// Gets Locals control.
        /// </summary>
        Locals Locals { get; }

        /// <summary>
        /// Gets CallStack control.
        /// </summary>
        CallStack CallStack { get; }

        /// <summary>
        /// Gets Breakpoints control.
        /// </summary>
        Breakpoints Breakpoints { get; }

        /// <summary>
        /// Gets true if the specified panel is opened.
        /// </summary>
        public bool IsPanelActive(DebuggerPanelKinds panel);

        /// <summary>
        /// Focus specified panel. Open if needed.
        /// </summary>
        public void FocusPanel(DebuggerPanelKinds panel);
    }
}
