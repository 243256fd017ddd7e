namespace Veldevik.Scripter.Debugger.IronPython
{
    /// <summary>
    /// A set of breakpoints.
    /// </summary>
    public class ScriptBreakpoints : ScriptBreakpointsBase, IScriptBreakpoints
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptBreakpoints"/> class.
        /// </summary>
        /// <param name="debugger">
        /// Current debugger.
        /// </param>
        public ScriptBreakpoints(IScriptDebuggerBase debugger)
            : base(debugger)
        {
        }

        /// <inheritdoc/>
        protected override void EnableBreakpointInternal(Breakpoint breakpoint, bool enable)
        {
            (this.Debugger as IScriptDebugger)?.EnableBreakpoint(breakpoint.FilePath, breakpoint.LineNumber, enable);
        }

        /// <inheritdoc/>
        protected override void RemoveBreakpointInternal(Breakpoint breakpoint)
        {
            (this.Debugger as IScriptDebugger)?.RemoveBreakpoint(breakpoint.FilePath, breakpoint.LineNumber);
        }

        /// <inheritdoc/>
        protected override void AddBreakpointInternal(Breakpoint breakpoint)
        {
            (this.Debugger as IScriptDebugger)?.AddBreakpoint(breakpoint.FilePath, breakpoint.LineNumber);
        }
    }
}
