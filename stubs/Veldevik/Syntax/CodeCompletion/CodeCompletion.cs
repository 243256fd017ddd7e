// Stand-in for Veldevik.Syntax.CodeCompletion (Veldevik editor core): what a parser hands to the editor's
// completion popups (member lists, parameter info, quick info) and the repository base that fills them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Veldevik.Common;

namespace Veldevik.Syntax.CodeCompletion
{
    public enum CodeCompletionType
    {
        None,
        CompleteWord,
        ListMembers,
        ParameterInfo,
        QuickInfo,
    }

    public enum MemberAttribute
    {
        Public,
        Protected,
        Private,
    }

    public static class CodeCompletionNodeOptions
    {
        /// <summary>Node options of a node that can be looked up as a declaration.</summary>
        public const SyntaxNodeOptions IsDeclaration = SyntaxNodeOptions.IsReference;
    }

    public partial class CodeCompletionArgs : EventArgs
    {
        public CodeCompletionType CompletionType { get; set; }

        /// <summary>What to show: an <see cref="IListMembers"/>, <see cref="IParameterInfo"/> or <see cref="IQuickInfo"/>.</summary>
        public object Provider { get; set; }

        public bool NeedShow { get; set; }
        public bool ToolTip { get; set; }
        public bool NeedReparse { get; set; }
        public int Interval { get; set; }
        public int SelIndex { get; set; } = -1;
        public Point StartPosition { get; set; }
        public Point EndPosition { get; set; }
    }

    public class CodeCompletionCategory
    {
        public CodeCompletionCategory(string name, string displayName, int? imageIndex, Image image)
        {
            Name = name;
            DisplayName = displayName;
            ImageIndex = imageIndex;
            Image = image;
        }

        public CodeCompletionCategory(string id, string name, string displayName, int imageIndex)
            : this(name, displayName, imageIndex, null)
        {
            Id = id;
        }

        public string Id { get; }
        public string Name { get; }
        public string DisplayName { get; }
        public int? ImageIndex { get; }
        public Image Image { get; }
    }

    public interface IParameterMember
    {
        string Name { get; set; }
        string DataType { get; set; }
        string Description { get; set; }
        string Text { get; set; }
    }

    public class ParameterMember : IParameterMember
    {
        public string Name { get; set; } = string.Empty;
        public string DataType { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
    }

    public class ParameterMembers : List<IParameterMember>
    {
        public IParameterMember AddParameterMember()
        {
            var member = new ParameterMember();
            Add(member);
            return member;
        }
    }

    public interface IListMember
    {
        string Name { get; set; }
        string DisplayText { get; set; }
        string Description { get; set; }
        string DataType { get; set; }
        int MemberType { get; set; }
        int ImageIndex { get; set; }
        int CurrentParamIndex { get; set; }
        ParameterMembers Parameters { get; set; }
        IListMembers Owner { get; }
        string GetParamText(bool useFormatting);
    }

    public partial class ListMember : IListMember
    {
        private string description = string.Empty;

        public ListMember()
        {
        }

        public ListMember(IListMembers owner)
        {
            Owner = owner;
        }

        public string Name { get; set; } = string.Empty;
        public string DisplayText { get; set; }
        public string DataType { get; set; } = string.Empty;
        public int MemberType { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int CurrentParamIndex { get; set; } = -1;
        public ParameterMembers Parameters { get; set; }
        public IListMembers Owner { get; }

        public virtual string Description
        {
            get => description;
            set => description = value ?? string.Empty;
        }

        public virtual CodeCompletionCategory Category { get; set; }

        public virtual string GetParamText(bool useFormatting)
        {
            var names = new List<string>();
            if (Parameters != null)
            {
                foreach (var p in Parameters)
                    names.Add(string.IsNullOrEmpty(p.Text) ? p.Name : p.Text);
            }

            return "(" + string.Join(", ", names) + ")";
        }

        public override string ToString() => Name;
    }

    public partial interface IListMembers
    {
        int Count { get; }
        IListMember this[int index] { get; }
        bool UseHtmlFormatting { get; set; }
        bool ShowDescriptions { get; set; }
        ImageList Images { get; set; }
        AlphaImageList AlphaImages { get; set; }
        IListMember CreateListMember();
        IListMember AddListMember(IListMember member);
        string GetColumnText(int index, int column);
    }

    public partial class ListMembers : IListMembers
    {
        private readonly List<IListMember> items = new List<IListMember>();

        public int Count => items.Count;
        public IListMember this[int index] => items[index];
        public bool UseHtmlFormatting { get; set; }
        public bool ShowDescriptions { get; set; }
        public ImageList Images { get; set; }
        public AlphaImageList AlphaImages { get; set; }

        public virtual IListMember CreateListMember() => new ListMember(this);

        public IListMember AddListMember(IListMember member)
        {
            items.Add(member);
            return member;
        }

        /// <summary>Column 0: the member's text, 1: its data type, others: its description.</summary>
        public virtual string GetColumnText(int index, int column)
        {
            var m = items[index];
            return column == 0 ? m.DisplayText ?? m.Name : column == 1 ? m.DataType : m.Description;
        }
    }

    public interface IParameterInfo : IListMembers
    {
        bool ShowParams { get; set; }
    }

    public partial class ParameterInfo : ListMembers, IParameterInfo
    {
        public bool ShowParams { get; set; }

        public override string GetColumnText(int index, int column) =>
            column == 0 ? this[index].Name + this[index].GetParamText(UseHtmlFormatting) : base.GetColumnText(index, column);
    }

    public partial interface IQuickInfo
    {
        string Text { get; set; }
        string Symbol { get; set; }
        bool CanEvaluateSymbol { get; set; }
        bool UseHtmlFormatting { get; set; }
        int ImageIndex { get; }
        ImageList Images { get; set; }
        AlphaImageList AlphaImages { get; set; }
    }

    public partial class QuickInfo : IQuickInfo
    {
        public QuickInfo(int imageIndex)
        {
            ImageIndex = imageIndex;
        }

        public string Text { get; set; }
        public string Symbol { get; set; }
        public bool CanEvaluateSymbol { get; set; }
        public bool UseHtmlFormatting { get; set; }
        public int ImageIndex { get; }
        public ImageList Images { get; set; }
        public AlphaImageList AlphaImages { get; set; }
    }

    public interface ICodeCompletionRepository { }

    /// <summary>Base of a language's completion repository: fills member lists without repeating a name.</summary>
    public abstract class CodeCompletionRepository : ICodeCompletionRepository, IDisposable
    {
        private readonly HashSet<string> names;

        protected CodeCompletionRepository(bool caseSensitive, ISyntaxTree syntaxTree)
        {
            names = new HashSet<string>(caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
            SyntaxTree = syntaxTree;
        }

        public ISyntaxTree SyntaxTree { get; }
        public virtual ImageList Images => null;
        public virtual ImageList ImagesHighDpi => null;
        public virtual AlphaImageList AlphaImages => null;
        public virtual AlphaImageList AlphaImagesHighDpi => null;

        /// <summary>"" or the theme suffix of the image resources.</summary>
        public string ImagesResourceNameSuffix { get; set; } = string.Empty;

        protected ImageList ScaledImages => DisplayScaling.Factor > 1 && ImagesHighDpi != null ? ImagesHighDpi : Images;
        protected AlphaImageList ScaledAlphaImages => DisplayScaling.Factor > 1 && AlphaImagesHighDpi != null ? AlphaImagesHighDpi : AlphaImages;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Images?.Dispose();
                ImagesHighDpi?.Dispose();
            }
        }

        protected abstract void LoadImages();

        /// <summary>Starts a new list: names added before may be added again.</summary>
        protected void ClearListMembers() => names.Clear();

        protected bool CanAddMember(IListMembers members, MemberAttribute attribute, string name, int imageIndex, bool unique) =>
            !string.IsNullOrEmpty(name) && (!unique || !names.Contains(name));

        protected void AddMember(IListMembers members, IListMember member)
        {
            names.Add(member.Name ?? string.Empty);
            members.AddListMember(member);
        }
    }
}
