using System.Drawing;

namespace Veldevik.Syntax.Parsers.Python
{
    /// <summary>
    /// Contains constants for <see cref="PythonSyntaxParser"/>.
    /// </summary>
    public class SyntaxParserConsts
    {
        /// <summary>
        /// Specifies the index of the namespaces image.
        /// </summary>
        public const int NamespaceIndex = 2;

        /// <summary>
        /// Specifies the index of the classes image.
        /// </summary>
        public const int ClassIndex = 3;

        /// <summary>
        /// Specifies the index of the constant image.
        /// </summary>
        public const int ConstIndex = 4;

        /// <summary>
        /// Specifies the index of the delegates image.
        /// </summary>
        public const int DelegateIndex = 5;

        /// <summary>
        /// Specifies the index of the enums image.
        /// </summary>
        public const int EnumIndex = 6;

        /// <summary>
        /// Specifies the index of the events image.
        /// </summary>
        public const int EventIndex = 7;

        /// <summary>
        /// Specifies the index of the fields image.
        /// </summary>
        public const int FieldIndex = 8;

        /// <summary>
        /// Specifies the index of the properties image.
        /// </summary>
        public const int PropertyIndex = 11;

        /// <summary>
        /// Specifies the index of the keywords image.
        /// </summary>
        public const int KeywordIndex = 44;

        /// <summary>
        /// Specifies the index of the locals image.
        /// </summary>
        public const int LocalIndex = 48;

        /// <summary>
        /// Specifies the index of the methods image.
        /// </summary>
        public const int MethodIndex = 10;

        /// <summary>
        /// Specifies the index of the structs image.
        /// </summary>
        public const int StructIndex = 12;

        /// <summary>
        /// Specifies text that is shown in tool tip when mouse drags over the multi line
        /// expression (for example "...").
        /// </summary>
        public const string MultiLineStringExpression = "String Expression";

        /// <summary>
        /// Specifies text that is shown in tool tip when there are no information about member.
        /// </summary>
        public const string CantFindDeclaration = "Can't find declaration";

        /// <summary>
        /// Specifies text that is shown in tool tip when mouse drags over the qualified identifier.
        /// </summary>
        public const string QualifiedDeclartion = "Qualified Identifier";

        /// <summary>
        /// Specifies text that is shown in tool tip when mouse drags over the type declaration.
        /// </summary>
        public const string TypeDeclaration = "Type Declaration";

        /// <summary>
        /// Specifies text that is shown in tool tip when mouse drags over the type specifier.
        /// </summary>
        public const string TypeSpecifier = "Type Specifier";

        /// <summary>
        /// Specifies text that is shown in tool tip when mouse drags over the file name specifier.
        /// </summary>
        public const string FileNameSpecifier = "File Specifier";

        /// <summary>
        /// Specifies text that is shown in tool tip when mouse drags over the documentation
        /// comment specifier.
        /// </summary>
        public const string DocComment = "Doc Comment";

        /// <summary>
        /// Specifies comment text for outlining.
        /// </summary>
        public static string OutlineCommentText = "/**/";

        /// <summary>
        /// Bytes category internal name that is used in code completions.
        /// </summary>
        public static string BytesInternalName = "bytes";

        /// <summary>
        /// Methods category internal name that is used in code completions.
        /// </summary>
        public static string MethodsInternalName = "methods";

        /// <summary>
        /// Types category internal name that is used in code completions.
        /// </summary>
        public static string TypesInternalName = "types";

        /// <summary>
        /// Namespaces category name that is used in code completions.
        /// </summary>
        public static string CategoryNamespaces = "Namespaces";

        /// <summary>
        /// Classes category name that is used in code completions.
        /// </summary>
        public static string CategoryClasses = "Classes";

        /// <summary>
        /// Fields category name that is used in code completions.
        /// </summary>
        public static string CategoryFields = "Fields";

        /// <summary>
        /// Locals category name that is used in code completions.
        /// </summary>
        public static string CategoryLocals = "Locals";

        /// <summary>
        /// Keywords category name that is used in code completions.
        /// </summary>
        public static string CategoryKeywords = "Keywords";

        /// <summary>
        /// Methods category name that is used in code completions.
        /// </summary>
        public static string CategoryMethods = "Methods";

        /// <summary>
        /// Default color for types.
        /// </summary>
        public static Color DefaultTypeForeColor = Color.FromArgb(49, 145, 179);

        /// <summary>
        /// Default color for methods.
        /// </summary>
        public static Color DefaultMethodForeColor = Color.SaddleBrown;

        /// <summary>
        /// Default color for bytes.
        /// </summary>
        public static Color DefaultByteForeColor = Color.Red;

        /// <summary>
        /// Default syntax options for Python parser.
        /// </summary>
        public static SyntaxOptions DefaultPythonSyntaxOptions = SyntaxOptions.Default
            & ~SyntaxOptions.AllowBlockRegions
            & ~SyntaxOptions.HTMLPreprocessor;

        /// <summary>
        /// Default chars that fires Python semantic code completion.
        /// </summary>
        public static string DefaultPythonCodeCompletionChars = ".(";

        /// <summary>
        /// Default chars that fires extended Python code completion.
        /// </summary>
        public static string DefaultExtendedPythonCodeCompletionChars = ".(abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Maximal number of the element in the collection item after which we cut the documentation text
        /// and await the request from user to show rest part.
        /// </summary>
        public static int DefaultPythonMaxContentLength = 500;
    }
}
