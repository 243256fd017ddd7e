// Stand-in for Veldevik.Scripter and Veldevik.Scripter.IronPython (Veldevik scripter core): the script run a debugger
// works on (its source, host engine, compile errors and output) and the IronPython host that compiles and runs it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IronPython.Hosting;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;

namespace Veldevik.Scripter
{
    public enum ScriptCompilationDiagnosticKind
    {
        Error,
        Warning,
    }

    /// <summary>An error at a place of a script; <see cref="Line"/> and <see cref="Column"/> count from 0.</summary>
    public class ScriptCompilationDiagnostic
    {
        public string FileName { get; set; }
        public int Line { get; set; }
        public int Column { get; set; }
        public string Message { get; set; }
        public ScriptCompilationDiagnosticKind Kind { get; set; }
    }

    public class ScriptErrorEventArgs : EventArgs
    {
        public ScriptErrorEventArgs(IList<ScriptCompilationDiagnostic> errors) => Errors = errors;
        public IList<ScriptCompilationDiagnostic> Errors { get; }
    }

    public class ScriptOutputEventArgs : EventArgs
    {
        public ScriptOutputEventArgs(string text) => Text = text;
        public string Text { get; }
    }

    /// <summary>The script to run: its file, and its text when it differs from the file's (e.g. being edited).</summary>
    public class ScriptSource
    {
        public string FileName { get; set; }
        public string Text { get; set; }
        public string GetText() => Text ?? File.ReadAllText(FileName);
    }

    public interface IScriptHost { }

    public interface IScriptRun
    {
        IScriptHost ScriptHost { get; }
        ScriptSource ScriptSource { get; }

        /// <summary>Raised after each compile or run with what it reported (possibly nothing).</summary>
        event EventHandler<ScriptErrorEventArgs> ScriptError;

        /// <summary>Text the script writes (raised on the script's thread).</summary>
        event EventHandler<ScriptOutputEventArgs> ScriptOutput;

        bool Compile();

        /// <summary>Runs the script on the calling thread; its errors go to <see cref="ScriptError"/>. A cancellation
        /// (<see cref="OperationCanceledException"/>) is passed on.</summary>
        bool Run();
    }

    public static class ScriptFilePathService
    {
        public static string GetRelativeFilePath(ScriptSource source, string fileName)
        {
            var dir = Path.GetDirectoryName(source?.FileName ?? string.Empty);
            return string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(fileName) || !fileName.StartsWith(dir + Path.DirectorySeparatorChar)
                ? fileName : fileName.Substring(dir.Length + 1);
        }
    }
}

namespace Veldevik.Scripter.IronPython
{
    /// <summary>An IronPython engine with frames and tracing on (what a debugger needs); sys.stdout/stderr go to <see cref="Output"/>.</summary>
    public class IronPythonScriptHost : IScriptHost
    {
        private ScriptEngine engine;

        public event EventHandler<ScriptOutputEventArgs> Output;

        public ScriptEngine Engine
        {
            get
            {
                if (engine == null)
                {
                    engine = Python.CreateEngine(new Dictionary<string, object> { ["Frames"] = true, ["Tracing"] = true });
                    var sys = Python.GetSysModule(engine);
                    sys.SetVariable("stdout", new OutputWriter(this));
                    sys.SetVariable("stderr", new OutputWriter(this));
                }

                return engine;
            }
        }

        /// <summary>The Python file object the script's print writes to.</summary>
        public class OutputWriter
        {
            private readonly IronPythonScriptHost host;

            public OutputWriter(IronPythonScriptHost host) => this.host = host;

            public void write(string text) => host.Output?.Invoke(host, new ScriptOutputEventArgs(text));

            public void flush()
            {
            }
        }
    }

    /// <summary>Compiles and runs an IronPython script file.</summary>
    public class ScriptRun : IScriptRun
    {
        private readonly IronPythonScriptHost host = new IronPythonScriptHost();

        public ScriptRun()
        {
            host.Output += (s, e) => ScriptOutput?.Invoke(this, e);
        }

        public event EventHandler<ScriptErrorEventArgs> ScriptError;
        public event EventHandler<ScriptOutputEventArgs> ScriptOutput;

        public IScriptHost ScriptHost => host;
        public ScriptSource ScriptSource { get; } = new ScriptSource();

        public bool Compile() => CompileCore() != null;

        public bool Run()
        {
            var code = CompileCore();
            if (code == null)
                return false;
            try
            {
                code.Execute(host.Engine.CreateScope());
                return true;
            }
            catch (Exception ex) when (!(ex is OperationCanceledException))
            {
                var ops = host.Engine.GetService<ExceptionOperations>();
                ops.GetExceptionMessage(ex, out string message, out _);
                var frame = ops.GetStackFrames(ex).FirstOrDefault(f => f.GetFileName() == ScriptSource.FileName);
                Report(new ScriptCompilationDiagnostic
                {
                    FileName = ScriptSource.FileName,
                    Line = Math.Max(0, (frame?.GetFileLineNumber() ?? 1) - 1),
                    Message = message,
                });
                return false;
            }
        }

        private CompiledCode CompileCore()
        {
            var errors = new ErrorSink(ScriptSource.FileName);
            var code = host.Engine.CreateScriptSourceFromString(ScriptSource.GetText(), ScriptSource.FileName, SourceCodeKind.File).Compile(errors);
            Report(errors.Errors.ToArray());
            return code;
        }

        private void Report(params ScriptCompilationDiagnostic[] errors) => ScriptError?.Invoke(this, new ScriptErrorEventArgs(errors));

        private class ErrorSink : ErrorListener
        {
            private readonly string fileName;

            public ErrorSink(string fileName) => this.fileName = fileName;

            public List<ScriptCompilationDiagnostic> Errors { get; } = new List<ScriptCompilationDiagnostic>();

            public override void ErrorReported(Microsoft.Scripting.Hosting.ScriptSource source, string message, SourceSpan span, int errorCode, Severity severity)
            {
                if (!Errors.Any(e => e.Line == span.Start.Line - 1 && e.Message == message))
                {
                    Errors.Add(new ScriptCompilationDiagnostic
                    {
                        FileName = fileName,
                        Line = span.Start.Line - 1,
                        Column = Math.Max(0, span.Start.Column - 1),
                        Message = message,
                        Kind = severity == Severity.Warning ? ScriptCompilationDiagnosticKind.Warning : ScriptCompilationDiagnosticKind.Error,
                    });
                }
            }
        }
    }
}
