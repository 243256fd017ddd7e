using System;

#pragma warning disable SA1649
// .NET 8.0 version preview

namespace Veldevik.Scripter.Integration
{
    /// <summary>
    /// Specifies what debugger panels are exists.
    /// </summary>
    [Flags]
    public enum DebuggerPanelKinds
    {
        /// <summary>
        /// None of panels.
        /// </summary>
        None = 0,

        /// <summary>
        /// Breakpoints panel.
        /// </summary>
        Breakpoints = 1,

        /// <summary>
        /// Call stack panel.
        /// </summary>
        CallStack = 2,

        /// <summary>
        /// Local variables panel.
        /// </summary>
        Locals = 4,

        /// <summary>
        /// Watches panel.
        /// </summary>
        Watches = 8,

        /// <summary>
        /// Threads panel.
        /// </summary>
        Threads = 16,

        /// <summary>
        /// Error panel.
        /// </summary>
        Errors = 32,

        /// <summary>
        /// Output panel.
        /// </summary>
        Output = 64,

        /// <summary>
        /// Find references panel.
        /// </summary>
        FindResults = 128,

        /// <summary>
        /// All of panels.
        /// </summary>
        All = 255,
    }
}
