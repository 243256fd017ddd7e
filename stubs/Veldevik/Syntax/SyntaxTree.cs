// Stand-in for Veldevik.Syntax (Veldevik editor core): syntax nodes, attributes, errors, the syntax tree,
// symbol locations and the text lines a parser works on.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Veldevik.Common;

namespace Veldevik.Syntax
{
    [Flags]
    public enum SyntaxNodeOptions
    {
        None = 0,
        IsDefinition = 1,
        IsExecutable = 2,
        IsExecutorStart = 4,
        SuppressReparsing = 8,
        SuppressHint = 16,
        IsReference = 32,
        Assigned = 64,
        Declared = 128,

        /// <summary>A node that names a symbol (a definition or a reference).</summary>
        Symbol = IsDefinition | IsReference,
    }

    public enum SyntaxErrorType
    {
        Syntax,
        Semantic,
    }

    public static class SyntaxConsts
    {
        public const string DefaultBrTag = "<br>";
        public const string DefaultBoldTag = "<b>";
        public const string DefaultBoldEndTag = "</b>";
        public const string Crlf = "\r\n";
        public const int DefaultCompletionDelay = 500;

        // Attribute names a parser marks scopes and outline text with.
        public const string BlockScope = "Block Scope";
        public const string DeclarationScope = "Declaration Scope";
        public const string DefinitionScope = "Definition Scope";
        public const string DefinitionScopeEnd = "Definition Scope End";
        public const string SuppressReparsingScope = "Suppress Reparsing Scope";
        public const string OutlineText = "Outline Text";

        // Attributes the library reads back from the nodes a parser builds.
        internal const string NameAttribute = "Name";
        internal const string DocCommentAttribute = "Doc Comment";
        internal const string FileAttribute = "File Specifier";
    }

    public interface IStringList
    {
        int Count { get; }
        string this[int index] { get; set; }
        void LoadFile(string fileName);
    }

    /// <summary>The lines of a text.</summary>
    public class StringList : List<string>, IStringList
    {
        public void LoadFile(string fileName)
        {
            Clear();
            AddRange(File.ReadAllLines(fileName));
        }
    }

    public interface ISyntaxAttribute
    {
        string Name { get; }
        Point Position { get; set; }
        object Value { get; }
    }

    public interface ISyntaxAttributes : IList<ISyntaxAttribute> { }

    public class SyntaxAttribute : ISyntaxAttribute
    {
        public SyntaxAttribute(Point position, string name, object value)
        {
            Position = position;
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public Point Position { get; set; }
        public object Value { get; }
    }

    public class SyntaxAttributes : List<ISyntaxAttribute>, ISyntaxAttributes { }

    public interface ISyntaxError
    {
        Point Position { get; set; }
        IRange Range { get; }
        string Name { get; }
        string Description { get; }
        SyntaxErrorType ErrorType { get; set; }
    }

    public class SyntaxError : ISyntaxError
    {
        public SyntaxError(Point position, string name, string description)
        {
            Name = name;
            Description = description;
            Range = new Range(position, new Point(position.X + (name?.Length ?? 0), position.Y));
        }

        public Point Position
        {
            get => Range.StartPoint;
            set => Range.StartPoint = value;
        }

        public IRange Range { get; }

        /// <summary>Text at the error.</summary>
        public string Name { get; }

        public string Description { get; }
        public SyntaxErrorType ErrorType { get; set; }
    }

    /// <summary>Where a symbol is declared.</summary>
    public class SymbolLocation
    {
        public object Symbol { get; set; }
        public string FileName { get; set; }
        public IRange Range { get; set; }

        /// <summary>The symbol is declared in source text (not in compiled code).</summary>
        public bool InSource { get; set; }

        public bool EqualsTo(SymbolLocation other) =>
            other != null && string.Equals(FileName, other.FileName, StringComparison.OrdinalIgnoreCase) &&
            Range?.StartPoint == other.Range?.StartPoint;
    }

    public interface ISyntaxNode
    {
        int NodeType { get; set; }
        string Name { get; set; }
        Point Position { get; set; }
        IRange Range { get; }
        SyntaxNodeOptions Options { get; set; }
        ISyntaxNode Parent { get; set; }
        IList<ISyntaxNode> ChildList { get; }
        int ChildCount { get; }
        bool HasChildren { get; }
        int Index { get; }
        IList<ISyntaxError> Errors { get; }

        void AddChild(ISyntaxNode node);
        void InsertChild(ISyntaxNode node, IComparer<ISyntaxNode> comparer);
        ISyntaxNode FindNode(int nodeType);
        void AddAttribute(ISyntaxAttribute attribute);
        void AddAttributes(ISyntaxAttributes attributes);
        ISyntaxAttribute FindAttribute(string name);
        void AddError(ISyntaxError error);
        Point GetNamePosition();
        IRange GetNameRange();
        string GetReferenceName();
        string GetDescription();
        bool IsValidReference(Point position);
        SymbolLocation CreateSymbolLocation(object symbol);
    }

    public interface ISyntaxNodes : IList<ISyntaxNode> { }

    public class SyntaxNodes : List<ISyntaxNode>, ISyntaxNodes { }

    public class SyntaxNode : ISyntaxNode
    {
        private List<ISyntaxNode> children;
        private SyntaxAttributes attributes;
        private List<ISyntaxError> errors;

        public SyntaxNode(Point position, string name, int nodeType)
            : this(position, name, nodeType, SyntaxNodeOptions.None)
        {
        }

        public SyntaxNode(Point position, string name, int nodeType, SyntaxNodeOptions options)
        {
            Position = position;
            Name = name ?? string.Empty;
            NodeType = nodeType;
            Options = options;
            Range = new Range(position, position);
        }

        public int NodeType { get; set; }
        public string Name { get; set; }
        public Point Position { get; set; }
        public IRange Range { get; }
        public SyntaxNodeOptions Options { get; set; }
        public ISyntaxNode Parent { get; set; }
        public IList<ISyntaxNode> ChildList => children ?? (children = new List<ISyntaxNode>());
        public int ChildCount => children?.Count ?? 0;
        public bool HasChildren => ChildCount > 0;
        public int Index => Parent?.ChildList.IndexOf(this) ?? -1;
        public IList<ISyntaxError> Errors => errors ?? (errors = new List<ISyntaxError>());

        public void AddChild(ISyntaxNode node)
        {
            node.Parent = this;
            ChildList.Add(node);
        }

        /// <summary>Inserts <paramref name="node"/> before the first child that sorts after it.</summary>
        public void InsertChild(ISyntaxNode node, IComparer<ISyntaxNode> comparer)
        {
            int i = 0;
            while (i < ChildCount && comparer.Compare(children[i], node) <= 0)
                i++;
            node.Parent = this;
            ChildList.Insert(i, node);
        }

        public ISyntaxNode FindNode(int nodeType) => children?.FirstOrDefault(c => c.NodeType == nodeType);

        public void AddAttribute(ISyntaxAttribute attribute) =>
            (attributes ?? (attributes = new SyntaxAttributes())).Add(attribute);

        public void AddAttributes(ISyntaxAttributes attributes)
        {
            foreach (var attribute in attributes)
                AddAttribute(attribute);
        }

        public ISyntaxAttribute FindAttribute(string name) => attributes?.FirstOrDefault(a => a.Name == name);

        public void AddError(ISyntaxError error) => Errors.Add(error);

        public Point GetNamePosition() => FindAttribute(SyntaxConsts.NameAttribute)?.Position ?? Position;

        public IRange GetNameRange()
        {
            var p = GetNamePosition();
            return new Range(p, new Point(p.X + (Name?.Length ?? 0), p.Y));
        }

        public string GetReferenceName() => Name;

        public string GetDescription() => FindAttribute(SyntaxConsts.DocCommentAttribute)?.Value as string ?? string.Empty;

        public bool IsValidReference(Point position) => ((Range)GetNameRange()).Contains(position);

        public SymbolLocation CreateSymbolLocation(object symbol)
        {
            ISyntaxNode root = this;
            while (root.Parent != null)
                root = root.Parent;
            string fileName = root.FindAttribute(SyntaxConsts.FileAttribute)?.Value as string ?? string.Empty;
            return new SymbolLocation { Symbol = symbol, FileName = fileName, Range = GetNameRange(), InSource = true };
        }

        public override string ToString() => Name;
    }

    public interface ISyntaxTree
    {
        ISyntaxNode Root { get; }
        ISyntaxNode Current { get; }
        void Push(ISyntaxNode node);
        ISyntaxNode Pop();

        /// <summary>The deepest node that <paramref name="comparer"/> finds holding <paramref name="node"/> (compares to 0); the root holds all.</summary>
        ISyntaxNode FindNode(ISyntaxNode node, IComparer<ISyntaxNode> comparer);
    }

    public class SyntaxTree : ISyntaxTree
    {
        private readonly Stack<ISyntaxNode> stack = new Stack<ISyntaxNode>();

        public SyntaxTree()
        {
            Root = new SyntaxNode(Point.Empty, string.Empty, 0);
        }

        public ISyntaxNode Root { get; }
        public ISyntaxNode Current => stack.Count > 0 ? stack.Peek() : Root;

        public void Push(ISyntaxNode node) => stack.Push(node);

        public ISyntaxNode Pop() => stack.Pop();

        public ISyntaxNode FindNode(ISyntaxNode node, IComparer<ISyntaxNode> comparer)
        {
            ISyntaxNode found = Root;
            for (var parent = found; parent != null && parent.HasChildren;)
            {
                parent = parent.ChildList.FirstOrDefault(c => c != node && comparer.Compare(c, node) == 0);
                found = parent ?? found;
            }

            return found;
        }
    }
}
