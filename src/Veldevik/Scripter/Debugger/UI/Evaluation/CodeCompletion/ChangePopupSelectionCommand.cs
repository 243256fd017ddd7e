/*
 * Commands that move the completion popup's selection by one item or one page.
 */
namespace Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion
{
    public enum ChangePopupSelectionCommand
    {
        Up,
        Down,
        PageUp,
        PageDown
    }
}
