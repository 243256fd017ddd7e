/*
 * Lists the members of IronPython user-defined objects for the debugger by reading IronPython's
 * own debug-view types through reflection. The nested accessor resolves these once, in its static
 * constructor: a non-public Members property of UserTypeDebugView, and the Value property and
 * GetName method of the internal ObjectDebugView type. The outer methods wrap a Python object in a
 * debug view, enumerate its members and turn each one into a MemberValue. A false return from
 * either outer method means the value is not handled here, and callers then fall back to
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using IronPython.Hosting;
using IronPython.Runtime;
using IronPython.Runtime.Operations;
using IronPython.Runtime.Types;

namespace Veldevik.Scripter.Debugger.IronPython.ExpressionEvaluation;

internal static class DynamicMembersEvaluator
{
    internal static class IronPythonInternalsAccessor
    {
        private static readonly Type? ObjectDebugViewType;
        private static readonly PropertyInfo? ObjectValueProperty;
        private static readonly MethodInfo? ObjectGetNameMethod;
        private static readonly PropertyInfo? MembersProperty;

        static IronPythonInternalsAccessor()
        {
            MembersProperty = typeof(UserTypeDebugView)
                .GetProperty("Members", BindingFlags.NonPublic | BindingFlags.Instance);

            // Passing true makes GetType throw when the type is not found, so the type initializer
            // fails and any later use of this accessor throws TypeInitializationException.
            ObjectDebugViewType = typeof(Python).Assembly
                .GetType("IronPython.Runtime.ObjectDebugView", true);

            ObjectValueProperty = ObjectDebugViewType?.GetProperty("Value", BindingFlags.Instance | BindingFlags.Public);
            ObjectGetNameMethod = ObjectDebugViewType?.GetMethod("GetName", BindingFlags.Instance | BindingFlags.Public);
        }

        public static IEnumerable<object>? GetMembers(IPythonObject value)
        {
            if (MembersProperty == null)
                return null;

            var udv = new UserTypeDebugView(value);
            return (IEnumerable<object>?)MembersProperty.GetValue(udv);
        }

        public static MemberValue? GetMemberValue(object member)
        {
            // Every member gets Public visibility and the default member kind. Its type name comes
            // from the runtime type of its value, so it is null when the value is null.
            if (ObjectValueProperty == null || ObjectGetNameMethod == null)
                return null;

            var valueObtained = ObjectValueProperty.GetValue(member);
            var value = valueObtained;
            var memberName = (string?)ObjectGetNameMethod.Invoke(member, Array.Empty<object?>());
            return new MemberValue(
                value,
                memberName!,
                valueObtained?.GetType().FullName!,
                default(EvaluatedMemberKind),
                EvaluatedMemberVisibility.Public);
        }
    }

    public static bool TryCheckHasMembers(object? value, EvaluatedMemberAttributes allowedAttributes, out bool result)
    {
        result = false;

        // Only IPythonObject values are handled here; for anything else this returns false, so the
        // caller uses reflection instead.
        if (!(value is IPythonObject pythonObject))
            return false;

        // For Python objects the method always returns true. The result is true only when both
        // Property and Field are allowed and the debug view lists at least one member; allowing
        // only Property gives false.
        if (!allowedAttributes.HasFlag(EvaluatedMemberAttributes.Property)
            || !allowedAttributes.HasFlag(EvaluatedMemberAttributes.Field))
        {
            // UserTypeDebugView does not check these flag, so we
            //  assume that if value has members then they are accessible
            result = false;
        }
        else if(pythonObject is not null)
        {
            var members = IronPythonInternalsAccessor.GetMembers(pythonObject);
            result = members != null && members.Any();
        }

        return true;
    }

    public static bool TryEvaluateMembers(object? value, out IEnumerable<MemberValue>? result)
    {
        result = null;

        if (value is IPythonObject pythonObject)
        {
            var members = IronPythonInternalsAccessor.GetMembers(pythonObject);
            // A null member list, which happens when the Members property could not be resolved,
            // makes this return false so the caller falls back to reflection. Allowed attributes
            // and predicates play no part on this path.
            if (members != null)
            {
                var list = new List<MemberValue>();
                foreach (var member in members)
                {
                    var memberValue = IronPythonInternalsAccessor.GetMemberValue(member);
                    if (memberValue != null)
                        list.Add(memberValue);
                }

                result = list;
                return true;
            }
        }

        result = null;
        return false;
    }
}
