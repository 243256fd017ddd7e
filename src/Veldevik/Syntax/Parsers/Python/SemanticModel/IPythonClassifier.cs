using System.Collections.Generic;

using Veldevik.Syntax.Parsers.Python.SemanticModel;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python symbol classifier.
    /// </summary>
    public interface IPythonClassifier
    {
        /// <summary>
        /// Gets dictionary of reserved words that excluded from parsing.
        /// </summary>
        IDictionary<string, int> Reswords { get; }

        /// <summary>
        /// Gets the set of custom identifiers.
        /// </summary>
        HashSet<string> CustomIdentifiers { get; }

        /// <summary>
        /// Determines whether the specified token is a reserved word token.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns><c>true</c> if the token is a reserved word; otherwise, <c>false</c>.</returns>
        bool IsReswordToken(int token);

        /// <summary>
        /// Classifies the class identifier (to display is using html).
        /// </summary>
        /// <param name="x">The x axes position.</param>
        /// <param name="y">The y axes position.</param>
        /// <param name="identifier">The identifier.</param>
        /// <returns>Local type as <c>LexerColorType.Types</c> or 
        /// an identifier as <c>LexerColorType.Identifiers</c>.</returns>
        int ClassifyIdentifier(int x, int y, string identifier);

        /// <summary>
        /// Adds the symbol at the specified position.
        /// </summary>
        /// <param name="x">The x axes position.</param>
        /// <param name="y">The y axes position.</param>
        /// <param name="length">The symbol length.</param>
        /// <param name="symbol">The symbol.</param>
        void AddSymbol(int x, int y, int length, IPythonSymbol symbol);

        /// <summary>
        /// Clears the classifier data.
        /// </summary>
        void Clear();

        /// <summary>
        /// Builds the classifier data for the specified syntax tree.
        /// </summary>
        /// <param name="root">The root node.</param>
        /// <param name="model">The semantic model.</param>
        void Build(ISyntaxNode root, IPythonSemanticModel model);

        /// <summary>
        /// Handles a change of position in the source text.
        /// </summary>
        /// <param name="x">The x axes position.</param>
        /// <param name="y">The y axes position.</param>
        /// <param name="deltaX">The x axes shift.</param>
        /// <param name="deltaY">The y axes shift.</param>
        /// <param name="ch">The character.</param>
        void PositionChanged(int x, int y, int deltaX, int deltaY, char ch);
    }
}
