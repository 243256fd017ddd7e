using Veldevik.Syntax;

using Veldevik.Common.Python;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Implements Python IronPython semantic model. The class gives ability to analyze source code as
    /// semantic model and update it.
    /// </summary>
    /// <remarks>
    /// <para>
    /// IronPython semantic analyzer works on top of PythonSemanticModel class and gives ability
    /// to load modules using IronPython's types.
    /// </para>
    /// <para>
    /// In the case of the module isn't found the Python semantic analyzer loads module as
    /// Python .NET module.
    /// </para>
    /// </remarks>
    /// <example>
    /// In order to analyze something the code must be set.
    /// This can be done different way. All you need is set <see cref="PythonSemanticModel.SyntaxSource"/>
    /// property.
    /// Then you can analyze semantic using <b>GetDeclarationInfo</b> method.
    /// <code>
    /// var model = new IronPythonSemanticModel();
    /// model.SyntaxSource = new FileSyntaxSource("D:\temp\IronPython.py");
    /// var info = model.GetDeclarationInfo(0); // Get code unit info for first source line
    /// </code>
    /// </example>
    /// <seealso cref="PythonSemanticModel"/>
    /// <seealso cref="PythonNETSemanticModel"/>
    public class IronPythonSemanticModel : PythonNETSemanticModel
    {
        /// <summary>
        /// Determines whether the specified method symbol is a constructor of the specified class
        /// or its <b>InitializeComponent</b> method.
        /// </summary>
        protected override bool InClassConstructor(
        IPythonMethodSymbol symbol,
        IPythonSymbol classSymbol)
        {
            // InitializeComponent counts as a constructor only when it is declared directly in
            // this class, not inherited.
            return base.InClassConstructor(symbol, classSymbol) ||
                  (symbol.Name == "InitializeComponent" &&
                  symbol.ContainingSymbol == classSymbol);
        }

        /// <summary>
        /// Creates a Python parser or reflector.
        /// </summary>
        protected override PythonParser CreateParser()
        {
            return new IronPythonParser();
        }

        /// <summary>
        /// Loads module with specified name and sets Module property when module has been loaded.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        protected override IPythonModuleSymbol? LoadModule(string moduleName)
        {
            // Modules found on the module path take precedence over IronPython built-in modules of
            // the same name. CreateParser is passed so that such sources are parsed with the
            // IronPython parser.
            var result = PythonModuleLoader.LoadModule(CodeEnvironment, moduleName, GetModulePath(), CreateParser);

            if (result == null)
            {
                // The result may still be null, so callers must handle a module that is not found.
                result = IronPythonModuleLoader.LoadModule(CodeEnvironment, moduleName);
            }

            return result;
        }

        /// <summary>
        /// Creates module symbol using parser. Default implementation uses
        /// <see cref="PythonModuleSymbol"/> class.
        /// </summary>
        /// <param name="parser">Parser that we are using to create symbol.</param>
        protected override IPythonModuleSymbol CreateModuleSymbol(PythonParser parser)
        {
            // A null module skips LoadSymbol and the reflection branch of AddTypeMembers, so the
            // symbol describes only the parsed file.
            return new IronPythonModuleSymbol(
                fileName: parser.FileName,
                name: string.Empty,
                module: null,
                codeEnvironment: CodeEnvironment,
                classifier: parser?.Classifier);
        }
    }
}
