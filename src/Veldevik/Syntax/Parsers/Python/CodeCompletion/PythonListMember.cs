/*
 * Python-specific behaviour for one entry in a completion or parameter list. Category is worked
 * out lazily from MemberType and falls back to a shared "Uncategorized" category. Description
 * appends the current parameter's description. GetParamText renders the signature, bolding the
 * current parameter and adding the return type when one is known. Both Description and
 * GetParamText read Parameters and CurrentParamIndex, so they change as the caret moves between
 * arguments.
 */
using Veldevik.Syntax.CodeCompletion;
using Veldevik.Common;
using System;

namespace Veldevik.Syntax.Parsers.Python.CodeCompletion
{
    /// <summary>
    /// Code element member list.
    /// </summary>
    public class PythonListMember : ListMember
    {
        /// <summary>
        /// Static, so every member with an unmapped member type shares this one fallback instance.
        /// </summary>
        private static CodeCompletionCategory uncategorized = new CodeCompletionCategory("Uncategorized", "Uncategorized", default(int?), null);

        /// <summary>
        /// Initializes a new instance of the <see cref="PythonListMember"/> class.
        /// </summary>
        public PythonListMember()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PythonListMember"/> class.
        /// </summary>
        /// <param name="owner">Member owner.</param>
        public PythonListMember(IListMembers owner)
            : base(owner)
        {
        }

        /// <inheritdoc/>
        public override CodeCompletionCategory? Category
        {
            get
            {
                CodeCompletionCategory? result = base.Category;
                // A null base value means the category has not been computed yet. The result is
                // written back to base.Category, so later reads skip the lookup.
                if (result == null)
                {
                    result = GetCategoryInfo(MemberType);
                    if (result == null)
                        result = uncategorized;

                    base.Category = result;
                }

                return result;
            }
        }

        /// <inheritdoc/>
        public override string Description
        {
            get
            {
                // Without an owner, the text is formatted as plain text.
                bool useHtmlFormatting = Owner == null ? false : Owner.UseHtmlFormatting;
                string currentParameterDescription = GetCurrentParameterDescription(useHtmlFormatting);
                // GetCurrentParameterDescription returns string.Empty when there is nothing to
                // add, so the base description is then shown unchanged.
                if (currentParameterDescription == string.Empty)
                    return base.Description;

                // The separator depends on the owner's formatting mode: an HTML line break or
                // CRLF.
                return base.Description + (useHtmlFormatting ? SyntaxConsts.DefaultBrTag : "\r\n") + currentParameterDescription;
            }
        }

        /// <inheritdoc/>
        public override string GetParamText(bool useFormatting)
        {
            string result = string.Empty;

            if (Parameters != null)
            {
                for (int i = 0; i < Parameters.Count; i++)
                {
                    var parameter = Parameters[i];
                    // Parameter text is preferred, and the name is used when the text is empty.
                    string currentParameter = parameter.Text == string.Empty ? parameter.Name : parameter.Text;

                    // The current parameter is highlighted only in formatted output, and only when
                    // CurrentParamIndex falls inside the list.
                    if (useFormatting && i == CurrentParamIndex)
                        currentParameter = SyntaxConsts.DefaultBoldTag + currentParameter + SyntaxConsts.DefaultBoldEndTag;

                    // For example, parameters a and b with CurrentParamIndex 1, formatting on and
                    // DataType "int" give "(a, " + bold "b" + ") -> int".
                    result = result == string.Empty ? currentParameter : result + ", " + currentParameter;
                }
            }

            return "(" + result + ")" + (string.IsNullOrEmpty(DataType) ? string.Empty : " -> " + DataType);
        }

        /// <summary>
        /// Gets the current parameter description.
        /// </summary>
        /// <param name="useFormatting">
        /// Defines whether the parameter name in the result should be formatted with HTML bold and italic tags.
        /// </param>
        /// <returns>The current parameter description.</returns>
        protected virtual string GetCurrentParameterDescription(bool useFormatting)
        {
            // **Value1:** *Description 1*
            string result = string.Empty;

            // The bounds check covers a CurrentParamIndex of -1 or one past the last parameter,
            // for which no description is added.
            if (Parameters != null && CurrentParamIndex >= 0 && CurrentParamIndex < Parameters.Count)
            {
                // With formatting, the parameter's name inside its own description is replaced by
                // a bold italic copy of the name followed by a colon. Without formatting, the
                // description is used as is.
                string currentParameterDescription = useFormatting && Parameters[CurrentParamIndex].Description != string.Empty ?
                    Parameters[CurrentParamIndex].Description.Replace(Parameters[CurrentParamIndex].Name,
                    "<b><i>" + Parameters[CurrentParamIndex].Name + ":</i></b>", System.StringComparison.Ordinal, true) : Parameters[CurrentParamIndex].Description;

                if (currentParameterDescription != string.Empty)
                    return currentParameterDescription;
            }

            return result;
        }

        /// <summary>
        /// Each call builds a new category whose id is the member type's string form.
        /// </summary>
        private CodeCompletionCategory? GetCategoryInfo(int memberType)
        {
            Func<string, string, CodeCompletionCategory?> AddCategory = (categoryName, categoryDisplayName) =>
            {
                CodeCompletionCategory categoryInfo = new CodeCompletionCategory(memberType.ToString(),
                    categoryName,
                    categoryDisplayName,
                    memberType);
                return categoryInfo;
            };

            switch (memberType)
            {
                case 2:
                    return AddCategory(SyntaxParserConsts.CategoryNamespaces, StringConsts.CategoryNamespaces);
                case 3:
                    return AddCategory(SyntaxParserConsts.CategoryClasses, StringConsts.CategoryClasses);
                case 10:
                    return AddCategory(SyntaxParserConsts.CategoryMethods, StringConsts.CategoryMethods);
                case 8:
                    return AddCategory(SyntaxParserConsts.CategoryFields, StringConsts.CategoryFields);
                case 48:
                    return AddCategory(SyntaxParserConsts.CategoryLocals, StringConsts.CategoryLocals);
                case 44:
                    return AddCategory(SyntaxParserConsts.CategoryKeywords, StringConsts.CategoryKeywords);
                default:
                    // Unmapped member types return null, which makes Category use the
                    // uncategorized fallback.
                    return null;
            }
        }
    }
}
