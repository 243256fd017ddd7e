using System;

#pragma warning disable SA1649
// .NET 8.0 version preview

namespace Veldevik.Scripter.Integration
{
    /// <summary>
    /// Specifies edit operations that are permitted in specific context.
    /// </summary>
    [Flags]
    public enum AllowedActions
    {
        /// <summary>
        /// No actions are permitted.
        /// </summary>
        None = 0,

        /// <summary>
        /// Toggling breakpoints is permitted.
        /// </summary>
        BreakpointToggle = 1,

        /// <summary>
        /// Moving script run position is permitted.
        /// </summary>
        SetNextStatement = 2,

        /// <summary>
        /// Finding declaration is permitted.
        /// </summary>
        GotoDefinition = 4,

        /// <summary>
        /// Finding reference is permitted.
        /// </summary>
        FindAllReferences = 8,

        /// <summary>
        /// Finding implementations references is permitted.
        /// </summary>
        FindAllImplementations = 16,
    }
}
