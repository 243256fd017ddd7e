/*
 * Contract implemented by ParameterInfoToolTip: show it for one ParameterInfoSymbol at a point,
 * measure its preferred size, and close it.
 */
using System.Drawing;

using Veldevik.Scripter.Debugger.ExpressionEvaluation.CodeCompletion;

namespace Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion
{
    public interface IParameterInfoToolTip
    {
        bool Visible { get; }

        Size GetPreferredSize();

        void ShowPopup(ParameterInfoSymbol data, Point position);
        void Close();
    }
}
