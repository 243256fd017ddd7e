using System;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Describes symbol scope.
    /// </summary>
    [Flags]
    public enum PythonScope
    {
        /// <summary>
        /// None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Instance.
        /// </summary>
        Instance = 1,

        /// <summary>
        /// Static.
        /// </summary>
        Static = 0x2,
    }

    /// <summary>
    /// Describes a symbol kind.
    /// </summary>
    public enum PythonSymbolKind
    {
        /// <summary>
        /// None symbol.
        /// </summary>
        None,

        /// <summary>
        /// Module symbol.
        /// </summary>
        Module,

        /// <summary>
        /// Include symbol.
        /// </summary>
        Include,

        /// <summary>
        /// Class symbol.
        /// </summary>
        Class,

        /// <summary>
        /// Struct symbol.
        /// </summary>
        Struct,

        /// <summary>
        /// Local variable symbol.
        /// </summary>
        LocalVar,

        /// <summary>
        /// Method symbol.
        /// </summary>
        Method,

        /// <summary>
        /// Parameter symbol.
        /// </summary>
        Parameter,

        /// <summary>
        /// Field symbol.
        /// </summary>
        Field,

        /// <summary>
        /// Property symbol.
        /// </summary>
        Property,

        /// <summary>
        /// Event symbol.
        /// </summary>
        Event,

        /// <summary>
        /// Block symbol.
        /// </summary>
        Block,

        /// <summary>
        /// Keyword symbol.
        /// </summary>
        Keyword,

        /// <summary>
        /// File symbol.
        /// </summary>
        File,
    }
}
