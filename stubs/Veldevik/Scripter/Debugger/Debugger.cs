// Stand-in for Veldevik.Scripter.Debugger (Veldevik scripter core): the debugger model a script debugger implements
// and the debugger UI drives - states, breakpoints, positions, frames, events, and the default UI commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Veldevik.Common;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;

namespace Veldevik.Scripter.Debugger
{
    /// <summary>Debugger states; the UI parts name the same states differently, so synonyms share a value.</summary>
    public enum DebuggerState
    {
        None = 0,
        Free = None,
        Idle = None,
        Startup = 1,
        Running = 2,
        Executing = Running,
        Paused = 3,
        Break = Paused,
        CodeInView = Paused,
        Ready = Paused,
        NotResponding = 4,
        NA = NotResponding,
    }

    [Flags]
    public enum DebuggerCapabilities
    {
        None = 0,
        BreakpointUpdate = 1,
        CanBreakAfterStartup = 2,
        StepInto = 4,
        Threads = 8,
        SetValueByExpressionName = 16,
    }

    [Flags]
    public enum AllowedDebuggerCommands
    {
        None = 0,
        Start = 1,
        StartWithoutDebug = 2,
        Stop = 4,
        Break = 8,
        Compile = 16,
        StepInto = 32,
        StepOver = 64,
        StepOut = 128,
        EvaluateExpression = 256,
        RunToCursor = 512,
        All = 1023,
    }

    public static class DebuggerConsts
    {
        public const AllowedDebuggerCommands DefaultAllowedDebuggerCommands = AllowedDebuggerCommands.All;
        public const AllowedDebuggerCommands DefaultAllowedToolbarCommands = AllowedDebuggerCommands.All;
    }

    public enum ExecutionStopReason
    {
        Breakpoint,
        Step,
        Break,
        HandledException,
        UnhandledException,
    }

    public class Breakpoint
    {
        public Breakpoint(string filePath, int lineNumber)
        {
            FilePath = filePath;
            LineNumber = lineNumber;
        }

        public string FilePath { get; }

        /// <summary>Line, counting from 1.</summary>
        public int LineNumber { get; }
        public bool Enabled { get; internal set; } = true;
    }

    /// <summary>Where execution stopped; lines count from 1, columns 0 meaning the whole line.</summary>
    public class ExecutionPosition
    {
        public ExecutionPosition(string file, int line)
        {
            File = file;
            Line = StartLine = EndLine = line;
        }

        public string File { get; }
        public int Line { get; }
        public int StartLine { get; set; }
        public int EndLine { get; set; }
        public int StartColumn { get; set; }
        public int EndColumn { get; set; }
    }

    public class StackFrame
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string File { get; set; }
        public int? Line { get; set; }
    }

    public class ThreadInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>The exception execution stopped at; <see cref="ExceptionEvaluationExpression"/> evaluates to it.</summary>
    public class ExceptionInfo
    {
        public string ExceptionType { get; set; }
        public string Message { get; set; }
        public string ExceptionEvaluationExpression { get; set; }
    }

    public class DebuggerStateChangedEventArgs : EventArgs
    {
        public DebuggerStateChangedEventArgs(DebuggerState oldState, DebuggerState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public DebuggerState OldState { get; }
        public DebuggerState NewState { get; }
    }

    public class DebuggingStartedEventArgs : EventArgs { }

    public class DebuggingStoppedEventArgs : EventArgs { }

    public class ExecutionResumedEventArgs : EventArgs { }

    public class ExecutionStoppedEventArgs : EventArgs
    {
        public ExecutionStoppedEventArgs(ExecutionPosition position, ExecutionStopReason stopReason, ExceptionInfo exception = null)
        {
            Position = position;
            StopReason = stopReason;
            Exception = exception;
        }

        public ExecutionPosition Position { get; }
        public ExecutionStopReason StopReason { get; }
        public ExceptionInfo Exception { get; }
    }

    public class StackFrameSwitchedEventArgs : EventArgs
    {
        public StackFrameSwitchedEventArgs(StackFrame frame, string errorMessage = null)
        {
            Frame = frame;
            ErrorMessage = errorMessage;
        }

        public StackFrame Frame { get; }
        public string ErrorMessage { get; }
    }

    public class DebuggerErrorOccuredEventArgs : EventArgs
    {
        public DebuggerErrorOccuredEventArgs(Exception exception) => Exception = exception;
        public Exception Exception { get; }
    }

    public class BreakpointEventArgs : EventArgs
    {
        public BreakpointEventArgs(Breakpoint breakpoint) => Breakpoint = breakpoint;
        public Breakpoint Breakpoint { get; }
    }

    public class AddToWatchClickEventArgs : EventArgs
    {
        public string Expression { get; set; }
    }

    public class WatchAddedEventArgs : EventArgs
    {
        public string Expression { get; set; }
    }

    public class StackFramesRetrievalResult
    {
        public StackFramesRetrievalResult(IList<StackFrame> frames) => Frames = frames;
        public IList<StackFrame> Frames { get; }
    }

    public class ThreadsRetrievalResult
    {
        public ThreadsRetrievalResult(IList<ThreadInfo> threads) => Threads = threads;
        public IList<ThreadInfo> Threads { get; }
    }

    public class VariablesRetrievalResult
    {
        public VariablesRetrievalResult(IList<string> variableNames) => VariableNames = variableNames;
        public IList<string> VariableNames { get; }
    }

    public class ExpressionEvaluationRequest
    {
        public ExpressionEvaluationRequest(string expression) => Expression = expression;
        public string Expression { get; }
    }

    public class ExpressionEvaluationResult
    {
        public ExpressionEvaluationResult(string expression, Result<string> result)
        {
            Expression = expression;
            Result = result;
        }

        public string Expression { get; }

        /// <summary>The value as text, or the evaluation's error.</summary>
        public Result<string> Result { get; }
    }

    public class StartDebuggingOptions
    {
        public static StartDebuggingOptions Default => new StartDebuggingOptions();

        public bool BreakOnExceptions { get; set; }
        public bool DisableJustMyCode { get; set; }
    }

    public interface IScopeResolutionService
    {
        void Reset();
        string GetMethodName(string fileName, System.Drawing.Point position, IList<string> parameters, bool includeParamNames = true, bool includeParamTypes = true);
        string GetRelativeFilePath(string fileName);
        string[] GetDirectlyAvailableTypePrefixes(string fileName, System.Drawing.Point position);
        string GetEnclosingTypeName(string fileName, System.Drawing.Point position);
        string[] GetUsingStaticTypeNames(string fileName);
    }

    public interface IScriptBreakpoints
    {
        IEnumerable<Breakpoint> Breakpoints { get; }
        int UpdateCount { get; }

        event EventHandler<BreakpointEventArgs> BreakpointStateChanged;
        event EventHandler<BreakpointEventArgs> BreakpointRemoved;

        Breakpoint AddBreakpoint(string filePath, int lineNumber);
        void RemoveBreakpoint(Breakpoint breakpoint);
        void EnableBreakpoint(Breakpoint breakpoint, bool enable);
        void BeginUpdate();
        void EndUpdate();
    }

    /// <summary>The breakpoint list; a debugger hands each change on through the *Internal methods.</summary>
    public abstract class ScriptBreakpointsBase : IScriptBreakpoints
    {
        private readonly List<Breakpoint> breakpoints = new List<Breakpoint>();

        protected ScriptBreakpointsBase(IScriptDebuggerBase debugger) => Debugger = debugger;

        public event EventHandler<BreakpointEventArgs> BreakpointStateChanged;
        public event EventHandler<BreakpointEventArgs> BreakpointRemoved;

        public IScriptDebuggerBase Debugger { get; }
        public IEnumerable<Breakpoint> Breakpoints => breakpoints.ToArray();
        public int UpdateCount { get; private set; }

        public Breakpoint AddBreakpoint(string filePath, int lineNumber)
        {
            var bp = breakpoints.FirstOrDefault(b => b.FilePath == filePath && b.LineNumber == lineNumber);
            if (bp == null)
            {
                breakpoints.Add(bp = new Breakpoint(filePath, lineNumber));
                AddBreakpointInternal(bp);
            }

            BreakpointStateChanged?.Invoke(this, new BreakpointEventArgs(bp));
            return bp;
        }

        public void RemoveBreakpoint(Breakpoint breakpoint)
        {
            if (breakpoints.Remove(breakpoint))
            {
                RemoveBreakpointInternal(breakpoint);
                BreakpointRemoved?.Invoke(this, new BreakpointEventArgs(breakpoint));
            }
        }

        public void EnableBreakpoint(Breakpoint breakpoint, bool enable)
        {
            breakpoint.Enabled = enable;
            EnableBreakpointInternal(breakpoint, enable);
            BreakpointStateChanged?.Invoke(this, new BreakpointEventArgs(breakpoint));
        }

        public void BeginUpdate() => UpdateCount++;

        public void EndUpdate() => UpdateCount--;

        protected abstract void AddBreakpointInternal(Breakpoint breakpoint);
        protected abstract void RemoveBreakpointInternal(Breakpoint breakpoint);
        protected abstract void EnableBreakpointInternal(Breakpoint breakpoint, bool enable);
    }

    /// <summary>A script debugger: its state, breakpoints, evaluation, events and the commands that drive it.</summary>
    public interface IScriptDebuggerBase
    {
        DebuggerState State { get; }
        bool IsStarted { get; }
        DebuggerCapabilities Capabilities { get; }
        IScriptBreakpoints Breakpoints { get; }
        IExpressionEvaluator ExpressionEvaluator { get; }
        IScriptRun ScriptRun { get; }

        /// <summary>Where execution is stopped (null while it runs).</summary>
        ExecutionPosition ExecutionPosition { get; }

        event EventHandler<DebuggerStateChangedEventArgs> StateChanged;
        event EventHandler<DebuggingStartedEventArgs> DebuggingStarted;
        event EventHandler<DebuggingStoppedEventArgs> DebuggingStopped;
        event EventHandler<ExecutionStoppedEventArgs> ExecutionStopped;
        event EventHandler<ExecutionResumedEventArgs> ExecutionResumed;
        event EventHandler<StackFrameSwitchedEventArgs> StackFrameSwitched;
        event EventHandler<DebuggerErrorOccuredEventArgs> DebuggerErrorOccured;
        event EventHandler BeforeContinue;
        event EventHandler BeforeStep;
        event EventHandler BeforeStop;

        void StartDebugging(StartDebuggingOptions options = null);
        void StopDebugging();
        void Break();
        void Continue();
        void StepInto();
        void StepOver();
        void StepOut();

        Task<ExpressionEvaluationResult> EvaluateExpressionAsync(ExpressionEvaluationRequest request);
        Task<StackFramesRetrievalResult> GetStackFramesAsync(CancellationToken cancellationToken);
        Task<ThreadsRetrievalResult> GetThreadsAsync(CancellationToken cancellationToken);
        Task<VariablesRetrievalResult> GetVariablesInScopeAsync(CancellationToken cancellationToken);
    }

    /// <summary>The debug commands a menu or toolbar sends; each returns true when it was carried out.</summary>
    public interface IDebuggerUICommands
    {
        bool PreStartup();
        bool Start();
        bool StartWithoutDebug();
        bool Compile();
        bool Stop();
        bool Break();
        bool Continue();
        bool StepInto();
        bool StepOver();
        bool StepOut();
        bool RunToCursor();
        bool EvaluateExpression();
        bool EvaluateCurrentException();
    }

    /// <summary>The commands carried out on <see cref="Debugger"/>; showing the evaluation UI is left to derived classes.</summary>
    public class BaseDefaultDebuggerUICommands : IDebuggerUICommands
    {
        public BaseDefaultDebuggerUICommands(IScriptDebuggerBase debugger) => Debugger = debugger;

        public IScriptDebuggerBase Debugger { get; }

        /// <summary>Nothing to prepare by default.</summary>
        public virtual bool PreStartup() => false;

        public virtual bool Start() => Do(d => d.StartDebugging());

        public virtual bool StartWithoutDebug() => Do(d => Task.Run(() => d.ScriptRun.Run()));

        public virtual bool Compile() => Do(d => d.ScriptRun.Compile());

        public virtual bool Stop() => Do(d => d.StopDebugging());

        public virtual bool Break() => Do(d => d.Break());

        public virtual bool Continue() => Do(d => d.Continue());

        public virtual bool StepInto() => Do(d => d.StepInto());

        public virtual bool StepOver() => Do(d => d.StepOver());

        public virtual bool StepOut() => Do(d => d.StepOut());

        /// <summary>The cursor is the editor's: a commands listener that knows the editor runs to it.</summary>
        public virtual bool RunToCursor() => false;

        public virtual bool EvaluateExpression() => false;

        public virtual bool EvaluateCurrentException() => false;

        private bool Do(Action<IScriptDebuggerBase> action)
        {
            if (Debugger == null)
                return false;
            action(Debugger);
            return true;
        }
    }
}
