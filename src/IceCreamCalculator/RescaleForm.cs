/*
 * Lets the user rescale a recipe's ingredient weights in a grid and then writes them back. Two
 * Recipe objects are kept: rin is the baseline that every recalculation starts from, and s is the
 * latest result. The grid has one row per ingredient (lock box, name, original weight, two
 * editable weight columns) and a read-only total row last. Leaving the total-weight box, toggling
 * a lock or moving the current cell rebuilds s from rin through BalanceWeight. Editing one
 * ingredient weight rebalances or scales the recipe and makes the result the new baseline. Apply
 * copies the weights in s into the caller's recipe only when the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
namespace IceCreamCalculator
{
    /// <summary>
    /// Recipe rescale form.
    /// </summary>
    public partial class RescaleForm : Form
    {
        /// <summary>
        /// Standard recipe, after rescaling.
        /// </summary>
        public Recipe s;

        /// <summary>
        /// Recipe, before rescaling.
        /// </summary>
        public Recipe rin;

        /// <summary>
        /// Both fields are built from the incoming recipe. rin serves as the baseline for
        /// recalculation, and s holds the current result.
        /// </summary>
        public RescaleForm(Recipe s)
        {
            InitializeComponent();
            Translator.TranslateControl(this);
            this.s = new Recipe(s);
            rin = new Recipe(s);
        }

        /// <summary>
        /// Open this dialog and apply results to standard.
        /// </summary>
        /// <param name="standard">Recipe to change.</param>
        /// <returns>True if changes has been made.</returns>
        public static bool Apply(Recipe standard)
        {
            /// Открытие диалога корректировки веса рецепта.
            using (RescaleForm rf = new RescaleForm(standard))
            {
                // Only OK writes back; Cancel or Esc leaves standard unchanged.
                if (rf.ShowDialog() == DialogResult.OK)
                {
                    // Weights are copied back by position, so s must keep the ingredient and
                    // add-in order it was built with.
                    for (int i = 0; i < rf.s.Ingredients.Count; i++)
                        standard.Ingredients[i].Weight = rf.s.Ingredients[i].Weight;
                    for (int i = 0; i < rf.s.AddIns.Count; i++)
                        standard.AddIns[i].Weight = rf.s.AddIns[i].Weight;
                    // Marks the recipe as needing a save and records an undo step after the
                    // weights have changed.
                    standard.NeedSave = true;
                    standard.AddUndo();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Use Recipe instead of Recipe2.
        /// </summary>
        /// <param name="standard"></param>
        [Obsolete("Apply is deprecated, please use Recipe instead of Recipe2.")]
        public static bool Apply(Recipe2 standard)
        {
            // This obsolete overload does nothing and always reports no change.
            return false;
        }

        private void RescaleForm_Load(object sender, EventArgs e)
        {
            // w is the baseline total weight. It fills all three weight cells of the total row and
            // the weight text box.
            double w = rin.Weight();
            for (int i = 0; i < rin.Ingredients.Count; i++)
            {
                Ingredient ing = rin.Ingredients[i];
                int index = dataGridView1.Rows.Add();
                dataGridView1.Rows[index].Cells[0].Value = ing.Locked;
                dataGridView1.Rows[index].Cells[1].Value = ing.Name;
                dataGridView1.Rows[index].Cells[2].Value = ing.Weight.ToString(CultureInfo.InvariantCulture);
                // Columns 3 and 4 both start with the weight from s. They are the two editable
                // views that CellValidated treats differently.
                dataGridView1.Rows[index].Cells[3].Value = s.Ingredients[i].Weight.ToString(CultureInfo.InvariantCulture);
                dataGridView1.Rows[index].Cells[4].Value = s.Ingredients[i].Weight.ToString(CultureInfo.InvariantCulture);
                // Ingredients whose Calc is non-empty get both editable weight cells made
                // read-only and tinted yellow.
                if (ing.Calc != "")
                {
                    dataGridView1.Rows[index].Cells[3].ReadOnly = true;
                    dataGridView1.Rows[index].Cells[3].Style.BackColor = Color.FromArgb(255, 255, 192);
                    dataGridView1.Rows[index].Cells[4].ReadOnly = true;
                    dataGridView1.Rows[index].Cells[4].Style.BackColor = Color.FromArgb(255, 255, 192);
                }
            }
            // The total row is added last. Other handlers find it as Rows.Count-1 and treat rows 0
            // to Ingredients.Count-1 as matching rin.Ingredients.
            int r = dataGridView1.Rows.Add();
            DataGridViewTextBoxCell dataGridViewCell = new DataGridViewTextBoxCell();
            dataGridViewCell.Value = "";
            // Swapping the checkbox cell for an empty text cell hides the lock box on the total
            // row. The lock loops stop at Ingredients.Count, so they never read this cell.
            dataGridView1.Rows[r].Cells[0] = dataGridViewCell;
            dataGridView1.Rows[r].Cells[1].Value = Translator.Tr(LTF.Total);
            dataGridView1.Rows[r].Cells[2].Value = w.ToString(CultureInfo.InvariantCulture);
            dataGridView1.Rows[r].Cells[3].Value = w.ToString(CultureInfo.InvariantCulture);
            dataGridView1.Rows[r].Cells[4].Value = w.ToString(CultureInfo.InvariantCulture);
            dataGridView1.Rows[r].Cells[0].ReadOnly = true;
            dataGridView1.Rows[r].Cells[1].ReadOnly = true;
            dataGridView1.Rows[r].Cells[2].ReadOnly = true;
            dataGridView1.Rows[r].Cells[3].ReadOnly = true;
            dataGridView1.Rows[r].Cells[4].ReadOnly = true;
            dataGridView1.Rows[r].Cells[0].Style.BackColor = Color.FromArgb(230, 230, 230);
            dataGridView1.Rows[r].Cells[1].Style.BackColor = Color.FromArgb(230, 230, 230);
            dataGridView1.Rows[r].Cells[2].Style.BackColor = Color.FromArgb(230, 230, 230);
            dataGridView1.Rows[r].Cells[3].Style.BackColor = Color.FromArgb(230, 230, 230);
            dataGridView1.Rows[r].Cells[4].Style.BackColor = Color.FromArgb(230, 230, 230);
            dataGridView1.Rows[r].Cells[1].Style.Font = new Font(LibFuncs.GetFontName(), 10, FontStyle.Bold);
            dataGridView1.Rows[r].Cells[2].Style.Font = new Font(LibFuncs.GetFontName(), 10, FontStyle.Bold);
            dataGridView1.Rows[r].Cells[3].Style.Font = new Font(LibFuncs.GetFontName(), 10, FontStyle.Bold);
            dataGridView1.Rows[r].Cells[4].Style.Font = new Font(LibFuncs.GetFontName(), 10, FontStyle.Bold);
            textWeight.Text = w.ToString(CultureInfo.InvariantCulture);            
            // Height grows 22 pixels per row. For example, 5 ingredients give 6 rows, so the
            // height is panel1.Height + 132 + 66.
            Size = new Size(Size.Width, panel1.Height + 22 * dataGridView1.Rows.Count+66);
            dataGridView1.AutoResizeColumns();
            dataGridView1.Refresh();
        }

        /// <summary>
        /// Parses with the invariant culture. On failure the result stays 0, and callers ignore the
        /// return value, so text like "1,5" becomes 0.
        /// </summary>
        private bool InputDouble(string s, out double result)
        {
            result = 0;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return true;
            return false;
        }

        /// <summary>
        /// Runs when the total-weight box loses focus. Whether the edit is rejected depends on
        /// ICEAPI.ValidateNumber, and AllChecked runs only after validation succeeds.
        /// </summary>
        private void Form_CancelButtonClosing(object sender, CancelEventArgs e)
        {
            ICEAPI.ValidateNumber(sender, e, null, null);
        }

        private void AllChecked(object sender, EventArgs e)
        {
            /// Пересчитывает сумму весов компонентов (s), зафиксированных чек-боксами столбца "Lock" и "Total" (max+weight/total+weight)
            /// вдоль всей таблицы dataGridView.
            double sum = 0;
            // Sums the current weights in s for every locked row.
            for (int i = 0; i < rin.Ingredients.Count; i++)
                if(dataGridView1.Rows[i].Cells[0].Value!=null && (bool)dataGridView1.Rows[i].Cells[0].Value) sum += s.Ingredients[i].Weight;
            double total;
            InputDouble(textWeight.Text, out total);
            // The total cannot drop below the locked weight. For example, locks at 300 and 200
            // with 400 typed give 500.
            total=Math.Max(total, sum);
            textWeight.Text = total.ToString(CultureInfo.InvariantCulture);
            RecalculateAll();
        }

        private void RecalculateAll()
        {
            /// Корректирует все веса компонентов (dataGridView1, столбцы 3 и 4) в зависимости от общего веса (textWeight),
            /// за исключением компонентов, зафиксированных флажками (всё по нормали во избежание рекурсии).
            /// Нетронутой остаётся таблица rin.
            if (textWeight.Text == "")
                return;
            // An unparsable total becomes 0 through InputDouble.
            double tw;
            InputDouble(textWeight.Text, out tw);
            // s is rebuilt from rin each time, so repeated recalculations start from the same
            // baseline instead of building on each other.
            s = new Recipe(rin);
            // The indices of locked rows are passed to BalanceWeight along with the target total.
            List<int> ind = new List<int>();
            for (int i = 0; i < rin.Ingredients.Count; i++)
                if(dataGridView1.Rows[i].Cells[0].Value!=null && (bool)dataGridView1.Rows[i].Cells[0].Value) ind.Add(i);
            s.BalanceWeight(tw, ind);
            for (int i = 0; i < s.Ingredients.Count; i++)
            {
                dataGridView1.Rows[i].Cells[3].Value = s.Ingredients[i].Weight.ToString(CultureInfo.InvariantCulture);
                dataGridView1.Rows[i].Cells[4].Value = s.Ingredients[i].Weight.ToString(CultureInfo.InvariantCulture);
            }
            // The total row shows the new sum of s.
            int r = dataGridView1.Rows.Count-1;
            dataGridView1.Rows[r].Cells[3].Value = s.Weight().ToString(CultureInfo.InvariantCulture);
            dataGridView1.Rows[r].Cells[4].Value = s.Weight().ToString(CultureInfo.InvariantCulture);
        }

        private void RescaleForm_Shown(object sender, EventArgs e)
        {
            // Focuses the total box with its text selected, so a new total can be typed at once.
            textWeight.Select();
            textWeight.SelectAll();
            textWeight.Focus();
        }

        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e) //Дополнительный событийный обработчик Content Click
        {
        }

        private void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e) //Не критичный событийный обработчик изменения состояния ячейки
        {
            // Commits checkbox clicks immediately, so CellValueChanged fires on the click itself
            // and not only when the cell is left.
            if (dataGridView1.CurrentCell is DataGridViewCheckBoxCell)
            {
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dataGridView_CurrentCellChanged(object? sender, EventArgs e)
        {
            // Each move of the current cell recalculates from rin with the current total and
            // locks.
            RecalculateAll();
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e) //Событийный обработчик изменения значения ячейки
        {
            // Only lock toggles trigger a recalculation. RecalculateAll itself writes columns 3
            // and 4, so reacting to those columns would re-enter it.
            if (e.ColumnIndex == 0)
                RecalculateAll();
        }

        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) //Событийный обработчик проверки ячейки на соответствие маске
        {
            if (e.ColumnIndex > 2)
            {
                double d;
                // Weight columns reject text that ICEAPI.GetWeight cannot parse, and the cell
                // keeps focus until it is corrected.
                e.Cancel = !ICEAPI.GetWeight(e.FormattedValue.ToString(),out d);
            }
        }

        /// <summary>
        /// Wired to CellEndEdit, so it runs after a weight edit is committed.
        /// </summary>
        private void dataGridView_CellValidated(object sender, DataGridViewCellEventArgs e) //Событийный обработчик изменения веса конкретного c-та
        {
            if (e.ColumnIndex < 3) return;
            // The total row is skipped; the total is changed only through the text box.
            if (e.RowIndex >= dataGridView1.Rows.Count - 1) return; //Для общего веса должно быть отдельное неперекрываемое правило - для удобства ввода
            if (textWeight.Text == "")
                return;
            double tw, val;
            InputDouble(textWeight.Text, out tw);
            ICEAPI.GetWeight(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(),out val);
            // Rewrites the cell in invariant form.
            dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = val.ToString(CultureInfo.InvariantCulture);
            // In column 3 the edited row is held at val together with the locked rows, and
            // BalanceWeight fits the rest to the current total.
            if (e.ColumnIndex == 3)
            {
                double w=rin.Ingredients[e.RowIndex].Weight;
                s = new Recipe(rin);
                s.Ingredients[e.RowIndex].Weight = val;
                List<int> ind = new List<int>();
                ind.Add(e.RowIndex);
                for (int i = 0; i < rin.Ingredients.Count; i++)
                    if (dataGridView1.Rows[i].Cells[0].Value != null && (bool)dataGridView1.Rows[i].Cells[0].Value) ind.Add(i);
                s.BalanceWeight(tw, ind);
            }
            else
            {
                double w = rin.Ingredients[e.RowIndex].Weight;
                // Column 4 scales the whole recipe. For example, a baseline of 200 with 300
                // entered gives a scale of 1.5 for every ingredient. A weight of zero or below
                // returns before anything is rebuilt.
                double scale = val / w;
                if (val <= 0 || w <= 0) return;
                s = new Recipe(rin);
                s.ScaleWeight(scale);
            }
            // The result becomes the new baseline, so later recalculations start from the edited
            // weights. The text box takes the new total.
            rin = new Recipe(s);
            for (int i = 0; i < rin.Ingredients.Count; i++)
            {
                dataGridView1.Rows[i].Cells[3].Value = rin.Ingredients[i].Weight.ToString(CultureInfo.InvariantCulture);
                dataGridView1.Rows[i].Cells[4].Value = rin.Ingredients[i].Weight.ToString(CultureInfo.InvariantCulture);
            }
            int r = dataGridView1.Rows.Count-1;
            dataGridView1.Rows[r].Cells[3].Value = rin.Weight().ToString(CultureInfo.InvariantCulture);
            dataGridView1.Rows[r].Cells[4].Value = rin.Weight().ToString(CultureInfo.InvariantCulture);
            textWeight.Text = rin.Weight().ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The dialog closes through the button's DialogResult of OK, and Apply then reads s.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
        }

        private void RescaleForm_HelpButtonClicked(object? sender, CancelEventArgs e)
        {
            // Cancelling stops the default help-cursor mode, and the help page opens instead.
            e.Cancel=true;
            ICEAPI.ProcessStart ("https://docs.example/help-start/calculator/?lang=en#view-rescale", "");
        }
    }
}
