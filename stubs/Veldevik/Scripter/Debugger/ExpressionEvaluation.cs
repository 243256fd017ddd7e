// Stand-in for Veldevik.Scripter.Debugger.ExpressionEvaluation (Veldevik scripter core): evaluation results, the
// evaluator interface, member metadata and reflection helpers, and the provider that turns a site's raw values into
// results (a value, or its members).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Veldevik.Common;
using Veldevik.Scripter.Debugger.ExpressionEvaluation.CodeCompletion;

namespace Veldevik.Scripter.Debugger.ExpressionEvaluation
{
    public abstract class EvaluationResult
    {
        protected EvaluationResult(string expression, string name)
        {
            Expression = expression;
            Name = name ?? expression;
        }

        public string Expression { get; }
        public string Name { get; }
    }

    public class ValueEvaluationResult : EvaluationResult
    {
        public ValueEvaluationResult(string expression, string name, EvaluatedMemberMetadata metadata, string valueString, bool hasChildren)
            : base(expression, name)
        {
            Metadata = metadata;
            ValueString = valueString;
            HasChildren = hasChildren;
        }

        public EvaluatedMemberMetadata Metadata { get; }
        public string ValueString { get; }
        public bool HasChildren { get; }
    }

    public class ErrorEvaluationResult : EvaluationResult
    {
        public ErrorEvaluationResult(string expression, string name, string errorMessage)
            : base(expression, name) => ErrorMessage = errorMessage;

        public string ErrorMessage { get; }
    }

    /// <summary>A node that only groups children (its expression evaluates to them).</summary>
    public class GroupEvaluationResult : EvaluationResult
    {
        public GroupEvaluationResult(string expression, string name, string tag)
            : base(expression, name) => Tag = tag;

        public string Tag { get; }
    }

    /// <summary>A value in the debugged script.</summary>
    public abstract class DebuggerValue
    {
        public abstract string Name { get; }
        public virtual bool IsArrayType => false;
    }

    [Flags]
    public enum EvaluatedMemberAttributes
    {
        None = 0,
        Field = 1,
        Property = 2,
        NonPublic = 4,
        Static = 8,
        All = Field | Property | NonPublic | Static,
    }

    public enum EvaluatedMemberKind
    {
        Field,
        Property,
    }

    public enum EvaluatedMemberVisibility
    {
        Public,
        Private,
        Protected,
        Internal,
    }

    public class EvaluatedMemberMetadata
    {
        public EvaluatedMemberMetadata(string typeName, EvaluatedMemberKind kind, EvaluatedMemberVisibility visibility)
        {
            TypeName = typeName;
            Kind = kind;
            Visibility = visibility;
        }

        public string TypeName { get; }
        public EvaluatedMemberKind Kind { get; }
        public EvaluatedMemberVisibility Visibility { get; }
    }

    public static class MemberEvaluationService
    {
        public static BindingFlags GetBindingFlagsForMemberAttributes(EvaluatedMemberAttributes attributes) =>
            BindingFlags.Instance | BindingFlags.Public |
            (attributes.HasFlag(EvaluatedMemberAttributes.NonPublic) ? BindingFlags.NonPublic : 0) |
            (attributes.HasFlag(EvaluatedMemberAttributes.Static) ? BindingFlags.Static : 0);

        public static Func<FieldInfo, bool> GetFieldPredicateForMemberAttributes(EvaluatedMemberAttributes attributes) =>
            f => attributes.HasFlag(EvaluatedMemberAttributes.Field) && (!f.IsStatic || attributes.HasFlag(EvaluatedMemberAttributes.Static));

        /// <summary>For property getters.</summary>
        public static Func<MethodInfo, bool> GetMethodPredicateForMemberAttributes(EvaluatedMemberAttributes attributes) =>
            m => attributes.HasFlag(EvaluatedMemberAttributes.Property) && (!m.IsStatic || attributes.HasFlag(EvaluatedMemberAttributes.Static));

        public static EvaluatedMemberVisibility GetFieldVisibility(FieldInfo f) =>
            f.IsPublic ? EvaluatedMemberVisibility.Public : f.IsPrivate ? EvaluatedMemberVisibility.Private :
            f.IsFamily ? EvaluatedMemberVisibility.Protected : EvaluatedMemberVisibility.Internal;

        public static EvaluatedMemberVisibility GetMethodVisibility(MethodInfo m) =>
            m.IsPublic ? EvaluatedMemberVisibility.Public : m.IsPrivate ? EvaluatedMemberVisibility.Private :
            m.IsFamily ? EvaluatedMemberVisibility.Protected : EvaluatedMemberVisibility.Internal;
    }

    public class EvaluationOptions
    {
        public static EvaluationOptions DefaultOptions => new EvaluationOptions();

        public EvaluatedMemberAttributes MemberAttributes { get; set; } = EvaluatedMemberAttributes.Field | EvaluatedMemberAttributes.Property;
    }

    public interface IMemberAccessExpressionBuilder
    {
        string MakeArrayElementAccessExpression(string arrayExpression, int[] indices);
        string MakeMemberAccessExpression(string left, string right);
    }

    /// <summary>What an evaluation provider needs from a debugger's evaluation service.</summary>
    public interface IEvaluationProviderSite
    {
        Result<DebuggerValue> EvaluateExpression(string expression);
        EvaluationResult GetExpressionEvaluationResult(string expression, Result<DebuggerValue> value);
        string GetObjectCreationExpression(string className, string parameterList);
        bool HasMembers(DebuggerValue value, EvaluatedMemberAttributes allowedAttributes);
        Type GetValueType(DebuggerValue value);
        IEnumerable<EvaluationResult> EvaluateMembersOrArrayElements(string expression, DebuggerValue value, EvaluatedMemberAttributes allowedAttributes,
            Func<FieldInfo, bool> fieldPredicate = null, Func<MethodInfo, bool> methodPredicate = null);
    }

    public class EvaluationProviderFactory
    {
        private readonly IEvaluationProviderSite site;

        public EvaluationProviderFactory(IEvaluationProviderSite site) => this.site = site;

        public EvaluationProvider CreateProvider(string expression, EvaluationOptions options) =>
            new EvaluationProvider(site, options ?? EvaluationOptions.DefaultOptions);
    }

    /// <summary>Evaluates an expression, or its children (the members or array elements of its value).</summary>
    public class EvaluationProvider
    {
        private readonly IEvaluationProviderSite site;
        private readonly EvaluationOptions options;

        public EvaluationProvider(IEvaluationProviderSite site, EvaluationOptions options)
        {
            this.site = site;
            this.options = options;
        }

        public EvaluationResult Evaluate(string expression) => site.GetExpressionEvaluationResult(expression, Value(expression));

        public IEnumerable<EvaluationResult> EvaluateChildren(string expression)
        {
            var value = Value(expression);
            if (value.IsFailure)
                return new[] { site.GetExpressionEvaluationResult(expression, value) };
            return site.EvaluateMembersOrArrayElements(expression, value.Value, options.MemberAttributes).ToList();
        }

        private Result<DebuggerValue> Value(string expression)
        {
            try
            {
                return site.EvaluateExpression(expression);
            }
            catch (Exception ex) when (!(ex is OperationCanceledException))
            {
                return Result.Fail<DebuggerValue>(ex.Message);
            }
        }
    }

    public interface IExpressionEvaluator
    {
        Task<EvaluationResult> EvaluateExpressionAsync(string expression, CancellationToken cancellationToken = default);
        Task<IEnumerable<EvaluationResult>> EvaluateChildrenAsync(string expression, CancellationToken cancellationToken = default);
        Task<EvaluationResult> SetExpressionValueAsync(string leftSideExpression, string rightSideExpression, CancellationToken cancellationToken = default);
        Task<EvaluationResult> EvaluateCurrentExceptionAsync(CancellationToken cancellationToken = default);
        ICodeCompletionService GetCodeCompletionService(ExecutionPosition position, KeyConfiguration keyConfiguration = null);
    }
}

namespace Veldevik.Scripter.Debugger.ExpressionEvaluation.CodeCompletion
{
    public enum SymbolKind
    {
        Variable,
        Field,
        Property,
        Method,
        Class,
        Module,
        Keyword,
    }

    public class SymbolDocumentation
    {
        /// <summary>The declaration, e.g. a method's signature.</summary>
        public string Definition { get; set; }
        public string Summary { get; set; }

        /// <summary>Descriptions of a method's parameters, in order.</summary>
        public IList<string> Parameters { get; set; }
    }

    public class Symbol
    {
        public Symbol(string name, SymbolKind kind, Func<SymbolDocumentation> documentation)
        {
            Name = name;
            Kind = kind;
            Documentation = new Lazy<SymbolDocumentation>(documentation);
        }

        public string Name { get; }
        public SymbolKind Kind { get; }
        public Lazy<SymbolDocumentation> Documentation { get; }
    }

    /// <summary>Keys a completion service reacts to (none are configurable here).</summary>
    public class KeyConfiguration { }

    /// <summary>Completion for an expression typed while the debugger is stopped.</summary>
    public interface ICodeCompletionService
    {
        IList<Symbol> GetCompletionSymbols(string expression, int caretPosition);

        /// <summary>Signatures of the call around the caret and the index of the parameter the caret is in.</summary>
        IList<Symbol> GetSignatures(string expression, int caretPosition, out int parameterIndex);
    }
}
