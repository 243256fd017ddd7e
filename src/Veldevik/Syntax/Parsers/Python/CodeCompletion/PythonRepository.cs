using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Veldevik.Common;
using Veldevik.Syntax.CodeCompletion;
using Veldevik.Syntax.Lexer;
using Veldevik.Syntax.Parsers.Python.SemanticModel;

namespace Veldevik.Syntax.Parsers.Python.CodeCompletion
{
    /// <summary>
    /// Represents base class for python code completion repository.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>PythonRepository</b> class is a <b>CodeCompletionRepository</b> descendant. It
    /// provides a default implementation of code completion services and it is the core of
    /// the python syntax highlighter functionality. This class is implementing such
    /// interfaces as <b>ICodeCompletionRepository</b> and <b>IDisposable</b>.
    /// </para>
    /// <para>
    /// This class focused on getting syntax information based on a specific position in the source code.
    /// It provide list of completion items, such as keywords, local identifiers, local types and etc.
    /// It also provide parameters information and quick info for source code symbols.
    /// It uses a syntax tree object to obtain symbol information and semantic model to
    /// resolve symbol names.
    /// </para>
    /// </remarks>
    public class PythonRepository : CodeCompletionRepository, IPythonRepository
    {
        /// <summary>
        /// The constant image delta.
        /// </summary>
        protected const int ConstImageDelta = 10;
        private ISyntaxParser owner;
        private ImageList internalImages;
        private ImageList internalImagesHighDpi;
        private AlphaImageList internalAlphaImages;
        private AlphaImageList internalAlphaImagesHighDpi;
        private PythonCodeCompletionService codeCompletionService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PythonRepository"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="caseSensitive">if set to <c>true</c> [case sensitive].</param>
        /// <param name="syntaxTree">The syntax tree.</param>
        public PythonRepository(
            ISyntaxParser owner,
            bool caseSensitive,
            ISyntaxTree syntaxTree)
            : base(caseSensitive, syntaxTree)
        {
            this.owner = owner;
            // This is a virtual call from the constructor, so an override runs before the derived
            // constructor body has set any of its own fields.
            LoadImages();
        }

        /// <inheritdoc/>
        public override ImageList Images => internalImages;

        /// <inheritdoc/>
        public override AlphaImageList AlphaImages => internalAlphaImages;

        /// <inheritdoc/>
        public override ImageList ImagesHighDpi => internalImagesHighDpi;

        /// <inheritdoc/>
        public override AlphaImageList AlphaImagesHighDpi => internalAlphaImagesHighDpi;

        /// <summary>
        /// Gets the python code completion service.
        /// </summary>
        /// <value>The python code completion service.</value>
        protected PythonCodeCompletionService CodeCompletionService
        {
            get
            {
                // The service is created on first use rather than in the constructor, so an
                // override of CreateCodeCompletionService can rely on derived state. Later calls
                // reuse the same instance.
                if (codeCompletionService == null)
                {
                    codeCompletionService = CreateCodeCompletionService();
                }

                return codeCompletionService;
            }
        }

        /// <summary>
        /// Gets the lexer colors.
        /// </summary>
        /// <value>The lexer colors.</value>
        protected Color[] LexerColors
        {
            get
            {
                // Index 0 holds the reserved-word colour and index 1 the type colour;
                // GetDisplayName and GetParamText receive the array in this order. A new array is
                // built on every call.
                Color[] colors = new Color[]
                {
                    Color.Empty, // reservedWords,
                    Color.Empty, // types
                };

                if (owner != null)
                {
                    var lexStyle = owner.Scheme.Styles.FindLexStyle(StringConsts.ReswordsInternalName);
                    colors[0] = lexStyle != null ? lexStyle.ForeColor : Color.Empty;
                    lexStyle = owner.Scheme.Styles.FindLexStyle(SyntaxParserConsts.TypesInternalName);
                    // The fallbacks differ. A missing reserved-words style gives Empty, while a
                    // missing types style gives Blue. With no owner, both entries stay Empty.
                    colors[1] = lexStyle != null ? lexStyle.ForeColor : Color.Blue;
                }

                return colors;
            }
        }

        /// <inheritdoc/>
        public virtual IPythonSymbol FindDeclaration(IPythonSemanticModel model, ISyntaxNode node)
        {
            // Only nodes flagged as declarations resolve to a symbol; any other node yields null
            // even when a model is present. The node itself must not be null because its options
            // are read first.
            if ((node.Options & CodeCompletionNodeOptions.IsDeclaration)
                == CodeCompletionNodeOptions.IsDeclaration)
            {
                return model?.GetSymbol(node);
            }

            return null;
        }

        /// <inheritdoc/>
        public virtual IList<SymbolReference>? GetReferences(
            IPythonSemanticModel model,
            ISyntaxNode node)
        {
            IPythonSymbol symbol = FindDeclaration(model, node);

            // Returning null here keeps "no declaration" distinct from a declaration that has an
            // empty reference list.
            if (symbol == null)
                return null;

            return model?.GetReferences(symbol);
        }

        /// <inheritdoc/>
        public virtual IParameterInfo? ParameterInfo(
            IPythonSemanticModel model,
            ISyntaxNode node,
            int argumentIndex)
        {
            if (model is null)
                return null;

            IList<IPythonSymbol> symbols = CodeCompletionService.GetSignatureSymbols(model, node);

            // An empty symbol list still yields a parameter info object, just one with no members.
            if (symbols == null)
                return null;

            // The list is cleared before any member is added, so items from an earlier request are
            // not carried over.
            ClearListMembers();
            PythonParameterInfo members = new();
            FillMethodSymbols(members, symbols, argumentIndex);
            members.ShowParams = true;
            return members;
        }

        /// <inheritdoc/>
        public virtual IListMembers? ListMembers(
            IPythonSemanticModel model,
            ISyntaxNode node,
            Point position)
        {
            if (model is null)
                return null;

            IList<IPythonSymbol>? symbols = CodeCompletionService.GetContextSymbols(model, node, position);

            // An empty result is treated like a missing one, so no list is shown. ParameterInfo,
            // by contrast, only returns null when the list itself is null.
            if (symbols == null || symbols.Count == 0)
                return null;

            ClearListMembers();
            PythonListMembers members = new();
            bool useFormatting = members.UseHtmlFormatting;
            Color[] colors = LexerColors;

            FillSymbols(members, symbols, useFormatting, colors);

            members.Images = ScaledImages;
            members.AlphaImages = ScaledAlphaImages;
            members.ShowDescriptions = true;

            return members;
        }

        /// <inheritdoc/>
        public virtual IQuickInfo GetQuickInfo(IPythonSymbol? symbol)
        {
            // The image index is taken before the null check, so a null symbol still produces a
            // QuickInfo, with index -1 and no text.
            IQuickInfo members = new QuickInfo(symbol != null ? GetMemberIndex(symbol) : -1);

            if (symbol == null)
                return members;

            string name = symbol!.GetName();
            string text = symbol.GetDisplayName(members.UseHtmlFormatting, LexerColors);
            string desc = LimitDocumentationTextLength(symbol.Description);

            // The description follows the display text, separated by a break tag when HTML
            // formatting is on and by CRLF otherwise. In HTML mode it is encoded first so its
            // characters are not read as markup.
            if (!string.IsNullOrEmpty(desc))
                text += members.UseHtmlFormatting ?
                    SyntaxConsts.DefaultBrTag + desc.ToHtml() : SyntaxConsts.Crlf + desc;

            members.Text = text;
            members.Symbol = name;
            members.CanEvaluateSymbol = CanEvaluateSymbol(symbol!.SymbolKind);

            members.Images = ScaledImages;
            members.AlphaImages = ScaledAlphaImages;

            return members;
        }

        /// <inheritdoc/>
        protected override void LoadImages()
        {
            internalImages = LoadImageListFromStrip("DotNetImages.png");
            internalImagesHighDpi = LoadImageListFromStrip("DotNetImagesHighDpi.png");

            // Only the alpha strips are guarded. If the first one fails, the high-DPI alpha strip
            // is not attempted, and both alpha properties stay null when this runs from the
            // constructor. A failure loading a plain strip propagates to the caller.
            try
            {
                // ImagesResourceNameSuffix selects a variant of the alpha strip; the plain strips
                // take no suffix.
                internalAlphaImages = LoadAlphaImageListFromStrip("DotNetImagesAlpha" + ImagesResourceNameSuffix +
                ".png");
                internalAlphaImagesHighDpi = LoadAlphaImageListFromStrip("DotNetImagesAlphaHighDpi" +
                    ImagesResourceNameSuffix + ".png");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the collection with the code completion symbols.
        /// </summary>
        /// <param name="members">The <see cref="IListMembers"> instance.</see></param>
        /// <param name="symbols">The symbols.</param>
        /// <param name="useFormatting">if set to <c>true</c> use html formatting.</param>
        /// <param name="colors">The font colors.</param>
        protected virtual void FillSymbols(
            IListMembers members,
            IList<IPythonSymbol> symbols,
            bool useFormatting,
            Color[] colors)
        {
            foreach (IPythonSymbol symbol in symbols)
            {
                FillSymbol(members, symbol, useFormatting, colors);
            }
        }

        /// <summary>
        /// Fills the collection with the code completion symbol.
        /// </summary>
        /// <param name="members">Members collection.</param>
        /// <param name="symbol">The symbol.</param>
        /// <param name="colors">Font colors.</param>
        /// <param name="useFormatting">if set to <c>true</c> use html formatting.</param>
        protected virtual void FillSymbol(
            IListMembers members,
            IPythonSymbol symbol,
            bool useFormatting,
            Color[] colors)
        {
            int memberIndex = GetMemberIndex(symbol);
            string name = symbol.GetName();

            // Every symbol is offered with Public visibility. The last argument is false only when
            // filling a parameter info list.
            if (CanAddMember(members, MemberAttribute.Public, name, memberIndex,
                !(members is IParameterInfo)))
            {
                IListMember member = members.CreateListMember();
                member.Name = name;
                member.DisplayText = symbol.GetDisplayName();

                string text = (symbol as IPythonSymbol).GetDisplayName(
                    useFormatting,
                    colors);

                string desc = LimitDocumentationTextLength(symbol.Description);

                if (!string.IsNullOrEmpty(desc))
                    text += members.UseHtmlFormatting ?
                        SyntaxConsts.DefaultBrTag + desc.ToHtml() : SyntaxConsts.Crlf + desc;

                member.Description = text;

                // The member type and the image index share one value, so the image strip order
                // must match the numbers returned by GetMemberIndex.
                member.MemberType = memberIndex;
                member.ImageIndex = memberIndex;

                AddMember(members, member);
            }
        }

        /// <summary>
        /// Fills the member parameters (collection with the code completion symbols).
        /// </summary>
        /// <param name="member">The <see cref="IListMember">.</see></param>
        /// <param name="symbol">The symbol.</param>
        /// <param name="colors">The colors to display.</param>
        /// <param name="useFormatting">if set to <c>true</c> use html formatting.</param>
        protected virtual void FillParameters(
            IListMember member,
            IPythonSymbol symbol,
            bool useFormatting,
            Color[] colors)
        {
            // For non-method symbols, or methods with no parameters, member.Parameters is left
            // unassigned rather than set to an empty collection.
            if (symbol is not IPythonMethodSymbol ms || ms.Parameters.Count == 0)
                return;

            member.Parameters = new ParameterMembers();

            foreach (IPythonParameterSymbol pm in ms.Parameters)
            {
                IParameterMember parameterMember = member.Parameters.AddParameterMember();

                parameterMember.Name = pm.Name;
                parameterMember.DataType = pm.GetDataType();

                parameterMember.Text = pm.GetParamText(
                    useFormatting,
                    colors);

                string desc = LimitDocumentationTextLength(pm.Description);
                parameterMember.Description = useFormatting ? desc.ToHtml() : desc;
            }
        }

        /// <summary>
        /// Fills the <see cref="IListMembers"/> with the code completion symbol as parameter info.
        /// </summary>
        /// <param name="members">The members collection.</param>
        /// <param name="symbol">A code completion symbol.</param>
        /// <param name="colors">The colors to display.</param>
        /// <param name="useFormatting">if set to <c>true</c> use html formatting.</param>
        /// <param name="argumentIndex">Index of the argument.</param>
        protected virtual void FillMethodSymbol(
            IParameterInfo members,
            IPythonSymbol symbol,
            int argumentIndex,
            bool useFormatting,
            Color[] colors)
        {
            int memberIndex = GetMemberIndex(symbol);

            IListMember member = members.CreateListMember();
            member.Name = symbol.GetName();

            member.DataType = symbol.GetDataType(useFormatting, colors);

            FillParameters(
                member,
                symbol,
                useFormatting,
                colors);

            member.MemberType = memberIndex;
            member.ImageIndex = memberIndex;
            string desc = LimitDocumentationTextLength(symbol.Description);
            member.Description = useFormatting ? desc.ToHtml() : desc;
            // Every overload receives the same argument index, so the highlighted parameter stays
            // at that position when the user switches overloads.
            member.CurrentParamIndex = argumentIndex;

            AddMember(members, member);
        }

        /// <summary>
        /// Creates a code completion service instance.
        /// </summary>
        /// <returns></returns>
        protected virtual PythonCodeCompletionService CreateCodeCompletionService()
        {
            return new PythonCodeCompletionService();
        }

        /// <summary>
        /// Fills the <see cref="IListMembers"/> with the methods code completion symbols as parameter info members.
        /// </summary>
        /// <param name="members">The members collection.</param>
        /// <param name="symbols">The symbols.</param>
        /// <param name="argumentIndex">Index of the argument.</param>
        protected virtual void FillMethodSymbols(
            IParameterInfo members,
            IList<IPythonSymbol> symbols,
            int argumentIndex)
        {
            bool useFormatting = members.UseHtmlFormatting;
            Color[] colors = LexerColors;

            foreach (IPythonSymbol symbol in symbols)
            {
                FillMethodSymbol(members, symbol, argumentIndex, useFormatting, colors);
            }
        }

        /// <summary>
        /// Determines whether symbol can be evaluated by pressing mouse over it.
        /// </summary>
        /// <param name="symbolKind"></param>
        /// <returns></returns>
        protected virtual bool CanEvaluateSymbol(PythonSymbolKind symbolKind)
        {
            // This range test depends on the declaration order of PythonSymbolKind: any kind
            // declared between Parameter and Event also counts as evaluable, and reordering the
            // enum changes the result. LocalVar is checked on its own because it lies outside that
            // range.
            if (symbolKind == PythonSymbolKind.LocalVar ||
                (symbolKind >= PythonSymbolKind.Parameter && symbolKind <= PythonSymbolKind.Event))
                return true;
            return false;
        }

        /// <summary>
        /// Gets the index of the member.
        /// </summary>
        /// <param name="symbol">A code completion symbol.</param>
        /// <returns></returns>
        protected virtual int GetMemberIndex(IPythonSymbol symbol)
        {
            int memberIndex = -1;

            // The returned value is an index into the image strip and also serves as the member
            // type. Include, Module and File share image 2, and LocalVar and Parameter share 48.
            // Method takes ConstImageDelta (10). Any kind not listed keeps -1.
            switch (symbol.SymbolKind)
            {
                case PythonSymbolKind.Include:
                    memberIndex = 2;
                    break;
                case PythonSymbolKind.Class:
                    memberIndex = 3;
                    break;
                case PythonSymbolKind.Method:
                    memberIndex = ConstImageDelta;
                    break;
                case PythonSymbolKind.LocalVar:
                case PythonSymbolKind.Parameter:
                    memberIndex = 48;
                    break;
                case PythonSymbolKind.Field:
                    memberIndex = 8;
                    break;
                case PythonSymbolKind.Event:
                    memberIndex = 7;
                    break;
                case PythonSymbolKind.Property:
                    memberIndex = 11;
                    break;
                case PythonSymbolKind.Keyword:
                    memberIndex = 44;
                    break;
                case PythonSymbolKind.Module:
                    memberIndex = 2;
                    break;
                case PythonSymbolKind.File:
                    memberIndex = 2;
                    break;
            }

            return memberIndex;
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private static string LimitDocumentationTextLength(string text)
        {
            // Null and empty text are returned unchanged, so callers may still receive null.
            if (string.IsNullOrEmpty(text))
                return text;

            int maxLength = SyntaxParserConsts.DefaultPythonMaxContentLength;

            // A limit of zero or less disables truncation. For example, with a limit of 100, a
            // 150-character text becomes its first 100 characters plus "...", which is 103
            // characters in all.
            if (maxLength > 0 && text.Length > maxLength)
                return text.Substring(0, maxLength) + "...";

            return text;
        }

        private ImageList LoadImageListFromStrip(string resourceName)
        {
            // The resource name is this prefix plus the file name, and it must match the embedded
            // resource path exactly.
            return ImageListHelper.FastLoadImageListFromStrip(
                typeof(PythonRepository).Assembly,
                "Veldevik.Syntax.Parsers.Advanced.Python.Images." + resourceName);
        }

        private AlphaImageList LoadAlphaImageListFromStrip(string resourceName)
        {
            return AlphaImageListHelper.FastLoadImageListFromStrip(
                typeof(PythonRepository).Assembly,
                "Veldevik.Syntax.Parsers.Advanced.Python.Images." + resourceName);
        }
    }
}
