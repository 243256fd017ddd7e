/*
 * Provides asynchronous expression evaluation to debugger clients by running
 * ExpressionEvaluationService calls on the debugger's command thread. Each public evaluation goes
 * through DispatchEvaluation, which queues the work with ScriptDebugger.ExecuteCommand and polls
 * for completion from the calling task. The service is obtained from the supplied factory on every
 * call. Exception evaluation, value assignment and code completion are not provided here.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using Veldevik.Scripter.Debugger.ExpressionEvaluation.CodeCompletion;

namespace Veldevik.Scripter.Debugger.IronPython.ExpressionEvaluation;

/// <summary>
/// Handles expression evaluation.
/// </summary>
/// <see cref="IExpressionEvaluator"/>
/// <seealso cref="ScriptDebugger"/>
internal class ExpressionEvaluator : IExpressionEvaluator
{
    private readonly ScriptDebugger debugger;
    private readonly Func<ExpressionEvaluationService> expressionEvaluationService;

    public ExpressionEvaluator(ScriptDebugger debugger, Func<ExpressionEvaluationService> expressionEvaluationService)
    {
        this.debugger = debugger;
        this.expressionEvaluationService = expressionEvaluationService;
    }

    public Task<EvaluationResult> EvaluateCurrentExceptionAsync(CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException();
    }

    public Task<EvaluationResult> SetExpressionValueAsync(string leftSideExpression, string rightSideExpression, CancellationToken cancellationToken)
    {
        throw new NotSupportedException();
    }

    public async Task<EvaluationResult> EvaluateExpressionAsync(string expression, CancellationToken cancellationToken = default)
    {
        // Both layers turn failures into ErrorEvaluationResult. The inner catch handles evaluation
        // errors, and the outer one also catches cancellation, the paused-state check and the
        // timeout, so this method does not throw for them.
        try
        {
            return await DispatchEvaluation(
                () =>
                {
                    try
                    {
                        return expressionEvaluationService().EvaluateExpression(expression, cancellationToken);
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        return new ErrorEvaluationResult(expression, null, ex.Message);
                    }
                });
        }
        catch(Exception ex)
        {
            return new ErrorEvaluationResult(expression, null, ex.Message);
        }
    }

    public async Task<IEnumerable<EvaluationResult>> EvaluateChildrenAsync(string expression, CancellationToken cancellationToken = default)
    {
        // Unlike EvaluateExpressionAsync, failures here, including the timeout, propagate to the
        // caller.
        return await DispatchEvaluation(() =>
            expressionEvaluationService().EvaluateChildren(expression, EvaluationOptions.DefaultOptions, cancellationToken));
    }

    /// <summary>
    /// Evaluates expression in debuggee process context.
    /// </summary>
    public async Task<T> DispatchEvaluation<T>(Func<T> func)
    {
        // The command thread writes result and exception, and this method reads them only after
        // seeing the event or giving up.
        var result = default(T);

        var evaluationCompleteEvent = new AutoResetEvent(false);
        Exception? exception = null;

        debugger.ExecuteCommand(() =>
        {
            try
            {
                // Evaluation is allowed only while the debuggee is paused; otherwise the failure
                // is captured and rethrown on the calling task.
                if (debugger.State != DebuggerState.Paused)
                    throw new Exception("Cannot evaluate expression when debuggee is running.");

                result = func();
                // Signal that evaluation is complete so other actions don't cause race conditions
                evaluationCompleteEvent.Set();
                // wait for command so process doesn't exit until communication is over
                debugger.WaitForCommand();
            }
            catch (Exception e)
            {
                exception = e;
                evaluationCompleteEvent.Set();
            }
        });

        int attempts = 0;
        // Polls without blocking: up to 99 waits of 10 ms, about one second, before the hundredth
        // check gives up.
        while (!evaluationCompleteEvent.WaitOne(0))
        {
            attempts++;
            if (attempts >= 100)
                break;
            await Task.Delay(10);
        }

        // A captured exception takes precedence over the timeout and is rethrown as is.
        if (exception != null)
            throw exception;

        if (attempts >= 100)
            throw new Exception("Expression evaluation timed out.");

        return result;
    }

    public ICodeCompletionService? GetCodeCompletionService(ExecutionPosition position, KeyConfiguration? keyConfiguration = null)
    {
        return null;
    }
}
