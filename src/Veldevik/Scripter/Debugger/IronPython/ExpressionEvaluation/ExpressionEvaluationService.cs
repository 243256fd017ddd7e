/*
 * Evaluates debugger expressions against the current IronPython frame and turns the values into
 * display results. A caller enters through EvaluateExpression or EvaluateChildren, which pass the
 * expression to a provider from EvaluationProviderFactory. The provider calls back into this class
 * through IEvaluationProviderSite to run Python eval with the frame's globals and locals, to list
 * members or array elements, and to build access expressions. Member listing tries
 * DynamicMembersEvaluator first and falls back to ReflectionMembersEvaluator. The
 * evaluationInProgress flag rejects a second evaluation while one is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Veldevik.Common;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using Veldevik.Scripter.Debugger.IronPython.ExpressionEvaluation;
using Veldevik.Scripter.IronPython;
using IronPython.Hosting;
using IronPython.Runtime.Exceptions;
using IronPython.Runtime.Operations;
using IronPython.Runtime.Types;
using Microsoft.Scripting.Hosting;

namespace Veldevik.Scripter.Debugger.IronPython.ExpressionEvaluation;

internal class ExpressionEvaluationService
    : IEvaluationProviderSite, IMemberAccessExpressionBuilder
{
	/// <summary>
	/// Globals key under which the current exception is stored, so that a rewritten "$exception"
	/// expression can refer to it.
	/// </summary>
	private const string CurrentExceptionVariableName = "__debugger_current_exception";

    private IScriptRun script;

    private readonly Func<TraceBackFrame> getCurrentFrame;
    private readonly Func<object?> getCurrentException;

    private volatile bool evaluationInProgress;
    private CancellationToken cancellationToken;

	private EvaluationProviderFactory? evaluationProviderFactory;

    public ExpressionEvaluationService(
        IScriptRun script,
        Func<TraceBackFrame> getCurrentFrame,
        Func<object?> getCurrentException)
    {
        this.script = script;
        this.getCurrentFrame = getCurrentFrame;
        this.getCurrentException = getCurrentException;
    }

	public EvaluationProviderFactory EvaluationProviderFactory
		=> evaluationProviderFactory ??= new EvaluationProviderFactory(this);

    private string NullStringValue => "null";

    /// <summary>
    /// Runs the expression with Python's eval in a fresh scope whose __locals and __globals
    /// variables are the current frame's dictionaries, so names resolve as they would at the paused
    /// line. The result is wrapped in an ObjectValue named after the rewritten expression.
    /// </summary>
    Result<DebuggerValue> IEvaluationProviderSite.EvaluateExpression(string expression)
    {
        bool isExceptionExpression = TryPreprocessExceptionEvaluationExpression(ref expression);

		var pe = ((IronPythonScriptHost)script.ScriptHost).Engine;
		ScriptScope scope = pe.CreateScope();
		var cf = getCurrentFrame();
		scope.SetVariable("__locals", cf.f_locals);
        // The exception is written into the frame's own globals dictionary, not the temporary
        // scope, so eval finds it under the replaced name; nothing here removes it afterwards.
        if (isExceptionExpression)
        {
			cf.f_globals[CurrentExceptionVariableName]
                = getCurrentException();
        }

        scope.SetVariable("__globals", cf.f_globals);
        scope.SetVariable("__expression", expression);
        var res = new ObjectValue(
            pe.Execute("eval(__expression, __globals, __locals)",
            scope), expression);

        return Result.Ok<DebuggerValue>(res);
    }

	public void EnsureAssemblyLoadedToProcess(AssemblyName assemblyName)
	{
		var scriptHost = (Veldevik.Scripter.IronPython.IronPythonScriptHost)script.ScriptHost;
		ScriptEngine engine = scriptHost.Engine;
		engine.Runtime.LoadAssembly(Assembly.Load(assemblyName));
	}

	/// <summary>
	/// Evaluates text expression.
	/// </summary>
	public EvaluationResult EvaluateExpression(string expression, CancellationToken cancellationToken)
    {
        // Rejects a nested or concurrent call while the flag is set; the flag is cleared in
        // finally on every exit path.
        if (evaluationInProgress)
        {
            throw new Exception();
        }

        evaluationInProgress = true;
        this.cancellationToken = cancellationToken;

        try
        {
            return EvaluationProviderFactory.CreateProvider(expression, default(EvaluationOptions))
                .Evaluate(expression);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Cancellation passes through unchanged, while any other failure is wrapped, so
            // callers such as ExpressionEvaluator show the wrapper's message "Cannot evaluate
            // expression." rather than the inner one.
            throw new Exception("Cannot evaluate expression.", ex);
        }
        finally
        {
            evaluationInProgress = false;
            cancellationToken = default;
        }
    }

    public IEnumerable<EvaluationResult> EvaluateChildren(string expression,
        EvaluationOptions options, CancellationToken cancellationToken)
    {
        if (evaluationInProgress)
        {
            throw new Exception();
        }

        evaluationInProgress = true;
        this.cancellationToken = cancellationToken;

        try
        {
            return EvaluationProviderFactory.CreateProvider(expression, options)
                .EvaluateChildren(expression);
        }
        finally
        {
            evaluationInProgress = false;
            cancellationToken = default;
        }
    }

    public IEnumerable<EvaluationResult> EvaluateMembersOrArrayElements(
        string expression,
        DebuggerValue valueBase,
        EvaluatedMemberAttributes allowedAttributes,
        Func<FieldInfo, bool>? fieldPredicate = null,
        Func<MethodInfo, bool>? methodPredicate = null)
    {
        var value = (ObjectValue)valueBase;
        // Arrays are shown element by element and everything else by its members. Member results
        // are built lazily, as the returned sequence is enumerated.
        if (value.IsArrayType)
        {
            return EvaluateArrayElements(expression, value);
        }

        var values = EvaluateMembers(value.Value, allowedAttributes,
            fieldPredicate, methodPredicate);
        return values.Select(x => GetEvaluationResult(expression, x));
    }

    Veldevik.Scripter.Debugger.ExpressionEvaluation.EvaluationResult
        IEvaluationProviderSite.GetExpressionEvaluationResult(
        string expression, Result<DebuggerValue> mv)
    {
        // A failed evaluation becomes an error result whose name and expression are both the
        // original text.
        if (mv.IsFailure)
            return GetErrorResult(expression, mv.ErrorMessage);
        return GetExpressionEvaluationResult(expression, mv.Value);
    }

    public Type? GetValueType(DebuggerValue valueBase)
    {
        var value = ((ObjectValue)valueBase).Value;
        return value?.GetType();
    }

    public bool HasMembers(DebuggerValue valueBase,
        EvaluatedMemberAttributes allowedAttributes)
    {
        var value = ((ObjectValue)valueBase).Value;
        if (value == null)
            return false;

        // The dynamic check answers only for Python objects; other values fall through to
        // reflection.
        if (DynamicMembersEvaluator.TryCheckHasMembers(value, allowedAttributes, out var result))
            return result;

        return ReflectionMembersEvaluator.HasMembers(value, allowedAttributes);
    }

	public string MakeArrayElementAccessExpression(string arrayExpression,
		int[] indices)
	{
		// Indices {1, 2} on "a" give "a[1,2]".
		return arrayExpression + "[" + string.Join(",", indices) + "]";
	}

	public string MakeMemberAccessExpression(string left, string right)
	{
		return left + "." + right;
	}

    string IEvaluationProviderSite.GetObjectCreationExpression(string className, string parameterList)
    {
        return className + "(" + parameterList + ")";
    }

    /// <summary>
    /// IronPython syntax allows using "$exception" variable for accessing current exception.
    /// However, this is unusual for .NET clients, so we replace "$exception" by variable name
    /// that holds current exception
    /// </summary>
    private bool TryPreprocessExceptionEvaluationExpression(ref string expression)
    {
        if(expression.Contains("$exception"))
        {
            // Every occurrence is replaced, so "$exception.args" becomes
            // "__debugger_current_exception.args".
            expression = expression.Replace("$exception", CurrentExceptionVariableName);
            return true;
        }

        return false;
    }

    private EvaluationResult GetExpressionEvaluationResult(
        string expression, DebuggerValue valueBase,
        EvaluatedMemberMetadata? metadata = null)
    {
        var value = (ObjectValue)valueBase;

        // Without metadata from the caller, the type name comes from the value's runtime type, and
        // kind and visibility take their defaults.
        metadata ??= new EvaluatedMemberMetadata(value?.Value?.GetType()?.FullName,
            default(EvaluatedMemberKind), default(EvaluatedMemberVisibility));

        // A null value is shown as "null" under the expression text and never reports children.
        if (value == null)
        {
            return new ValueEvaluationResult(expression, expression,
                metadata, NullStringValue, hasChildren: false);
        }

        return new ValueEvaluationResult(expression, value.Name,
            metadata, ObjectToString(value.Value), ValueHasChildren(value.Value));
    }

    private bool ValueHasChildren(object? value)
    {
        if (value == null)
            return false;

        var type = value.GetType();
        // Any array counts as having children, even an empty one, and primitives never do. Other
        // values are checked with HasMembers with every attribute allowed.
        return type.IsArray
            || (!type.IsPrimitive && ((IEvaluationProviderSite)this).HasMembers(
                new ObjectValue(value, null), EvaluatedMemberAttributes.All));
    }

    private string? ObjectToString(object? obj)
    {
        if (obj == null)
            return NullStringValue;

        // Null gives "null". Python objects and non-primitive CLR values are wrapped in braces, so
        // a decimal 1.5 gives "{1.5}". Strings are put in double quotes, and primitives such as 5
        // print bare.
        if (obj is IPythonObject ipo)
        {
            var str = UserTypeOps.ToStringHelper(ipo);
            return "{" + str + "}";
        }

        if (obj is string)
            return "\"" + (string)obj + "\"";

        if (!obj.GetType().IsPrimitive)
        {
            return "{" + obj?.ToString() + "}";
        }

        return obj.ToString();
    }

    private EvaluationResult GetErrorResult(string expression, string? errorMessage)
    {
        return new ErrorEvaluationResult(expression, expression, errorMessage!);
    }

    private IEnumerable<ObjectValue> GetArrayItems(ObjectValue value)
    {
        var arr = (Array)value.Value!;

        // Only single-dimension arrays are supported. Because this is an iterator, the
        // NotSupportedException surfaces when enumeration starts in EvaluateArrayElements, not at
        // the call.
        if (arr.Rank != 1)
            throw new NotSupportedException();

        for (int i = 0; i < arr.Length; i++)
        {
            yield return new ObjectValue(
                arr.GetValue(i), $"[{i}]");
        }
    }

    private IEnumerable<EvaluationResult> EvaluateArrayElements(string expression, ObjectValue value)
    {
        var items = new List<EvaluationResult>();

        var childValues = GetArrayItems(value);
        int index = 0;
        foreach (var childValue in childValues)
        {
            // Child expressions index the parent text, so "arr" gives "arr[0]" and "arr[1]", while
            // each child's display name is "[0]" or "[1]".
            var childExpression = MakeArrayElementAccessExpression(expression, new[] { index++ });
            var result = GetExpressionEvaluationResult(childExpression, childValue);

            items.Add(result);
        }

        return items;
    }

    private IEnumerable<MemberValue> EvaluateMembers(object? value, EvaluatedMemberAttributes allowedAttributes, Func<FieldInfo, bool>? fieldPredicate, Func<MethodInfo, bool>? methodPredicate)
    {
        // Python objects use the debug-view members and ignore the attribute filter and
        // predicates; reflection applies them only when that path declines.
        if (DynamicMembersEvaluator.TryEvaluateMembers(value, out var result))
            return result!;

        return ReflectionMembersEvaluator.EvaluateMembers(value, allowedAttributes,
            fieldPredicate, methodPredicate);
    }

    private EvaluationResult GetEvaluationResult(string parentExpression, MemberValue childValue)
    {
        // A child whose result cannot be built becomes an error result keyed by the parent
        // expression and the child's name, so one bad member does not abort the listing.
        try
        {
            var childExpression = MakeMemberAccessExpression(parentExpression, childValue.Name);
            var metadata = new EvaluatedMemberMetadata(childValue.TypeName,
                childValue.Kind, childValue.Visibility);
            return GetExpressionEvaluationResult(childExpression, new ObjectValue(childValue.Value, childValue.Name), metadata);
        }
        catch (Exception ex)
        {
            return new ErrorEvaluationResult(parentExpression, childValue.Name,
                ex.Message);
        }
    }
}
