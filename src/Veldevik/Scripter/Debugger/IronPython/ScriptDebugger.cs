/*
 * Runs an IronPython script under a trace hook on its own background thread. The resume and stop
 * calls from the UI only set volatile flags or queue actions through ExecuteCommand. On the script
 * thread, OnTrace decides at each line or exception event whether to stop. Pause then records the
 * frame chain, locals and position, raises ExecutionStopped and blocks in WaitForCommand until a
 * queued action clears paused. Run resets all shared state and returns to Idle when the script
 * ends, fails or is stopped.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IronPython.Hosting;
using IronPython.Runtime;
using IronPython.Runtime.Exceptions;
using Veldevik.Common;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using Veldevik.Scripter.Debugger.IronPython.ExpressionEvaluation;
using Veldevik.Scripter.IronPython;

namespace Veldevik.Scripter.Debugger.IronPython
{
    /// <summary>
    /// Debugs an IronPython script: runs it on a worker thread with a trace hook that stops at breakpoints, steps,
    /// break requests and exceptions. While stopped the worker waits for commands (resume, evaluate) and runs them.
    /// </summary>
    public class ScriptDebugger : IScriptDebugger
    {
        /// <summary>
        /// Actions sent from other threads while paused; only the script thread takes them, in
        /// WaitForCommand.
        /// </summary>
        private readonly BlockingCollection<Action> commands = new BlockingCollection<Action>();
        /// <summary>
        /// Keyed by file name and line; a disabled breakpoint stays with false and a removed one is
        /// gone, and neither stops the script.
        /// </summary>
        private readonly ConcurrentDictionary<(string File, int Line), bool> breakpoints = new ConcurrentDictionary<(string, int), bool>();
        private readonly ScriptDebuggerLog log = new ScriptDebuggerLog();
        private readonly ScopeResolutionService scopeResolution;
        /// <summary>
        /// Kept in a field so the same delegate instance is installed by Run and handed back from
        /// every OnTrace.
        /// </summary>
        private readonly TracebackDelegate tracer;
        private ExpressionEvaluationService evaluationService;
        private StartDebuggingOptions options;
        private Thread thread;
        private DebuggerState state;
        /// <summary>
        /// Read and written from both the UI thread and the script thread.
        /// </summary>
        private volatile bool paused, stopRequested, breakRequested;
        private StepMode mode;
        /// <summary>
        /// Frame depth when the script last resumed; int.MaxValue at start makes Over stop at the
        /// first line.
        /// </summary>
        private int stepDepth;
        /// <summary>
        /// Counts pauses, so a queued resume meant for an earlier pause is dropped.
        /// </summary>
        private int pauseId;
        private TraceBackFrame frame;
        private object exception;
        private IList<StackFrame> frames = new StackFrame[0];
        private IList<string> variables = new string[0];

        public ScriptDebugger(IScriptRun scriptRun)
        {
            ScriptRun = scriptRun;
            Breakpoints = new ScriptBreakpoints(this);
            scopeResolution = new ScopeResolutionService(this);
            tracer = OnTrace;
            // The evaluation service is built on first use and reads frame and exception through
            // lambdas, so it sees their values at evaluation time.
            ExpressionEvaluator = new ExpressionEvaluator(this, () => evaluationService
                ?? (evaluationService = new ExpressionEvaluationService(scriptRun, () => frame, () => exception)));
        }

        private enum StepMode
        {
            Run,
            Into,
            Over,
            Out,
        }

        public event EventHandler<DebuggerStateChangedEventArgs> StateChanged;
        public event EventHandler<DebuggingStartedEventArgs> DebuggingStarted;
        public event EventHandler<DebuggingStoppedEventArgs> DebuggingStopped;
        public event EventHandler<ExecutionStoppedEventArgs> ExecutionStopped;
        public event EventHandler<ExecutionResumedEventArgs> ExecutionResumed;
        public event EventHandler<StackFrameSwitchedEventArgs> StackFrameSwitched;
        public event EventHandler<DebuggerErrorOccuredEventArgs> DebuggerErrorOccured;
        public event EventHandler BeforeContinue;
        public event EventHandler BeforeStep;
        public event EventHandler BeforeStop;

        public DebuggerState State => state;
        public bool IsStarted => state != DebuggerState.Idle;
        public DebuggerCapabilities Capabilities => DebuggerCapabilities.StepInto | DebuggerCapabilities.CanBreakAfterStartup | DebuggerCapabilities.Threads;
        public IScriptBreakpoints Breakpoints { get; }
        public IExpressionEvaluator ExpressionEvaluator { get; }
        public IScriptRun ScriptRun { get; }
        public ExecutionPosition ExecutionPosition { get; private set; }
        public int RecursionLimit { get; set; } = 1000;

        public void AddBreakpoint(string filePath, int lineNumber) => breakpoints[(filePath, lineNumber)] = true;

        public void RemoveBreakpoint(string filePath, int lineNumber) => breakpoints.TryRemove((filePath, lineNumber), out _);

        public void EnableBreakpoint(string filePath, int lineNumber, bool enable) => breakpoints[(filePath, lineNumber)] = enable;

        public void StartDebugging(StartDebuggingOptions options = null) => Start(StepMode.Run, options);

        public void Continue() => Resume(StepMode.Run, BeforeContinue);

        /// <summary>
        /// Before the script runs, stepping starts it in Into mode, which stops at its first line.
        /// </summary>
        public void StepInto() => StepOrStart(StepMode.Into);

        public void StepOver() => StepOrStart(StepMode.Over);

        /// <summary>
        /// StepOut and Continue do nothing unless the script is paused.
        /// </summary>
        public void StepOut() => Resume(StepMode.Out, BeforeStep);

        public void Break()
        {
            // Only sets a flag; the script stops at its next line event.
            if (state == DebuggerState.Running)
                breakRequested = true;
        }

        public void StopDebugging()
        {
            if (!IsStarted)
                return;
            BeforeStop?.Invoke(this, EventArgs.Empty);
            // A paused script is woken by the queued command and throws ScriptTerminatedException
            // back in Pause; a running one throws at its next trace event.
            stopRequested = true;
            ExecuteCommand(() => paused = false);
        }

        /// <summary>Runs <paramref name="command"/> on the script's thread while it is stopped; else right away.</summary>
        public void ExecuteCommand(Action command)
        {
            if (paused)
                commands.Add(command);
            else
                command();
        }

        /// <summary>On the script's thread: runs the commands sent to it until one resumes the script.</summary>
        public void WaitForCommand()
        {
            // Blocks in Take until an action arrives; the loop ends when an action clears paused,
            // possibly after several evaluations.
            while (paused)
                commands.Take()();
        }

        public async Task<ExpressionEvaluationResult> EvaluateExpressionAsync(ExpressionEvaluationRequest request)
        {
            var result = await ExpressionEvaluator.EvaluateExpressionAsync(request.Expression);
            // A value becomes Ok with its text; an error becomes a failure with its message, or
            // else with the expression itself.
            return new ExpressionEvaluationResult(request.Expression, result is ValueEvaluationResult value
                ? Result.Ok(value.ValueString) : Result.Fail<string>((result as ErrorEvaluationResult)?.ErrorMessage ?? result.Expression));
        }

        public Task<StackFramesRetrievalResult> GetStackFramesAsync(CancellationToken cancellationToken) =>
            Task.FromResult(new StackFramesRetrievalResult(frames));

        public Task<ThreadsRetrievalResult> GetThreadsAsync(CancellationToken cancellationToken) =>
            Task.FromResult(new ThreadsRetrievalResult(IsStarted && thread != null
                ? new[] { new ThreadInfo { Id = thread.ManagedThreadId, Name = thread.Name } } : new ThreadInfo[0]));

        public Task<VariablesRetrievalResult> GetVariablesInScopeAsync(CancellationToken cancellationToken) =>
            Task.FromResult(new VariablesRetrievalResult(variables));

        private static int Depth(TraceBackFrame f)
        {
            // Counts the frame and all its callers, e.g. a function called from module level gives
            // 2.
            int depth = 0;
            for (; f != null; f = f.f_back)
                depth++;
            return depth;
        }

        private void SetState(DebuggerState newState)
        {
            var old = state;
            state = newState;
            StateChanged?.Invoke(this, new DebuggerStateChangedEventArgs(old, newState));
        }

        private void StepOrStart(StepMode stepMode)
        {
            if (IsStarted)
                Resume(stepMode, BeforeStep);
            else
                Start(stepMode, null);
        }

        private void Start(StepMode stepMode, StartDebuggingOptions startOptions)
        {
            if (IsStarted)
                return;
            options = startOptions ?? IronPythonStartDebuggingOptions.Default;
            mode = stepMode;
            stepDepth = int.MaxValue;
            stopRequested = breakRequested = false;
            exception = null;
            SetState(DebuggerState.Startup);
            DebuggingStarted?.Invoke(this, new DebuggingStartedEventArgs());
            // Background thread, so it does not keep the process alive.
            thread = new Thread(Run) { IsBackground = true, Name = "Script" };
            thread.Start();
        }

        private void Resume(StepMode stepMode, EventHandler before)
        {
            if (!paused)
                return;
            before?.Invoke(this, EventArgs.Empty);
            int pause = pauseId;
            ExecuteCommand(() =>
            {
                // Drops the command if another pause began since it was queued, or if the script
                // is already running.
                if (pause != pauseId || !paused)
                    return;
                mode = stepMode;
                // frames.Count equals the paused frame's depth, because frames holds its whole
                // f_back chain; e.g. paused at depth 3, Over then stops at depth 3 or less, Out
                // only at 2 or less, and Into at any depth.
                stepDepth = frames.Count;
                paused = false;
                ExecutionPosition = null;
                SetState(DebuggerState.Running);
                ExecutionResumed?.Invoke(this, new ExecutionResumedEventArgs());
            });
        }

        private void Run()
        {
            var engine = ((IronPythonScriptHost)ScriptRun.ScriptHost).Engine;
            try
            {
                // Calls sys.setrecursionlimit with RecursionLimit before installing the hook, so
                // the call itself is not traced.
                engine.Operations.Invoke(Python.GetSysModule(engine).GetVariable("setrecursionlimit"), RecursionLimit);
                Python.SetTrace(engine, tracer);
                SetState(DebuggerState.Running);
                log.Log("Debugging started: " + ScriptRun.ScriptSource.FileName);
                // Blocks this thread for the whole run; all pauses happen inside this call.
                ScriptRun.Run();
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Other exceptions are reported through DebuggerErrorOccured and not rethrown.
                DebuggerErrorOccured?.Invoke(this, new DebuggerErrorOccuredEventArgs(ex));
            }
            finally
            {
                // Removes the hook and clears the pause state so a later Start begins clean; Idle
                // is set before DebuggingStopped is raised.
                Python.SetTrace(engine, null);
                paused = false;
                frame = null;
                exception = null;
                frames = new StackFrame[0];
                variables = new string[0];
                ExecutionPosition = null;
                log.Log("Debugging stopped");
                SetState(DebuggerState.Idle);
                DebuggingStopped?.Invoke(this, new DebuggingStoppedEventArgs());
            }
        }

        private TracebackDelegate OnTrace(TraceBackFrame f, string result, object payload)
        {
            // Any trace event aborts the script once a stop is requested.
            if (stopRequested)
                throw new ScriptTerminatedException();
            if (result == "line")
            {
                int depth = Depth(f);
                var at = ((string)f.f_code.co_filename, (int)f.f_lineno);
                // A break request wins over a breakpoint, which wins over a step; the step checks
                // compare the current depth with stepDepth.
                var reason = breakRequested ? ExecutionStopReason.Break
                    : breakpoints.TryGetValue(at, out bool enabled) && enabled ? ExecutionStopReason.Breakpoint
                    : mode == StepMode.Into || (mode == StepMode.Over && depth <= stepDepth) || (mode == StepMode.Out && depth < stepDepth)
                        ? ExecutionStopReason.Step : (ExecutionStopReason?)null;
                if (reason != null)
                    Pause(f, reason.Value, null);
            }
            else if (result == "exception" && options.BreakOnExceptions && payload is PythonTuple t && t[1] != exception
                && (string)f.f_code.co_filename == ScriptRun.ScriptSource.FileName)
            {
                // Remembered so the same exception object, reported again as it leaves outer
                // frames, pauses only once; only events in frames of the main script file stop.
                exception = t[1];
                var ops = ((IronPythonScriptHost)ScriptRun.ScriptHost).Engine.Operations;
                Pause(f, ExecutionStopReason.HandledException, new ExceptionInfo
                {
                    ExceptionType = ops.GetMember<string>(t[0], "__name__"),
                    Message = t[1]?.ToString(),
                    ExceptionEvaluationExpression = "$exception",
                });
            }

            // Returning the hook keeps line events coming for this frame.
            return tracer;
        }

        private void Pause(TraceBackFrame f, ExecutionStopReason reason, ExceptionInfo exceptionInfo)
        {
            frame = f;
            // Innermost frame first, so index 0 is where execution stopped.
            var list = new List<StackFrame>();
            for (var x = f; x != null; x = x.f_back)
            {
                var file = (string)x.f_code.co_filename;
                list.Add(new StackFrame { Index = list.Count, File = file, Line = (int)x.f_lineno, Name = scopeResolution.GetRelativeFilePath(file) + "!" + x.f_code.co_name });
            }

            frames = list;
            // Local names only, leaving out those that start with two underscores; empty when
            // f_locals is not a PythonDictionary.
            variables = ((f.f_locals as PythonDictionary)?.Keys ?? new object[0]).OfType<string>().Where(k => !k.StartsWith("__")).ToList();
            ExecutionPosition = new ExecutionPosition(list[0].File, list[0].Line.Value);
            // Step mode and the break request are cleared here; Resume sets the mode anew.
            mode = StepMode.Run;
            breakRequested = false;
            pauseId++;
            paused = true;
            log.Log(reason + " at " + list[0].Name + ":" + list[0].Line);
            SetState(DebuggerState.Paused);
            ExecutionStopped?.Invoke(this, new ExecutionStoppedEventArgs(ExecutionPosition, reason, exceptionInfo));
            // Blocks until a queued action resumes the script; if that action came from
            // StopDebugging, the script ends here.
            WaitForCommand();
            if (stopRequested)
                throw new ScriptTerminatedException();
        }
    }
}
