/*
 * Lists and checks the instance properties and fields of CLR objects by reflection, for values the
 * IronPython member path does not handle. EvaluateMembers combines the caller's field and method
 * predicates with visibility rules derived from the allowed attributes. It then reads each
 * qualifying property getter and field into a MemberValue, properties first. HasMembers applies
 * the same visibility rules but only tests whether a member exists, without reading values. Flags
 * and attribute predicates come from MemberEvaluationService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using Microsoft.Scripting.Utils;

namespace Veldevik.Scripter.Debugger.IronPython.ExpressionEvaluation;

internal static class ReflectionMembersEvaluator
{
    public static IEnumerable<MemberValue> EvaluateMembers(object value, EvaluatedMemberAttributes allowedAttributes,
        Func<FieldInfo, bool>? fieldPredicate, Func<MethodInfo, bool>? methodPredicate)
    {
        var bindingFlags = GetBindingFlags(allowedAttributes);
        var fieldVisibilityPredicate = GetFieldVisibilityPredicate(allowedAttributes);
        bool FinalFieldPredicate(FieldInfo field)
            => (fieldPredicate == null || fieldPredicate(field)) && fieldVisibilityPredicate(field);

        var methodVisibilityPredicate = GetMethodVisibilityPredicate(allowedAttributes);
        // Properties are filtered through their getter, so the method predicate and the visibility
        // rule both apply to the getter.
        bool FinalMethodPredicate(MethodInfo method)
            => (methodPredicate == null || methodPredicate(method)) && methodVisibilityPredicate(method);

        var propertyValues = GetPropertyValues(value, bindingFlags, FinalMethodPredicate);
        var fieldValues = GetFieldValues(value, bindingFlags, FinalFieldPredicate);

        return propertyValues.Concat(fieldValues);
    }

    public static bool HasMembers(object? value, EvaluatedMemberAttributes allowedAttributes)
    {
        if (value == null)
            return false;

        // Arrays report no members here; the service lists them by element instead.
        if (value.GetType().IsArray)
            return false;

        var bindingFlags = GetBindingFlags(allowedAttributes);

        // Fields are tested before property getters, and unlike EvaluateMembers no caller
        // predicates apply.
        var visibleFields = GetFields(value, bindingFlags).Any(GetFieldVisibilityPredicate(allowedAttributes));
        if (visibleFields)
            return true;

        var publicMethods = GetPropertyGetters(value, bindingFlags).Any(GetMethodVisibilityPredicate(allowedAttributes));
        if (publicMethods)
            return true;

        return false;
    }

    private static Func<MethodInfo, bool> GetMethodVisibilityPredicate(EvaluatedMemberAttributes allowedAttributes)
    {
        var predicate = MemberEvaluationService.GetMethodPredicateForMemberAttributes(allowedAttributes);
        // Only public and protected members pass. Private, internal, private protected and
        // protected internal members are rejected before the attribute predicate is checked.
        return method
     => !method.IsPrivate && !method.IsAssembly && !method.IsFamilyAndAssembly && !method.IsFamilyOrAssembly
     && predicate(method);
    }

    private static Func<FieldInfo, bool> GetFieldVisibilityPredicate(EvaluatedMemberAttributes allowedAttributes)
    {
        var predicate = MemberEvaluationService.GetFieldPredicateForMemberAttributes(allowedAttributes);
        return field
     => !field.IsPrivate && !field.IsAssembly && !field.IsFamilyAndAssembly && !field.IsFamilyOrAssembly
     && predicate(field);
    }

    private static IEnumerable<PropertyInfo> GetProperties(object? value, BindingFlags bindingFlags)
    {
        if (value == null)
            yield break;

        // GetGetMethod with no argument returns only a public getter, so properties with a
        // non-public getter are skipped. Requiring a getter with no parameters leaves out indexers
        // such as this[int].
        var classProperties = value.GetType().GetProperties(bindingFlags | BindingFlags.FlattenHierarchy);
        foreach (var propertly in classProperties)
        {
            var getter = propertly.GetGetMethod();
            if (getter != null && !getter.GetParameters().Any())
                yield return propertly;
        }
    }

    private static BindingFlags GetBindingFlags(EvaluatedMemberAttributes allowedAttributes)
    {
        // Static is cleared, so static fields and properties are never returned, whatever the
        // attribute flags allow.
        return MemberEvaluationService.GetBindingFlagsForMemberAttributes(allowedAttributes)
            & ~BindingFlags.Static;
    }

    private static IEnumerable<MethodInfo?> GetPropertyGetters(object value, BindingFlags bindingFlags)
    {
        return GetProperties(value, bindingFlags)
            .Select(x => x.GetGetMethod());
    }

    private static MemberValue[] GetPropertyValues(object? value, BindingFlags bindingFlags, Func<MethodInfo, bool>? predicate = null)
    {
        var list = new List<MemberValue>();

        var propertyNames = new HashSet<string>();
        foreach (var propertly in GetProperties(value, bindingFlags))
        {
            var getter = propertly.GetGetMethod();
            if (predicate == null || predicate(getter!))
            {
                var name = propertly.Name;

                // The name is claimed before the getter runs, so if the first property with a name
                // throws, later ones with that name are skipped too.
                if (propertyNames.Contains(name))
                    continue;
                propertyNames.Add(name);

                try
                {
					var memberValue = new MemberValue(
                        propertly.GetValue(ReflectionUtils.IsStatic(propertly) ? null : value),
                        name,
                        propertly.PropertyType.FullName,
                        EvaluatedMemberKind.Property,
                        MemberEvaluationService.GetMethodVisibility(getter!));
                    list.Add(memberValue);
                }
                catch (Exception)
                {
                    // A property whose getter throws is left out rather than failing the whole
                    // listing.
                    continue;
                }
            }
        }

        // Returning an array means values are read once, when this method runs, not on each
        // enumeration.
        return list.ToArray();
    }

    private static IEnumerable<FieldInfo> GetFields(object? value, BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, bool includeCompilerGenerated = false)
    {
        if (value == null)
            yield break;

        var type = value.GetType();

        var fields = type.GetFields(bindingFlags | BindingFlags.FlattenHierarchy);
        foreach (var field in fields)
        {
            // Compiler-generated fields are skipped unless asked for; an auto-property's backing
            // field named "<Count>k__BackingField" contains '<', for example.
            if (!includeCompilerGenerated && IsCompilerGeneratedField(field))
                continue;

            yield return field;
        }
    }

    private static MemberValue[] GetFieldValues(object? value, BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, Func<FieldInfo, bool>? fieldPredicate = null, bool includeCompilerGenerated = false)
    {
        var list = new List<MemberValue>();
        var fields = GetFields(value, bindingFlags, includeCompilerGenerated);
        foreach (var field in fields)
        {
            // The predicate runs first, so fields it excludes are never read.
            if (fieldPredicate != null && !fieldPredicate(field))
                continue;

            try
            {
                var memberValue = new MemberValue(
                    field.GetValue(field.IsStatic ? null : value),
                    field.Name,
                    field.FieldType.FullName,
                    EvaluatedMemberKind.Field,
                    MemberEvaluationService.GetFieldVisibility(field));
                list.Add(memberValue);
            }
            catch (Exception)
            {
                // A field whose read throws is left out.
                continue;
            }
        }
        return list.ToArray();
    }

    internal static bool IsCompilerGeneratedField(FieldInfo fi)
    {
        var name = fi.Name;
        // Judges by name only: any name containing '<', '>' or '$' counts as generated.
        return name.Contains("<") || name.Contains(">") || name.Contains("$");
    }
}
