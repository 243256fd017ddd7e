using System.Drawing;

using Veldevik.Syntax.Lexer;
using Veldevik.Syntax.Parsers.Python.SemanticModel;

namespace Veldevik.Syntax.Parsers.Python.CodeCompletion
{
    /// <summary>
    /// Provides Extension methods for the <see cref="IPythonSymbol"/> interface.
    /// </summary>
    public static class PythonSymbolExtensions
    {
        /// <summary>
        /// {0} takes the "#RRGGBB" string and {1} the type name.
        /// </summary>
        internal const string HtmlColor = "<font color={0}>{1}</font>";

        /// <summary>
        /// Gets a symbol parameter info as a text.
        /// </summary>
        /// <param name="symbol">A parameter symbol.</param>
        /// <param name="useFormatting">if set to <c>true</c> use html formatting.</param>
        /// <param name="colors">The colors to display.</param>
        /// <returns></returns>
        public static string GetParamText(
            this IPythonParameterSymbol symbol,
            bool useFormatting,
            Color[] colors)
        {
            // Without formatting the symbol's own display name is returned unchanged, and no type
            // or "=..." suffix is added.
            if(!useFormatting)
                return symbol.GetDisplayName();

            string type = symbol.ParameterType != null ? symbol.ParameterType.GetDisplayName() : string.Empty;

            string text = symbol.Name;

            if (!string.IsNullOrEmpty(type))
                text += ": " + GetDataType(type, useFormatting, colors);

            // Optional parameters show "=..." rather than their default value, for example "x:
            // int=...".
            if (symbol.IsOptional)
                text += "=...";

            return text;
        }

        /// <summary>
        /// Gets a symbol data type where the symbol kind is method.
        /// If the symbol kind is other type - returns an
        /// empty string.
        /// </summary>
        /// <param name="symbol">A method symbol.</param>
        /// <param name="useFormatting">if set to <c>true</c> use html formatting.</param>
        /// <param name="colors">The colors to display.</param>
        /// <returns></returns>
        public static string GetDataType(
            this IPythonSymbol symbol,
            bool useFormatting,
            Color[] colors)
        {
            return GetDataType(symbol.GetDataType(), useFormatting, colors);
        }

        /// <summary>
        /// Gets a method symbol display name including its parameters and return type.
        /// </summary>
        /// <param name="symbol">A method symbol.</param>
        /// <param name="useFormatting">if set to <c>true</c> use html formatting.</param>
        /// <param name="colors">The colors to display.</param>
        /// <returns></returns>
        public static string GetDisplayName(
            this IPythonMethodSymbol symbol,
            bool useFormatting,
            Color[] colors)
        {
            string parFormatted = string.Empty;

            if (symbol.Parameters != null)
            {
                foreach (var par in symbol.Parameters)
                {
                    // This call binds to the IPythonSymbol overload, so each parameter appears as
                    // "name: type" when it has a data type.
                    string p = par.GetDisplayName(useFormatting, colors);

                    // Parameters are joined with ", ", giving "f(a, b: int) -> str".
                    if (string.IsNullOrEmpty(parFormatted))
                        parFormatted = p;
                    else
                        parFormatted += ", " + p;
                }
            }

            var retType = symbol.ReturnType != null ?
                    " -> " + GetDataType(symbol.ReturnType.Name, useFormatting, colors) : string.Empty;

            return symbol.Name + "(" + parFormatted + ")" + retType;
        }

        /// <summary>
        /// Gets a symbol display name.
        /// </summary>
        /// <param name="symbol">A method symbol.</param>
        /// <param name="useFormatting">if set to <c>true</c> use html formatting.</param>
        /// <param name="colors">The colors to display.</param>
        /// <returns></returns>
        public static string GetDisplayName(
            this IPythonSymbol symbol,
            bool useFormatting,
            Color[] colors)
        {
            // Methods are checked first so that they show their full signature rather than "name:
            // type".
            if (symbol is IPythonMethodSymbol method)
            {
                return method.GetDisplayName(useFormatting, colors);
            }

            string dataType = symbol.GetDataType();

            if(!string.IsNullOrEmpty(dataType))
            {
                return symbol.Name + ": " + GetDataType(dataType, useFormatting, colors);
            }

            return symbol.GetDisplayName();
        }

        /// <summary>
        /// Gets a data type name, colored with html formatting when it is used.
        /// </summary>
        /// <param name="dataType">The name of a symbol data type.</param>
        /// <param name="useFormatting">if set to <c>true</c> use html formatting.</param>
        /// <param name="colors">The colors to display.</param>
        /// <returns></returns>
        private static string GetDataType(
            string dataType,
            bool useFormatting,
            Color[] colors)
        {
            // An empty or null type is returned as is, so no empty font tag is produced.
            if (!useFormatting || string.IsNullOrEmpty(dataType))
                return dataType;

            // Only the second entry of colors is used for type names. A null array, one with fewer
            // than two entries, or an empty color there falls back to Teal.
            Color color = colors != null && colors.Length > 1 &&
                colors[1] != Color.Empty ?
                colors[1] :
                Color.Teal;

            return string.Format(HtmlColor, ColorToHtml(color), dataType);
        }

        private static string ColorToHtml(Color color)
        {
            // Alpha is dropped and each channel becomes two hex digits, so Teal (0, 128, 128)
            // gives "#008080".
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }
    }
}
