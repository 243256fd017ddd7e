using Veldevik.Scripter.IronPython;

namespace Veldevik.Scripter.Debugger.IronPython;

/// <summary>
/// Represents a Debugger for IronPython scripts.
/// </summary>
public interface IScriptDebugger : IScriptDebuggerBase
{
    /// <summary>
    /// Gets a script run object which is being debugged.
    /// </summary>
    IScriptRun ScriptRun { get; }

    /// <summary>
    /// Gets or sets limit on a number of nested script evaluations.
    /// </summary>
    /// <value>Number of permitted script evaluations.</value>
    int RecursionLimit { get; set; }

    /// <summary>
    /// Enables breakpoint.
    /// </summary>
    /// <param name="filePath">A path to script.</param>
    /// <param name="lineNumber">A line number in script.</param>
    /// <param name="enable"><c>true</c> to enable; otherwise,
    /// <c>false</c> to disable.</param>
    void EnableBreakpoint(
        string filePath,
        int lineNumber,
        bool enable);

    /// <summary>
    /// Adds breakpoint.
    /// </summary>
    /// <param name="filePath">A path to script.</param>
    /// <param name="lineNumber">A line number in script.</param>
    void AddBreakpoint(string filePath, int lineNumber);

    /// <summary>
    /// Removes breakpoint.
    /// </summary>
    /// <param name="filePath">A path to script.</param>
    /// <param name="lineNumber">A line number in script.</param>
    void RemoveBreakpoint(string filePath, int lineNumber);
}
