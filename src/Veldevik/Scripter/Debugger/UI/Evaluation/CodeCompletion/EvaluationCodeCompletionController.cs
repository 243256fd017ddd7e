/*
 * Adds code completion to a plain TextBox for entering debugger expressions. The base controller
 * handles the box's KeyDown and TextChanged: the character before the caret decides whether to
 * open, refilter or close the member list and whether to show or close signature help, both
 * fetched from the completion service for the current execution position. The popup and tooltip
 * are created once through abstract factory methods and then reused; the derived controller
 * supplies a ListBox popup. The word start found when the list opens is shared with refiltering
 * and with CompleteExpression, which replaces that word, and Dispose detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Veldevik.Common;
using Veldevik.Scripter.Debugger.ExpressionEvaluation.CodeCompletion;

namespace Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion
{
    /// <summary>
    /// Signature help for a call: the current signature's texts and all signatures (<see cref="Symbols"/>).
    /// </summary>
    public class ParameterInfoSymbol
    {
        public IList<ParameterInfoSymbol> Symbols { get; set; }
        /// <summary>
        /// A symbol with no Symbols list counts as a single signature.
        /// </summary>
        public int SymbolsCount => Symbols?.Count ?? 1;
        public int CurrentSymbolIndex { get; set; }
        public string DisplayText { get; set; }
        public string SymbolDescription { get; set; }
        public string ParameterDescription { get; set; }
    }

    public class CodeCompletionPopupConfiguration
    {
        public CodeCompletionPopupConfiguration(ImageList imageList, AlphaImageList alphaImageList, Func<SymbolKind, int> getImageListIndexFunc)
        {
            ImageList = imageList;
            AlphaImageList = alphaImageList;
            GetImageListIndexFunc = getImageListIndexFunc;
        }

        public ImageList ImageList { get; }
        public AlphaImageList AlphaImageList { get; }
        public Func<SymbolKind, int> GetImageListIndexFunc { get; }
    }

    /// <summary>
    /// Code completion in an expression text box, from the debugger's completion service: the member list on '.' or
    /// Ctrl+Space, signature help on '(' and ','. Enter evaluates the expression when no list is shown.
    /// </summary>
    public abstract class EvaluationCodeCompletionControllerBase : IDisposable
    {
        private readonly ISite site;
        private readonly IScriptDebuggerBase debugger;
        private readonly SymbolDisplayCollectionService displayService = new SymbolDisplayCollectionService();
        private ICodeCompletionPopup popup;
        private IParameterInfoToolTip toolTip;
        private IList<Symbol> symbols;
        private IList<ParameterInfoSymbol> signatures;
        /// <summary>
        /// wordStart is the index where the word being completed begins, set by ShowCompletion and
        /// read by FillPopup and CompleteExpression; signature is the index of the signature now
        /// shown.
        /// </summary>
        private int wordStart, signature;

        protected EvaluationCodeCompletionControllerBase(ISite site, IScriptDebuggerBase debugger, TextBox expressionTextBox)
        {
            this.site = site;
            this.debugger = debugger;
            ExpressionTextBox = expressionTextBox;
            expressionTextBox.KeyDown += TextBox_KeyDown;
            expressionTextBox.TextChanged += TextBox_TextChanged;
        }

        /// <summary>What the controller needs from the dialog it works in.</summary>
        public interface ISite
        {
            void Close();
            string GetInitialExpression(string key);
            Task EvaluateCurrentExpressionAsync();
        }

        public TextBox ExpressionTextBox { get; }

        /// <summary>A completion list or signature help is shown.</summary>
        public bool IsActive => popup?.Visible == true || toolTip?.Visible == true;

        /// <summary>
        /// An empty text box falls back to the site's initial expression, or to the empty string
        /// when there is none; Caret is the selection start, never past the end of Text.
        /// </summary>
        private string Text => ExpressionTextBox.Text.Length > 0 ? ExpressionTextBox.Text : site.GetInitialExpression(null) ?? string.Empty;
        private int Caret => Math.Min(ExpressionTextBox.SelectionStart, Text.Length);
        /// <summary>
        /// The service is fetched anew on each use for the current execution position and may be
        /// null, in which case completion and signature help do nothing.
        /// </summary>
        private ICodeCompletionService Service => debugger.ExpressionEvaluator.GetCodeCompletionService(debugger.ExecutionPosition);

        /// <summary>Replaces the word being completed with <paramref name="text"/>.</summary>
        public void CompleteExpression(string text)
        {
            popup?.Close();
            // A null or empty choice only closes the list.
            if (string.IsNullOrEmpty(text))
                return;
            string expression = Text;
            int caret = Caret;
            // Example: in "obj.Na" with the caret at 6 and wordStart 4, completing "Name" gives
            // "obj.Name" with the caret at 8; text after the caret is kept.
            ExpressionTextBox.Text = expression.Substring(0, wordStart) + text + expression.Substring(caret);
            ExpressionTextBox.SelectionStart = wordStart + text.Length;
        }

        public void Dispose()
        {
            ExpressionTextBox.KeyDown -= TextBox_KeyDown;
            ExpressionTextBox.TextChanged -= TextBox_TextChanged;
            popup?.Close();
            toolTip?.Close();
        }

        protected abstract ICodeCompletionPopup CreateCodeCompletionPopup(CodeCompletionPopupConfiguration configuration);

        protected abstract IParameterInfoToolTip CreateParameterInfoToolTip(ParameterInfoToolTipConfiguration configuration);

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_';

        /// <summary>
        /// Popups are anchored below the text box, at the x position of the character before the
        /// caret.
        /// </summary>
        private Point CaretPoint() =>
            new Point(ExpressionTextBox.GetPositionFromCharIndex(Math.Max(0, Caret - 1)).X, ExpressionTextBox.Height);

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (popup?.Visible == true)
            {
                switch (e.KeyCode)
                {
                    case Keys.Up: popup.ChangeSelection(ChangePopupSelectionCommand.Up); break;
                    case Keys.Down: popup.ChangeSelection(ChangePopupSelectionCommand.Down); break;
                    case Keys.PageUp: popup.ChangeSelection(ChangePopupSelectionCommand.PageUp); break;
                    case Keys.PageDown: popup.ChangeSelection(ChangePopupSelectionCommand.PageDown); break;
                    case Keys.Enter: case Keys.Tab: CompleteExpression(popup.GetSelectedItem()); break;
                    case Keys.Escape: popup.Close(); break;
                    // Other keys reach the text box while the list is open, so typing keeps
                    // refiltering it through TextChanged.
                    default: return;
                }
            }
            else if (e.KeyCode == Keys.Escape && toolTip?.Visible == true)
                toolTip.Close();
            else if (e.KeyCode == Keys.Space && e.Control)
                ShowCompletion();
            else if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)
                site.EvaluateCurrentExpressionAsync();
            else
                return;

            // Handled keys never reach the text box, so the arrows don't move the caret and Enter
            // doesn't go through; the evaluation task is started without waiting for it.
            e.Handled = e.SuppressKeyPress = true;
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            int caret = Caret;
            char c = caret > 0 ? Text[caret - 1] : '\0';
            // While the list is open, further word characters at or after the word start refilter
            // it; a '.' opens a new list; any other character closes it.
            if (popup?.Visible == true && IsWordChar(c) && caret >= wordStart)
                FillPopup();
            else if (c == '.')
                ShowCompletion();
            else
                popup?.Close();

            // Signature help is handled separately from the list: '(' or ',' shows it again from
            // the first signature, and ')' closes it.
            if (c == '(' || c == ',')
                ShowParameterInfo();
            else if (c == ')')
                toolTip?.Close();
        }

        private void ShowCompletion()
        {
            string text = Text;
            int caret = Caret;
            // Walks back over letters, digits and underscores: in "foo.ba" with the caret at 6 the
            // word starts at 4, so "ba" is the prefix; right after a '.' the word start is the
            // caret and the prefix is empty.
            for (wordStart = caret; wordStart > 0 && IsWordChar(text[wordStart - 1]);)
                wordStart--;
            symbols = Service?.GetCompletionSymbols(text, caret);
            // With no symbols the method returns before any list is shown.
            if (symbols == null || symbols.Count == 0)
                return;
            // Created once and reused; the configuration has no image lists and uses the symbol
            // kind's numeric value as the image index.
            popup = popup ?? CreateCodeCompletionPopup(new CodeCompletionPopupConfiguration(null, null, kind => (int)kind));
            FillPopup();
            popup.Show(ExpressionTextBox, CaretPoint());
        }

        private void FillPopup()
        {
            string prefix = Text.Substring(wordStart, Math.Max(0, Caret - wordStart));
            popup.SetItems(displayService.SortSymbols(displayService.GetFilteredItems(symbols, prefix), prefix, true));
        }

        private void ShowParameterInfo()
        {
            int index = 0;
            // The index the service reports picks that parameter's description from each
            // signature's documentation; a signature without documentation shows its name and no
            // descriptions.
            var found = Service?.GetSignatures(Text, Caret, out index);
            if (found == null || found.Count == 0)
                return;
            signatures = found.Select(s => s.Documentation.Value).Select((d, i) => new ParameterInfoSymbol
            {
                DisplayText = d?.Definition ?? found[i].Name,
                SymbolDescription = d?.Summary,
                ParameterDescription = d?.Parameters != null && index < d.Parameters.Count ? d.Parameters[index] : null,
            }).ToList();
            toolTip = toolTip ?? CreateParameterInfoToolTip(new ParameterInfoToolTipConfiguration(ExpressionTextBox, ChangeSignature));
            ShowSignature(0);
        }

        /// <summary>
        /// Cycles through the signatures with wrap-around: with 3 signatures, -1 from 0 gives (0 -
        /// 1 + 3) % 3 = 2, and +1 from 2 gives 0.
        /// </summary>
        private void ChangeSignature(int delta) => ShowSignature((signature + delta + signatures.Count) % signatures.Count);

        private void ShowSignature(int index)
        {
            signature = index;
            var s = signatures[index];
            // The new symbol carries the full list and the current index, so the tooltip knows how
            // many signatures there are and which one is shown.
            toolTip.ShowPopup(new ParameterInfoSymbol
            {
                Symbols = signatures,
                CurrentSymbolIndex = index,
                DisplayText = s.DisplayText,
                SymbolDescription = s.SymbolDescription,
                ParameterDescription = s.ParameterDescription,
            }, CaretPoint());
        }
    }

    /// <summary>
    /// The completion controller of the evaluation dialog, with its own list popup and <see cref="ParameterInfoToolTip"/>.
    /// </summary>
    public class EvaluationCodeCompletionController : EvaluationCodeCompletionControllerBase
    {
        public EvaluationCodeCompletionController(ISite site, IScriptDebuggerBase debugger, TextBox expressionTextBox)
            : base(site, debugger, expressionTextBox)
        {
        }

        protected override ICodeCompletionPopup CreateCodeCompletionPopup(CodeCompletionPopupConfiguration configuration) =>
            new ListPopup(configuration, CompleteExpression);

        protected override IParameterInfoToolTip CreateParameterInfoToolTip(ParameterInfoToolTipConfiguration configuration) =>
            new ParameterInfoToolTip(configuration);

        private class ListPopup : Popup, ICodeCompletionPopup
        {
            private readonly ListBox list;

            public ListPopup(CodeCompletionPopupConfiguration configuration, Action<string> complete)
                : base(new ListBox { IntegralHeight = false })
            {
                list = (ListBox)Content;
                list.DoubleClick += (s, e) => complete(GetSelectedItem());
                Size = DisplayScaling.AutoScale(new Size(220, 150));
                // The popup neither takes focus nor closes by itself, so typing stays in the text
                // box and the controller decides when it closes.
                FocusOnOpen = false;
                AutoClose = false;
            }

            public void SetItems(IEnumerable<Symbol> items)
            {
                list.Items.Clear();
                list.Items.AddRange(items.Select(x => x.Name).ToArray<object>());
                // The first entry is selected so that Enter or Tab completes it right away.
                if (list.Items.Count > 0)
                    list.SelectedIndex = 0;
            }

            public IEnumerable<string> GetItems() => list.Items.Cast<string>();

            public string GetSelectedItem() => list.SelectedItem as string;

            public void ChangeSelection(ChangePopupSelectionCommand command)
            {
                // A page is the number of fully visible rows, at least one: 150 pixels of client
                // height with 15-pixel rows gives 10. The new index is clamped to the list, and an
                // empty list is left unchanged.
                int page = Math.Max(1, list.ClientSize.Height / list.ItemHeight);
                int step = command == ChangePopupSelectionCommand.Up ? -1 : command == ChangePopupSelectionCommand.Down ? 1
                    : command == ChangePopupSelectionCommand.PageUp ? -page : page;
                if (list.Items.Count > 0)
                    list.SelectedIndex = MathUtilities.Clamp(list.SelectedIndex + step, 0, list.Items.Count - 1);
            }
        }
    }
}
