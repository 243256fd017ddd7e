/*
 * Bit flags for the evaluation results tree controller; PreserveExpandedNodes is the only option
 * besides None.
 */
using System;

namespace Veldevik.Scripter.Debugger.UI
{
    [Flags]
    public enum EvaluationResultsTreeControllerOptions
    {
        None = 0,

        PreserveExpandedNodes = 1
    }
}
