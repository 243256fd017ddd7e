#pragma warning disable SA1649
// .NET 8.0 version preview

namespace Veldevik.Scripter.Integration
{
    /// <summary>
    /// Specifies what command was requested by debuggable editor.
    /// </summary>
    public enum DebugEditCommand
    {
        /// <summary>
        /// Find references.
        /// </summary>
        FindReferences,

        /// <summary>
        /// Find implementations.
        /// </summary>
        FindImplementations,

        /// <summary>
        /// Goto definition.
        /// </summary>
        GotoDefinition,
    }
}
