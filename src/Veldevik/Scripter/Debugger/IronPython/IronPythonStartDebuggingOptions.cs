namespace Veldevik.Scripter.Debugger.IronPython
{
    /// <summary>
    /// Represents options used to start debugging with iron python debugger.
    /// </summary>
    public class IronPythonStartDebuggingOptions : StartDebuggingOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IronPythonStartDebuggingOptions"/> class.
        /// </summary>
        public IronPythonStartDebuggingOptions()
        {
            // Inherited flags are set here too, so every instance starts with these three on, not
            // just the one from Default.
            this.BreakOnExceptions = true;
            this.DisableJustMyCode = true;
            this.DisablePythonLibraryCode = true;
        }

        /// <summary>
        /// Gets default debugger options.
        /// </summary>
        public static new IronPythonStartDebuggingOptions Default
        {
            get
            {
                // Each access builds a new instance, so a caller changing it never alters what
                // later callers get.
                return new IronPythonStartDebuggingOptions()
                {
                    BreakOnExceptions = true,
                };
            }
        }

        /// <summary>
        /// Specifies whether Python library code is disabled.
        /// </summary>
        public bool DisablePythonLibraryCode { get; set; } = true;

        /// <summary>
        /// Using this option is unsupported and will not be supported in the near future.
        /// </summary>
        public bool RunSynchronously { get; set; }

        /// <summary>
        /// Using this option is unsupported and will not be supported in the near future.
        /// </summary>
        public bool BreakOnLibraryExceptions { get; set; }
    }
}
