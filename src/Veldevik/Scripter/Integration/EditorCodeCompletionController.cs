/*
 * Adapts the debugger's expression-evaluation completion controller to the code editor's own
 * completion list box and hint popup. The two factory overrides wrap an editor CodeCompletionBox
 * and CodeCompletionHint, both owned by the expression text box, in adapter classes that implement
 * the popup and tooltip interfaces the base controller drives. CodeCompletionPopup turns symbols
 * into list members whose descriptions are built only when read, and moves the selection in
 * clamped steps. ParameterInfoToolTip turns parameter-info symbols into hint entries. A
 * double-click in the list closes the box and passes the closing text back to the controller
 * through CompleteExpression.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using Veldevik.Common;
using Veldevik.Editor;
using Veldevik.Editor.CodeCompletion;
using Veldevik.Scripter.Debugger;
using Veldevik.Scripter.Debugger.ExpressionEvaluation.CodeCompletion;
using Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion;
using Veldevik.Syntax;
using Veldevik.Syntax.CodeCompletion;

using ParameterInfo_ = Veldevik.Syntax.CodeCompletion.ParameterInfo;

namespace Veldevik.Scripter.Integration
{
    // This example illustrates how to adapt EvaluationCodeCompletionController base class
    // for using any code completion popup suitable for your case.
    // Here we use CodeCompletionBox from our code editor for this purposes.
    public class EditorCodeCompletionController : EvaluationCodeCompletionController
    {
        public EditorCodeCompletionController(
            ISite site,
            IScriptDebuggerBase debugger,
            TextBox expressionTextBox)
                : base(site, debugger, expressionTextBox)
        {
        }

        /// <summary>
        /// Each popup wraps a new box owned by the expression text box; passing this controller
        /// lets the box call CompleteExpression after a double-click.
        /// </summary>
        protected override ICodeCompletionPopup CreateCodeCompletionPopup(
            CodeCompletionPopupConfiguration configuration)
        {
            return new CodeCompletionPopup(new CodeCompletionBox(
                ExpressionTextBox, this), configuration);
        }

        protected override IParameterInfoToolTip CreateParameterInfoToolTip(
            ParameterInfoToolTipConfiguration configuration)
        {
            return new ParameterInfoToolTip(
                new CodeCompletionHint(ExpressionTextBox),
                configuration);
        }

        /// <summary>
        /// Returns null when both parts are null or empty; otherwise appends string2 to string1
        /// after a line break, which in HTML mode is SyntaxConsts.DefaultBrTag, with every CRLF
        /// inside string2 also turned into that tag. Example in plain mode: ("int Foo()", "Returns
        /// foo.") gives "int Foo()\r\nReturns foo.". A null or empty string1 concatenates as empty,
        /// so ("", "x") gives "\r\nx".
        /// </summary>
        private static string? ConcatStringsWithLineBreak(
            string? string1,
            string? string2,
            bool useHtmlFormatting)
        {
            if (string.IsNullOrEmpty(string1) && string.IsNullOrEmpty(string2))
                return null;

            string? hintText = null;

            // Only a null string2 is skipped; an empty string2 still produces a bare break, so the
            // result then ends with it.
            if (string2 != null)
            {
                hintText = useHtmlFormatting
                    ? SyntaxConsts.DefaultBrTag
                      + string2.Replace(
                          "\r\n",
                          SyntaxConsts.DefaultBrTag)
                    : "\r\n" + string2;
            }

            if (!string.IsNullOrEmpty(hintText))
                return string1 + hintText;

            return string1;
        }

        /// <summary>
        /// Re-exposes the base Hint as a public property so ParameterInfoToolTip can set its
        /// selected index and read its size.
        /// </summary>
        public class CodeCompletionHint
            : Editor.CodeCompletion.CodeCompletionHint
        {
            public CodeCompletionHint(Control owner)
                : base(owner)
            {
            }

            public new CompletionHint Hint
            {
                get { return base.Hint; }
            }
        }

        /// <summary>
        /// Completion list that reports double-click picks to the controller and does not close
        /// when it loses focus.
        /// </summary>
        public class CodeCompletionBox : Editor.CodeCompletion.CodeCompletionBox
        {
            private readonly EditorCodeCompletionController controller;
            /// <summary>
            /// True only while the base double-click handling runs, so OnClosePopup can tell a
            /// close caused by that double-click from any other close.
            /// </summary>
            private bool processingDoubleClick = false;

            public CodeCompletionBox(Control owner,
                EditorCodeCompletionController controller)
                : base(owner)
            {
                this.controller = controller;
            }

            public new ICompletionListBox ListBox
            {
                get { return base.ListBox; }
            }

            protected override ICompletionListBox CreateCodeCompletionListBox()
            {
                return new CodeCompletionListBox();
            }

            protected override void DoDoubleClick(object? sender, EventArgs e)
            {
                // The flag must be set before the base call, because any close that
                // base.DoDoubleClick triggers reaches OnClosePopup while it is still running; it
                // is cleared right after.
                processingDoubleClick = true;
                base.DoDoubleClick(sender, e);
                processingDoubleClick = false;
            }

            protected override void OnClosePopup(ClosingEventArgs args)
            {
                base.OnClosePopup(args);

                // Closes outside a double-click do not call CompleteExpression here.
                if (processingDoubleClick)
                    controller.CompleteExpression(args.Text);
            }

            /// <summary>
            /// Returning false keeps the list open when focus leaves it.
            /// </summary>
            protected override bool NeedCloseOnLostFocus()
            {
                return false;
            }

            public class CodeCompletionListBox : CompletionListBox
            {
                /// <summary>
                /// Dotted one-pixel pen used only to outline the first row while nothing is
                /// selected; released in Dispose.
                /// </summary>
                private Pen focusPen = new Pen(
                    SystemColors.ControlText,
                    1f)
                {
                    DashStyle = DashStyle.Dot
                };

                protected override void DrawItemFocusRectangle(
                    DrawItemEventArgs e,
                    bool focused,
                    Rectangle bounds)
                {
                    // With no selection the first row still gets a dotted outline; every other
                    // case uses the base drawing.
                    if (IsFirstItemAndNoSelection(e))
                    {
                        var borderRect = bounds;
                        // DrawRectangle paints Height + 1 pixel rows, so shrinking by one keeps
                        // the bottom edge inside the item bounds.
                        borderRect.Height--;

                        e.Graphics.DrawRectangle(focusPen, borderRect);
                    }
                    else
                    {
                        base.DrawItemFocusRectangle(e, focused, bounds);
                    }
                }

                protected override void Dispose(bool disposing)
                {
                    // The pen is released only on the disposing path, not when called from a
                    // finalizer.
                    base.Dispose(disposing);
                    if (!disposing)
                        return;
                    Utilities.Dispose(ref focusPen!);
                }

                private bool IsFirstItemAndNoSelection(DrawItemEventArgs e)
                {
                    return SelectedIndex == -1 && e.Index == 0;
                }
            }
        }

        /// <summary>
        /// Adapts the editor hint popup to the parameter-info tooltip interface used by the base
        /// controller.
        /// </summary>
        public class ParameterInfoToolTip : IParameterInfoToolTip
        {
            private ParameterInfoToolTipConfiguration configuration;
            private EditorCodeCompletionController.CodeCompletionHint hint;

            public ParameterInfoToolTip(
                EditorCodeCompletionController.CodeCompletionHint hint,
                ParameterInfoToolTipConfiguration configuration)
            {
                this.hint = hint;
                this.configuration = configuration;

                // The hint is shown without moving focus to it.
                hint.DoNotFocusPopupControl = true;
            }

            public bool Visible
            {
                get
                {
                    return hint.IsVisible;
                }
            }

            public void Close()
            {
                hint.Close(false);
            }

            public Size GetPreferredSize()
            {
                // Reports the size of the hint as currently laid out.
                return hint.Hint.HintSize;
            }

            public void ShowPopup(
                ParameterInfoSymbol data,
                Point position)
            {
                var provider = MakeProvider(data);
                // The provider is assigned before the selected index, since that index,
                // CurrentSymbolIndex, refers to entries of the new provider.
                hint.Provider = provider;
                hint.Hint.SelectedIndex = data.CurrentSymbolIndex;

                // position is in OwnerControl client coordinates; PopupAt takes screen
                // coordinates.
                var pos = configuration.OwnerControl.PointToScreen(position);

                hint.PopupAt(pos);
            }

            /// <summary>
            /// When data.Symbols is non-null each entry becomes one member, and an empty collection
            /// gives an empty provider; otherwise data itself is the only member.
            /// </summary>
            private ParameterInfo_ MakeProvider(ParameterInfoSymbol data)
            {
                ParameterInfo_ provider = new ParameterInfo_();
                if (data.Symbols != null)
                {
                    foreach (var symbolData in data.Symbols)
                    {
                        ListMember member = MakeListMember(symbolData);
                        provider.Add(member);
                    }
                }
                else
                {
                    ListMember member = MakeListMember(data);
                    provider.Add(member);
                }

                return provider;
            }

            private ListMember MakeListMember(ParameterInfoSymbol data)
            {
                return new ListMember
                {
                    Name = data.DisplayText,
                    Description = MakeDescription(data),
                };
            }

            /// <summary>
            /// Tooltip descriptions are always built with HTML formatting: symbol description,
            /// break, parameter description.
            /// </summary>
            private string? MakeDescription(ParameterInfoSymbol data)
            {
                return ConcatStringsWithLineBreak(
                    data.SymbolDescription,
                    data.ParameterDescription,
                    useHtmlFormatting: true);
            }
        }

        public class CodeCompletionPopup : ICodeCompletionPopup
        {
            private EditorCodeCompletionController.CodeCompletionBox box;
            private CodeCompletionPopupConfiguration configuration;

            public CodeCompletionPopup(
                EditorCodeCompletionController.CodeCompletionBox box,
                CodeCompletionPopupConfiguration configuration)
            {
                this.box = box;
                this.configuration = configuration;

                // ImageIndex values set in SetItems index into these image lists.
                box.Images = configuration.ImageList;
                box.AlphaImages = configuration.AlphaImageList;
                box.DoNotFocusPopupControl = true;
            }

            /// <summary>
            /// The description is recomputed by the factory on every read; the setter discards any
            /// assigned value.
            /// </summary>
            private class LazyDescriptionListMember : ListMember
            {
                public LazyDescriptionListMember(Func<string?> descriptionFactory)
                {
                    DescriptionFactory = descriptionFactory;
                }

                public Func<string?> DescriptionFactory { get; private set; }

                public override string? Description
                {
                    get { return DescriptionFactory(); }
                    set {  }
                }
            }

            public bool Visible
            {
                get { return box.IsVisible; }
            }

            /// <summary>
            /// Up and Down move one row, PageUp and PageDown move EditConsts.MaxDropDownCount rows;
            /// any other command throws.
            /// </summary>
            public void ChangeSelection(ChangePopupSelectionCommand command)
            {
                int amount = 0;

                switch (command)
                {
                    case ChangePopupSelectionCommand.Up:
                        amount = -1;
                        break;

                    case ChangePopupSelectionCommand.Down:
                        amount = +1;
                        break;

                    case ChangePopupSelectionCommand.PageUp:
                        amount = -EditConsts.MaxDropDownCount;
                        break;

                    case ChangePopupSelectionCommand.PageDown:
                        amount = EditConsts.MaxDropDownCount;
                        break;

                    default:
                        throw Check.GetEnumValueNotSupportedException(command);
                }

                if (amount != 0)
                    ShiftSelection(amount);
            }

            public void Close()
            {
                box.Close(false);
            }

            /// <summary>
            /// Yields member names in provider order, or nothing when no provider has been set.
            /// </summary>
            public IEnumerable<string> GetItems()
            {
                var provider = box.Provider;
                if (provider is null)
                    return Enumerable.Empty<string>();
                return provider.Cast<ListMember>().Select(x => x.Name);
            }

            public string? GetSelectedItem()
            {
                // Null for an empty list or no selection; otherwise the selected item's ToString
                // text.
                var listbox = box.ListBox;
                if (listbox.Items.Count == 0)
                    return null;
                if (listbox.SelectedIndex < 0)
                    return null;
                return listbox.Items[listbox.SelectedIndex].ToString();
            }

            public void SetItems(IEnumerable<Symbol> items)
            {
                // Each call builds a fresh provider, replacing the previous list in the box.
                var provider = new ListMembers();
                provider.ShowDescriptions = true;
                foreach (var symbol in items)
                {
                    // The closure captures this iteration's symbol and the provider, so
                    // documentation is fetched, and UseHtmlFormatting read, only when a
                    // description is requested.
                    var member = new LazyDescriptionListMember(() =>
                    {
                        var documentation = symbol.Documentation.Value;
                        if (documentation is null)
                            return null;

                        return GetDescriptionText(
                            documentation!,
                            provider.UseHtmlFormatting);
                    })
                    {
                        // The configuration's function maps the symbol kind to an image index.
                        Name = symbol.Name,
                        ImageIndex = configuration.GetImageListIndexFunc.Invoke(symbol.Kind),
                    };
                    provider.AddListMember(member);
                }

                box.Provider = provider;
            }

            public void Show(Control ownerControl, Point position)
            {
                // position is in ownerControl client coordinates and is converted to screen
                // coordinates for PopupAt.
                var pos = ownerControl.PointToScreen(position);
                box.PopupAt(pos);
            }

            private string? GetDescriptionText(
                SymbolDocumentation documentation,
                bool useHtmlFormatting)
            {
                // Definition comes first, Summary after the break.
                return ConcatStringsWithLineBreak(
                    documentation.Definition,
                    documentation.Summary,
                    useHtmlFormatting);
            }

            /// <summary>
            /// With no selection any move selects the first row instead of shifting. Otherwise the
            /// target is clamped to the list: with 10 items, selection 8 moved by +5 gives 13,
            /// clamped to 9; selection 2 moved by -5 gives -3, clamped to 0.
            /// </summary>
            private void ShiftSelection(int amount)
            {
                var listbox = box.ListBox;
                if (listbox.Items.Count == 0)
                    return;
                if (listbox.SelectedIndex < 0)
                {
                    listbox.SelectedIndex = 0;
                    return;
                }
                int newIndex = MathUtilities.Clamp(
                    listbox.SelectedIndex + amount,
                    0,
                    listbox.Items.Count - 1);
                listbox.SelectedIndex = newIndex;
            }
        }
    }
}
