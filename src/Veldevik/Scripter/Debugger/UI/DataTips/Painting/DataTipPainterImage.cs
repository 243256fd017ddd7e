/*
 * Images a data tip painter can draw. They cover the error marker, fields and properties at each
 * access level, static members, expand arrows, scroll arrows in normal and highlighted states,
 * drop-down and plus/minus glyphs, and type icons.
 */
namespace Veldevik.Scripter.Debugger.UI.DataTips.Painting
{
    public enum DataTipPainterImage
    {
        Error,

        FieldPublic,
        FieldPrivate,
        FieldInternal,
        FieldProtected,

        PropertyPublic,
        PropertyPrivate,
        PropertyInternal,
        PropertyProtected,

        StaticMembers,

        ExpandArrowExpanded,
        ExpandArrowCollapsed,

        ScrollButtonArrowUpNormal,
        ScrollButtonArrowDownNormal,
        ScrollButtonArrowUpHighlighted,
        ScrollButtonArrowDownHighlighted,

        DropDownCollapsed,
        DropDownExpanded,
        DropDownNone,
        ExpandPlus,
        ExpandMinus,
        ExpandPlusActive,
        ExpandMinusActive,

        UnknownType,
        NilType,
        SimpleClassType,
        ComplexClassType,
        SimpleFunctionType,
        ComplexFunctionType
    }
}
