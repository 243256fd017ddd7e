namespace Veldevik.Scripter.Debugger.UI
{
    /// <summary>
    /// Provides default normal debugger user interface (UI) commands implementation.
    /// </summary>
    public class DefaultDebuggerUICommands : BaseDefaultDebuggerUICommands
    {
        /// <summary>
        /// Initializes a new instance of the <see cref=
        /// "DefaultDebuggerUICommands" /> class.
        /// </summary>
        /// <param name="debugger">Pass <see cref="IScriptDebuggerBase" />
        /// object to use with this instance.</param>
        public DefaultDebuggerUICommands(IScriptDebuggerBase? debugger)
                : base(debugger)
        {
        }

        /// <summary>
        /// Called when a debugger Evaluate Expression command should be processed.
        /// </summary>
        /// <returns>True or false.</returns>
        public override bool EvaluateExpression()
        {
            return EvaluateCore(false);
        }

        /// <summary>
        /// Called to evaluate current exception.
        /// </summary>
        /// <returns>True or false.</returns>
        public override bool EvaluateCurrentException()
        {
            // Opens the same dialog as EvaluateExpression, with EvaluateCurrentException set.
            return EvaluateCore(true);
        }

        /// <summary>
        /// Evaluates expression or opens evaluation dialog.
        /// </summary>
        /// <param name="evaluateCurrentException">True if need to show info for
        /// current exception.</param>
        /// <returns>True.</returns>
        protected virtual bool EvaluateCore(bool evaluateCurrentException)
        {
            // Without a debugger no dialog is shown. Returning false reports the command as not
            // handled.
            if (Debugger is null)
                return false;

            // The dialog gets evaluation-specific code completion. A new controller is created for
            // each (s, d, tb) the dialog passes.
            var options = EvaluateDialog.CodeCompletionOptions.Custom(
                (s, d, tb) => new Scripter.Debugger.UI.Evaluation.CodeCompletion
                    .EvaluationCodeCompletionController(s, d, tb));

            // The modal dialog is disposed when the method exits. Its result is ignored, and true
            // is returned whether the user evaluated or cancelled.
            using var evaluateDialog = new EvaluateDialog(options)
            {
                Debugger = this.Debugger,
                EvaluateCurrentException = evaluateCurrentException,
            };
            evaluateDialog.ShowDialog();
            return true;
        }
    }
}
