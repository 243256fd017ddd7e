/*
 * Registers IronPythonParser as the parser type for ".py" files and installs the factory that
 * ScriptCodeEdit uses to create parser instances, handing the shared CodeEnvironment to every
 * PythonParser it builds. Registration runs in the static constructor, so it happens the first
 * time any member of this class, such as InitSyntax, is used.
 */
using Veldevik.Editor.Common;
using Veldevik.Syntax.Parsers.Python;

namespace Veldevik.Editor.IronPython
{
    /// <summary>
    /// Implements useful extensions.
    /// </summary>
    /// <remarks>
    /// Contains editor extensions.
    /// </remarks>
    public static class CodeEditExtensions
    {
        static CodeEditExtensions()
        {
            ScriptCodeEdit.Parsers[".py"] = typeof(IronPythonParser);

            ScriptCodeEdit.CreateParserFunc = (Type t) =>
            {
                return ScriptCodeEdit_CreateParserFunc(t);
            };
        }

        public static Veldevik.Common.Python.ICodeEnvironment? CodeEnvironment
        { get; set; }

        /// <summary>
        /// The body is empty, but calling it triggers the static constructor and therefore the
        /// parser registration.
        /// </summary>
        public static void InitSyntax(this IScriptEdit edit)
        {
        }

        private static Veldevik.Syntax.Lexer.ILexer? ScriptCodeEdit_CreateParserFunc(
            Type type)
        {
            var result = Activator.CreateInstance(type) as Veldevik.Syntax.Lexer.ILexer;

            if (result is PythonParser p)
            {
                // The environment is copied at creation time, so assigning CodeEnvironment later
                // does not reach parsers that already exist.
                p.CodeEnvironment = CodeEnvironment;
            }

            return result;
        }
    }
}
