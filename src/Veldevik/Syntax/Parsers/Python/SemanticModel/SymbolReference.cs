using System;
using System.Drawing;
using Veldevik.Common;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// A place in the source that refers to a symbol.
    /// </summary>
    public class SymbolReference
    {
        public SymbolLocation Location { get; set; }

        public IRange Span { get; set; }

        /// <summary>
        /// GetNameSpan prefers this node's name range, then Span, then the range of Location, and
        /// gives null when all three are missing.
        /// </summary>
        public ISyntaxNode Node { get; set; }

        /// <summary>Gets the range of the referring name.</summary>
        public IRange GetNameSpan() => Node?.GetNameRange() ?? Span ?? Location?.Range;
    }

    public static class PythonSymbolLocationExtensions
    {
        /// <summary>Gets where <paramref name="symbol"/> is declared.</summary>
        public static SymbolLocation CreateSymbolLocation(this IPythonSymbol symbol)
        {
            // A module symbol uses its own file. Any other symbol uses its enclosing module's
            // file, or an empty name when there is none, which makes InSource false.
            string fileName = (symbol as IPythonModuleSymbol ?? symbol.ContainingModule)?.FileName ?? string.Empty;
            // The range stays on one line and is as wide as the name. Example: "foo" at (4, 10)
            // spans (4, 10) to (7, 10), and a null name gives an empty range.
            return new SymbolLocation
            {
                Symbol = symbol,
                FileName = fileName,
                Range = new Range(symbol.Location, new Point(symbol.Location.X + (symbol.Name?.Length ?? 0), symbol.Location.Y)),
                InSource = fileName.EndsWith(".py", StringComparison.OrdinalIgnoreCase) || fileName.EndsWith(".pyi", StringComparison.OrdinalIgnoreCase),
            };
        }
    }

    /// <summary>
    /// Node kinds the module context loads declarations from, as values of <see cref="PythonNodeType"/>.
    /// </summary>
    public enum PythonSyntaxNodeKinds
    {
        /// <summary>
        /// Each value equals a PythonNodeType value, so casting between the two enums keeps its
        /// meaning.
        /// </summary>
        Class = (int)PythonNodeType.Class,
        Method = (int)PythonNodeType.Method,
        Assignment = (int)PythonNodeType.AssignmentStatement,
        Property = (int)PythonNodeType.Field,
        Field = (int)PythonNodeType.Struct,
        UsingStatement = (int)PythonNodeType.ImportStatement,
        QualifiedIdentifier = (int)PythonNodeType.ImportKeyValue,
        Identifier = (int)PythonNodeType.ImportAliasKeyValue,
        /// <summary>
        /// Event and Enum lie outside the cast values, and Enum takes 201 by following Event.
        /// </summary>
        Event = 200,
        Enum,
    }
}
