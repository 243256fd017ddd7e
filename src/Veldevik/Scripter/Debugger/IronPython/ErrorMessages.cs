namespace Veldevik.Scripter.Debugger.IronPython
{
    /// <summary>
    /// Registered error messages for Debugger API methods.
    /// </summary>
    public class ErrorMessages
    {
        /// <summary>
        /// Unable to evaluate expression while running.
        /// </summary>
        public const string UnableToEvaluteExpressionWhileRunning = "Unable to evaluate expression while running.";

        /// <summary>
        /// Unable to evaluate expression: debugging not started.
        /// </summary>
        public const string UnableToEvaluteExpressionWhenNotStarted = "Unable to evaluate expression: debugging not started.";
    }
}
