/*
 * Two small immutable holders. MemberValue carries one listed member's value, name, type name,
 * kind and visibility, and ObjectValue wraps an evaluated value with its display name as a
 * DebuggerValue.
 */
using Veldevik.Scripter.Debugger.ExpressionEvaluation;

namespace Veldevik.Scripter.Debugger.IronPython.ExpressionEvaluation;

public class MemberValue(
    object? value,
    string name,
    string typeName,
    EvaluatedMemberKind kind,
    EvaluatedMemberVisibility visibility)
{
    public object? Value { get; } = value;
    public string Name { get; } = name;
    public string TypeName { get; } = typeName;
    public EvaluatedMemberKind Kind { get; } = kind;
    public EvaluatedMemberVisibility Visibility { get; } = visibility;
}

public class ObjectValue(
    object? value,
    string name)
    : DebuggerValue
{
    public object? Value { get; } = value;

    /// <summary>
    /// IsArrayType is false for a null value.
    /// </summary>
    public override bool IsArrayType => Value?.GetType().IsArray == true;
    public override string Name { get; } = name;
}
