using System.Drawing;
using System.Reflection;
using Veldevik.Common;
using Veldevik.Editor;
using Veldevik.Scripter.Debugger.UI.DataTips.Painting;

#pragma warning disable SA1405
#pragma warning disable SA1124
#pragma warning disable SA1629
#pragma warning disable CA1416
#pragma warning disable SA1649
// .NET 8.0 version preview

namespace Veldevik.Scripter.Integration
{
    /// <summary>
    /// Painter for popup windows and data tip.
    /// </summary>
    public class ThemedDataPainter : DataTipPainter
    {
        private readonly IVisualTheme theme;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThemedDataPainter"/> class.
        /// </summary>
        /// <param name="theme">A visual theme.</param>
        public ThemedDataPainter(IVisualTheme theme)
        {
            this.theme = theme;
            // Only a non-null theme whose images are dark gets the "_Dark" suffix; a null or light
            // theme leaves the resource names unsuffixed.
            ImagesResourceNameSuffix = theme is not null &&
                theme.ImagesColor == VisualThemeImagesColor.Dark ?
                "_Dark" : string.Empty;
        }

        /// <summary>
        /// Gets suffix for the image resource name.
        /// </summary>
        public string ImagesResourceNameSuffix { get; set; } = string.Empty;

        /// <summary>
        /// Gets a popup background normal color.
        /// </summary>
        public override int PopupBackgroundNormalColor
        {
            get
            {
                // Colors are not cached; every property read looks the entry up in the theme
                // again.
                return GetColor(VisualThemeConsts.PopupBackgroundNormalColorInternalName);
            }
        }

        /// <summary>
        /// Gets a popup background overlapped color.
        /// </summary>
        public override int PopupBackgroundOverlappedColor
        {
            get
            {
                return GetColor(VisualThemeConsts.PopupBackgroundOverlappedColorInternalName);
            }
        }

        /// <summary>
        /// Gets an item background hovered color.
        /// </summary>
        public override int ItemBackgroundHoveredColor
        {
            get
            {
                return GetColor(VisualThemeConsts.ItemBackgroundHoveredColorInternalName);
            }
        }

        /// <summary>
        /// Gets the color of popup borders.
        /// </summary>
        public override int PopupBorderColor
        {
            get
            {
                return GetColor(VisualThemeConsts.PopupBorderColorInternalName);
            }
        }

        /// <summary>
        /// Gets the color of the column separator.
        /// </summary>
        public override int ColumnSeparatorColor
        {
            get
            {
                return GetColor(VisualThemeConsts.ColumnSeparatorColorInternalName);
            }
        }

        /// <summary>
        /// Gets the color of item text when normal.
        /// </summary>
        public override int ItemTextNormalColor
        {
            get
            {
                return GetColor(VisualThemeConsts.ItemTextNormalColorInternalName);
            }
        }

        /// <summary>
        /// Gets the color of item text when overlapped.
        /// </summary>
        public override int ItemTextOverlappedColor
        {
            get
            {
                return GetColor(VisualThemeConsts.ItemTextOverlappedColorInternalName);
            }
        }

        /// <inheritdoc/>
        protected override ImageDescription GetImageDescription(DataTipPainterImage type)
        {
            switch (type)
            {
                case DataTipPainterImage.DropDownCollapsed:
                case DataTipPainterImage.DropDownExpanded:
                case DataTipPainterImage.DropDownNone:
                case DataTipPainterImage.ExpandPlus:
                case DataTipPainterImage.ExpandMinus:
                case DataTipPainterImage.ExpandPlusActive:
                case DataTipPainterImage.ExpandMinusActive:
                    // The resource name is built from the enum member's name plus the suffix, so
                    // renaming a member changes which resource is loaded. For example, ExpandPlus
                    // with a dark theme gives
                    // "Veldevik.Scripter.Debugger.UI.Resources.Evaluation.ExpandPlus_Dark".
                    return new ImageDescription(typeof(DataTipPainter).Assembly, "Veldevik.Scripter.Debugger.UI.Resources.Evaluation."
                        + type.ToString() + ImagesResourceNameSuffix);
                case DataTipPainterImage.UnknownType:
                case DataTipPainterImage.NilType:
                case DataTipPainterImage.SimpleClassType:
                case DataTipPainterImage.ComplexClassType:
                case DataTipPainterImage.SimpleFunctionType:
                case DataTipPainterImage.ComplexFunctionType:
                    // Type icons are looked up in the DataTips resource folder, while expander and
                    // drop-down images come from Evaluation.
                    return new ImageDescription(typeof(DataTipPainter).Assembly, "Veldevik.Scripter.Debugger.UI.Resources.DataTips."
                        + type.ToString() + ImagesResourceNameSuffix);
            }

            // Any image kind without a case here throws, so a new DataTipPainterImage member needs
            // a case added above.
            throw Check.GetEnumValueNotSupportedException(type);
        }

        private int GetColor(string name)
        {
            if (theme![name] != null)
            {
                // The entry's ForeColor is used for every color, background ones included.
                return theme![name].ForeColor.ToArgb();
            }

            // A name the theme has no entry for yields the ARGB value of Color.Empty, which is 0.
            return Color.Empty.ToArgb();
        }
    }
}
