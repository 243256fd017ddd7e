using System;

namespace Veldevik.Scripter.Debugger.IronPython
{
    /// <summary>
    /// An exception raised when debugged script is terminated.
    /// </summary>
    public class ScriptTerminatedException : OperationCanceledException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptTerminatedException" /> class.
        /// </summary>
        public ScriptTerminatedException()
        {
        }
    }
}
