/*
 * Runs small IronPython scripts under ScriptDebugger and checks where they stop, what stepping
 * does and what the evaluator returns on the stopped frame. Session wires a ScriptRun to a
 * debugger and appends the script's output to Output. ExecutionStopped events go into a blocking
 * queue that NextStop drains with a 20-second timeout, and DebuggingStopped sets an event that
 * WaitForEnd waits on. Tests add breakpoints by Session.FileName and line before StartDebugging,
 * then alternate a debugger command with NextStop. Disposing the session stops debugging.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Veldevik.Scripter.Debugger;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using Veldevik.Scripter.Debugger.IronPython;
using Veldevik.Scripter.IronPython;
using Xunit;

// The IronPython script debugger (Veldevik.Scripter.Debugger.IronPython) - breakpoints, stepping, evaluation on the stopped frame.
public class ScriptDebuggerTests
{
    /// <summary>
    /// The trailing line numbers are 1-based, as breakpoints and Position.Line use them. The loop
    /// calls add with i = 0, 1, 2, so total goes 0, 1, 3 and "3" is printed.
    /// </summary>
    private const string Script =
        "def add(a, b):\n" +        // 1
        "    c = a + b\n" +         // 2
        "    return c\n" +          // 3
        "total = 0\n" +             // 4
        "for i in range(3):\n" +    // 5
        "    total = add(total, i)\n" + // 6
        "print(total)\n";           // 7

    private sealed class Session : IDisposable
    {
        /// <summary>
        /// Queued so that a stop raised before NextStop is called is not lost.
        /// </summary>
        private readonly BlockingCollection<ExecutionStoppedEventArgs> stops = new BlockingCollection<ExecutionStoppedEventArgs>();
        private readonly ManualResetEventSlim ended = new ManualResetEventSlim();

        public Session(string code)
        {
            var run = new ScriptRun();
            // Tests pass this same path to AddBreakpoint.
            run.ScriptSource.FileName = FileName;
            run.ScriptSource.Text = code;
            // Collects every chunk the script writes, for example "3\n" from print(total).
            run.ScriptOutput += (s, e) => Output += e.Text;
            Debugger = new ScriptDebugger(run);
            Debugger.ExecutionStopped += (s, e) => stops.Add(e);
            Debugger.DebuggingStopped += (s, e) => ended.Set();
        }

        public static string FileName => Path.Combine(Path.GetTempPath(), "debugger-test.py");
        public ScriptDebugger Debugger { get; }
        public string Output { get; private set; } = string.Empty;

        public ExecutionStoppedEventArgs NextStop()
        {
            Assert.True(stops.TryTake(out var e, 20000), "the script did not stop");
            return e;
        }

        /// <summary>
        /// Blocks on the asynchronous evaluation through .Result.
        /// </summary>
        public EvaluationResult Eval(string expression) => Debugger.ExpressionEvaluator.EvaluateExpressionAsync(expression).Result;

        /// <summary>
        /// Fails the test unless the result is a value, then returns its display string.
        /// </summary>
        public string Value(string expression) => Assert.IsType<ValueEvaluationResult>(Eval(expression)).ValueString;

        public void WaitForEnd() => Assert.True(ended.Wait(20000), "the script did not end");

        /// <summary>
        /// Stopping here ends a script left paused, so one test does not leave it running into the
        /// next.
        /// </summary>
        public void Dispose() => Debugger.StopDebugging();
    }

    [Fact]
    public void BreakpointStopsAtItsLineEachTimeWithThatFramesLocals()
    {
        using (var s = new Session(Script))
        {
            s.Debugger.Breakpoints.AddBreakpoint(Session.FileName, 3);
            s.Debugger.StartDebugging();

            var stop = s.NextStop();
            Assert.Equal(ExecutionStopReason.Breakpoint, stop.StopReason);
            Assert.Equal(3, stop.Position.Line);
            Assert.Equal(new[] { "a", "b", "c" }, s.Debugger.GetVariablesInScopeAsync(default).Result.VariableNames);
            Assert.Equal(new int?[] { 3, 6 }, s.Debugger.GetStackFramesAsync(default).Result.Frames.Select(f => f.Line));

            s.Debugger.Continue();
            s.NextStop();
            Assert.Equal("1", s.Value("c"));

            // With its only breakpoint removed the loop finishes: 0 + 1 + 2 = 3 is printed as
            // "3\n".
            s.Debugger.Breakpoints.RemoveBreakpoint(s.Debugger.Breakpoints.Breakpoints.Single());
            s.Debugger.Continue();
            s.WaitForEnd();
            Assert.Equal("3\n", s.Output);
        }
    }

    [Fact]
    public void DisabledBreakpointIsPassed()
    {
        using (var s = new Session(Script))
        {
            var disabled = s.Debugger.Breakpoints.AddBreakpoint(Session.FileName, 2);
            s.Debugger.Breakpoints.EnableBreakpoint(disabled, false);
            s.Debugger.Breakpoints.AddBreakpoint(Session.FileName, 7);
            s.Debugger.StartDebugging();

            Assert.Equal(7, s.NextStop().Position.Line);
        }
    }

    [Fact]
    public void StepOverStaysInTheFrameStepIntoEntersTheCallStepOutLeavesIt()
    {
        using (var s = new Session(Script))
        {
            s.Debugger.Breakpoints.AddBreakpoint(Session.FileName, 6);
            s.Debugger.StartDebugging();
            s.NextStop();

            s.Debugger.StepOver();
            Assert.Equal(5, s.NextStop().Position.Line);
            s.Debugger.StepOver();
            Assert.Equal(6, s.NextStop().Position.Line);
            s.Debugger.StepInto();
            Assert.Equal(2, s.NextStop().Position.Line);
            s.Debugger.StepOut();
            var back = s.NextStop();
            Assert.Equal(ExecutionStopReason.Step, back.StopReason);
            Assert.Equal(5, back.Position.Line);
            Assert.Equal("1", s.Value("total"));
        }
    }

    [Fact]
    public void StepIntoOrOverBeforeStartStopsAtTheFirstLine()
    {
        foreach (Action<ScriptDebugger> step in new Action<ScriptDebugger>[] { d => d.StepInto(), d => d.StepOver() })
            using (var s = new Session(Script))
            {
                step(s.Debugger);
                Assert.Equal(4, s.NextStop().Position.Line);
                Assert.Equal(DebuggerState.Paused, s.Debugger.State);
            }
    }

    [Fact]
    public void EvaluatesExpressionsAndObjectMembersInTheStoppedFrame()
    {
        const string code = "class Scoop:\n    def __init__(self):\n        self.flavour = 'mint'\n        self.grams = 120\ns = Scoop()\nx = 2\n";
        using (var s = new Session(code))
        {
            s.Debugger.Breakpoints.AddBreakpoint(Session.FileName, 6);
            s.Debugger.StartDebugging();
            s.NextStop();

            Assert.Equal("240", s.Value("s.grams * 2"));
            // String values are displayed in double quotes.
            Assert.Equal("\"mint\"", s.Value("s.flavour"));
            Assert.True(((ValueEvaluationResult)s.Eval("s")).HasChildren);
            // The children are s's instance attributes, each carrying a full expression such as
            // "s.flavour".
            var members = s.Debugger.ExpressionEvaluator.EvaluateChildrenAsync("s").Result.Cast<ValueEvaluationResult>().ToList();
            Assert.Equal(new[] { "s.flavour", "s.grams" }, members.Select(m => m.Expression).OrderBy(x => x));
            Assert.Equal("120", members.Single(m => m.Name == "grams").ValueString);
        }
        // in a function, its own x, not the module's
        using (var s = new Session("x = 1\ndef f(x):\n    return x\nf(5)\n"))
        {
            s.Debugger.Breakpoints.AddBreakpoint(Session.FileName, 3);
            s.Debugger.StartDebugging();
            s.NextStop();
            Assert.Equal("5", s.Value("x"));
        }
    }

    [Fact]
    public void EvaluationErrorsAreResultsWithTheirMessage()
    {
        using (var s = new Session(Script))
        {
            // Before StartDebugging there is no frame, so evaluation returns an error result.
            Assert.IsType<ErrorEvaluationResult>(s.Eval("total"));     // not started: nothing to evaluate on

            s.Debugger.Breakpoints.AddBreakpoint(Session.FileName, 7);
            s.Debugger.StartDebugging();
            s.NextStop();
            // An unknown name gives an error result whose message contains that name.
            Assert.Contains("nope", Assert.IsType<ErrorEvaluationResult>(s.Eval("nope + 1")).ErrorMessage);
        }
    }

    [Fact]
    public void ExceptionStopsTheScriptWithTheExceptionToEvaluate()
    {
        using (var s = new Session("x = 1\ny = x / 0\n"))
        {
            s.Debugger.StartDebugging();

            var stop = s.NextStop();
            Assert.Equal(2, stop.Position.Line);
            Assert.Equal("ZeroDivisionError", stop.Exception.ExceptionType);
            // The evaluator accepts the stop's ExceptionEvaluationExpression, and its value names
            // the exception type.
            Assert.Contains("ZeroDivisionError", s.Value(stop.Exception.ExceptionEvaluationExpression));
        }
    }

    [Fact]
    public void ExceptionsCaughtWhileImportingArePassedOwnExceptionStopsOnce()
    {
        const string code = "from System.Text import StringBuilder\ndef check(sb):\n    raise ValueError(sb.ToString())\ncheck(StringBuilder('melted'))\n";
        using (var s = new Session(code))
        {
            s.Debugger.Breakpoints.AddBreakpoint(Session.FileName, 4);
            s.Debugger.StartDebugging();
            Assert.Equal(ExecutionStopReason.Breakpoint, s.NextStop().StopReason);

            s.Debugger.Continue();
            var stop = s.NextStop();
            Assert.Equal(3, stop.Position.Line);
            Assert.Equal("ValueError", stop.Exception.ExceptionType);
            // After that single exception stop, continuing lets the script reach its end.
            s.Debugger.Continue();
            s.WaitForEnd();
        }
    }

    [Fact]
    public void StopEndsAStoppedScript()
    {
        using (var s = new Session(Script))
        {
            s.Debugger.Breakpoints.AddBreakpoint(Session.FileName, 6);
            s.Debugger.StartDebugging();
            s.NextStop();

            s.Debugger.StopDebugging();
            s.WaitForEnd();
            Assert.False(s.Debugger.IsStarted);
            Assert.Equal(string.Empty, s.Output);
        }
    }
}
