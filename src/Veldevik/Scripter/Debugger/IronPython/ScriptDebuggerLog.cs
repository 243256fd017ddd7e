/*
 * Accepts debugger log messages and discards them, since Log's body is empty.
 */
namespace Veldevik.Scripter.Debugger.IronPython
{
    internal class ScriptDebuggerLog
    {
        public void Log(string message)
        {
        }
    }
}
