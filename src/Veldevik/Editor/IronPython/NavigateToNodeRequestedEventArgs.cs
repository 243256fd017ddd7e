namespace Veldevik.Editor.IronPython
{
    /// <summary>
    /// Provides data for the <see cref="CodeExplorer.NavigateToNodeRequested"/> event.
    /// </summary>
    public class NavigateToNodeRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// The node is stored as given with no null check; handlers must cast it themselves.
        /// </summary>
        public NavigateToNodeRequestedEventArgs(object node)
        {
            Node = node;
        }

        /// <summary>
        /// Gets a node object which is usually
        /// <see cref="Veldevik.Syntax.ISyntaxNode"/>.
        /// </summary>
        public object Node { get; }
    }
}
