using System;

namespace Veldevik.Scripter.Integration
{
    /// <summary>
    /// An editor is needed for a file (e.g. to show where execution stopped).
    /// </summary>
    public class DebugEditRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// The file name is stored exactly as given. It is not checked for null or empty here.
        /// </summary>
        public DebugEditRequestedEventArgs(string fileName) => FileName = fileName;

        public string FileName { get; }
    }

    /// <summary>
    /// A command was given in a debuggable editor.
    /// </summary>
    public class DebugEditCommandExecutedEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are stored as given, without null checks. Handlers receive the editor that
        /// raised the command.
        /// </summary>
        public DebugEditCommandExecutedEventArgs(IDebugEdit debugEdit, DebugEditCommand command)
        {
            DebugEdit = debugEdit;
            Command = command;
        }

        public IDebugEdit DebugEdit { get; }

        public DebugEditCommand Command { get; }
    }
}
