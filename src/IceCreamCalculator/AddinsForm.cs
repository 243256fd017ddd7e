/*
 * Runs a modal grid editor for a recipe's add-in ingredients. Apply opens the form, and Load
 * copies each add-in into a row (name, weight, comment, density, cost per kg, infusion flag),
 * keeping the source Ingredient in the row's Tag. Buttons add rows from the ingredient database or
 * from other recipes, refusing any recipe that would end up nested inside itself. Other buttons
 * delete rows or open helper dialogs for density and cost, and edits are checked and refresh a
 * total volume label. Only the OK click rewrites recipe.AddIns from the rows, so Cancel leaves
 * that list as it was.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Globalization;
using DALVEREX.Telnora;

namespace IceCreamCalculator
{
    public partial class AddinsForm : Form
    {
        /// <summary>
        /// Win32 SendMessage, used with WM_SETREDRAW to stop the grid repainting while Load adds
        /// rows in bulk and to turn repainting back on afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);
        private const int WM_SETREDRAW = 11;

        // the empty text the form compares cells with
        static class Ingredients { public static class Enabled { public static string ToStr() => ""; } }

        /// <summary>
        /// The recipe being edited; BtnOK_Click clears and refills its AddIns list, and its ID is
        /// the root for the self-nesting checks.
        /// </summary>
        private readonly Recipe recipe;
        /// <summary>
        /// True only while AddinsForm_Load fills the grid, so IngredientList_CellValidating does
        /// not reject the rows being loaded.
        /// </summary>
        private bool fLoading = false;

        public AddinsForm(Recipe r)
        {
            InitializeComponent();

            Translator.TranslateControl(this);

            recipe = r;

            System.Reflection.PropertyInfo propertyInfo = ingredientList.GetType().GetProperty(Ingredients.Enabled.ToStr(),
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            if (propertyInfo != null)
            {
                propertyInfo.SetValue(ingredientList,true, null);
            }
        }

        [Obsolete]
        public static bool Apply(Recipe2 r)
        {
            return false;
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK; by then BtnOK_Click has already
        /// rewritten r.AddIns. The using statement disposes the form after the dialog closes.
        /// </summary>
        public static bool Apply(Recipe r)
        {
            using AddinsForm m = new(r);
            if (m.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        private void AddinsForm_Load(object sender, EventArgs e)
        {

            lblTotalWeight.Text = Ingredients.Enabled.ToStr();
            // The shared ICCForm.ShowAddins setting is read here and written back only in
            // BtnOK_Click, so cancelling keeps the old value.
            chkShowAddins.Checked = ICCForm.ShowAddins;

            fLoading = true;
            // Redraw stays off until after CalcWeight, so the rows do not repaint one by one.
            SendMessage(ingredientList.Handle, WM_SETREDRAW, false, 0);
            ingredientList.Rows.Clear();

            foreach (Ingredient i in recipe.AddIns)
            {

                double dpl = i.Density;
                int n = ingredientList.Rows.Add();
                ingredientList.Rows[n].Cells[0].Value = i.Name;
                ingredientList.Rows[n].Cells[1].Value = i.WeightStr;
                ingredientList.Rows[n].Cells[2].Value = i.Comment;
                // Density is written with five decimals here, whereas rows added later use two.
                ingredientList.Rows[n].Cells[3].Value = dpl.ToString("0.00000", CultureInfo.InvariantCulture);
                ingredientList.Rows[n].Cells[4].Value = i.CostPerKgStr;
                ingredientList.Rows[n].Cells[5].Value = i.Infusion;
                // The Tag keeps the original Ingredient so OK and double-click can rebuild from
                // it; the grid cells only carry the editable values.
                ingredientList.Rows[n].Tag = i;
            }

            CalcWeight();
            SendMessage(ingredientList.Handle, WM_SETREDRAW, true, 0);
            ingredientList.AutoResizeColumns();
            ingredientList.Refresh();
            fLoading = false;
        }

        /// <summary>
        /// Sums weight divided by density over every row whose infusion box is unchecked or unset,
        /// giving volume. For example, 200 in the weight cell and 1.25 in the density cell add 160.
        /// Rows with an empty weight or density cell are skipped.
        /// </summary>
        private void CalcWeight()
        {
            double total = 0;
            for (int i = 0; i < ingredientList.Rows.Count; i++)
            {
                if (ingredientList.Rows[i].Cells[1].Value == null || ingredientList.Rows[i].Cells[3].Value == null)
                    continue;
                double dweight = ICEAPI.GetWeight(ingredientList.Rows[i].Cells[1].Value.ToString());
                double dpl = ICEAPI.GetWeight(ingredientList.Rows[i].Cells[3].Value.ToString());
                if (ingredientList.Rows[i].Cells[5].Value == null ||
                    !(bool)ingredientList.Rows[i].Cells[5].Value)
                {
                    total += dweight / dpl;
                }
            }

            // A zero density with a non-zero weight makes the sum infinite; the label then gets
            // the Ingredients.Enabled text instead of a number.
            if (double.IsInfinity(total))
            {
                lblTotalWeight.Text = Ingredients.Enabled.ToStr();
                return;
            }

            lblTotalWeight.Text = total.ToString("0.00", CultureInfo.InvariantCulture) + AddinsTexts.calculator_volume_unit;

        }

        /// <summary>
        /// The designer gives btnOK DialogResult.OK, so the form closes after this handler has
        /// rebuilt the add-in list.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {

            ICCForm.ShowAddins = chkShowAddins.Checked;
            recipe.AddIns.Clear();
            for (int i = 0; i < ingredientList.Rows.Count; i++)
            {
                // Rows whose name cell is null, or whose trimmed name equals the
                // Ingredients.Enabled text, are left out of the recipe.
                if (ingredientList.Rows[i].Cells[0].Value == null)
                    continue;
                if (ingredientList.Rows[i].Cells[0].Value.ToString().Trim() == Ingredients.Enabled.ToStr())
                    continue;

                // Rows added without a Tag get a fresh Ingredient. Only the weight, comment and
                // infusion cells are read back; the density and cost cells are not read here.
                Ingredient ig = ingredientList.Rows[i].Tag as Ingredient;
                Ingredient icr = null;

                if (ig != null)
                {
                    icr = new(ig);
                }
                else
                {
                    icr = new Ingredient();
                }


                if (ingredientList.Rows[i].Cells[1].Value != null)
                {
                    icr.Weight = ICEAPI.GetWeight(ingredientList.Rows[i].Cells[1].Value.ToString());
                }
                if (ingredientList.Rows[i].Cells[2].Value != null)
                {
                    icr.Comment = ingredientList.Rows[i].Cells[2].Value.ToString();
                }
                if (ingredientList.Rows[i].Cells[5].Value != null)
                {
                    icr.Infusion = (bool)ingredientList.Rows[i].Cells[5].Value;
                }

                recipe.AddIns.Add(icr);
            }
        }

        private void IngredientList_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (this.fLoading)
                return;

            // Only weight, density and cost cells are parsed. A non-blank entry that
            // ICEAPI.GetWeight cannot parse sets Cancel, which keeps the user in the cell until it
            // is corrected.
            if (e.ColumnIndex == 1 || e.ColumnIndex == 3 || e.ColumnIndex == 4)
            {
                if (e.FormattedValue.ToString().Trim() != Ingredients.Enabled.ToStr())
                {
                    // try to parse float for weight
                    e.Cancel = !ICEAPI.GetWeight(e.FormattedValue.ToString().Trim(), out double j);
                }
            }
        }

        private void BtnAddFromDB_Click(object sender, EventArgs e)
        {
            // The picker returns the chosen ingredients; an empty list means nothing was picked.
            List<Ingredient> ilist = IngredientDatabaseForm.Apply(true);

            if (ilist.Count <= 0)
                return;

            foreach (Ingredient i in ilist)
            {

                // A GramPermL of zero or less falls back to the estimate, so GramPermL 0 with
                // EstimatedDensity 1.03 shows "1.03".
                double dpl = i.GramPermL <= 0 ? i.EstimatedDensity : i.GramPermL;
                int n = ingredientList.Rows.Add();
                ingredientList.Rows[n].Cells[0].Value = i.Name;
                ingredientList.Rows[n].Cells[1].Value = i.WeightStr;
                ingredientList.Rows[n].Cells[2].Value = i.Comment;
                ingredientList.Rows[n].Cells[3].Value = dpl.ToString("0.00", CultureInfo.InvariantCulture);
                ingredientList.Rows[n].Cells[4].Value = i.CostPerKgStr;
                ingredientList.Rows[n].Tag = i;
                CalcWeight();
            }
            // Selects the weight cell of the last added row and opens it for editing, so the user
            // can type a weight right away.
            ingredientList.Rows[ingredientList.Rows.Count - 1].Cells[1].Selected = true;
            ingredientList.BeginEdit(true);
        }
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            if (ingredientList.SelectedCells.Count <= 0)
                return;
            // Remembers the first selected row so a nearby row can be reselected after removal.
            int ix = ingredientList.SelectedCells[0].RowIndex;
            foreach (DataGridViewCell c in ingredientList.SelectedCells)
            {
                if (!c.OwningRow.IsNewRow)
                {
                    ingredientList.Rows.Remove(c.OwningRow);
                }
            }
            // Clamps to the new last row. With three rows and row 2 deleted, ix becomes 1. If the
            // grid is now empty, ix is -1 and the method returns early.
            if (ix >= ingredientList.Rows.Count)
                ix = ingredientList.Rows.Count - 1;
            if (ix < 0)
                return;
            ingredientList.ClearSelection();
            ingredientList.Rows[ix].Cells[0].Selected = true;
            CalcWeight();
        }

        private void AddinsForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {

            // Setting Cancel stops the form from entering the built-in help mode; the help link is
            // opened instead.
            e.Cancel = true;
            ICEAPI.ProcessStart(AddinsTexts.url_HelpIngredientList, Ingredients.Enabled.ToStr());

        }

        private void BtnCalcGramPerMl_Click(object sender, EventArgs e)
        {

            if (ingredientList.SelectedCells.Count <= 0)
                return;

            // Works on the row of the first selected cell. The current density is passed by ref
            // and only written back when the dialog returns true.
            int row = ingredientList.SelectedCells[0].RowIndex;

            double dpl = 0;
            if (ingredientList.Rows[row].Cells[3].Value != null)
            {
                dpl = ICEAPI.GetWeight(ingredientList.Rows[row].Cells[3].Value.ToString());
            }

            if (CalcGrampermlForm.Apply(ref dpl))
            {
                ingredientList.Rows[row].Cells[3].Value = dpl.ToString("0.00", CultureInfo.InvariantCulture);
                CalcWeight();
            }
        }

        private void BtnCostCalc_Click(object sender, EventArgs e)
        {
            if (ingredientList.SelectedCells.Count <= 0)
                return;

            // The value returned by CostForm.Apply is always written back. The total is not
            // recalculated because cost does not enter CalcWeight.
            int row = ingredientList.SelectedCells[0].RowIndex;

            double cost = 0;
            if (ingredientList.Rows[row].Cells[4].Value != null)
            {
                cost = ICEAPI.GetWeight(ingredientList.Rows[row].Cells[4].Value.ToString());
            }
            cost = CostForm.Apply(cost);
            ingredientList.Rows[row].Cells[4].Value = cost.ToString("0.00", CultureInfo.InvariantCulture);

        }

        private void IngredientList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Column 5 is the infusion checkbox; toggling it changes which rows count toward the
            // total volume.
            if (e.ColumnIndex == 5)
            {
                CalcWeight();
            }
        }

        private void ingredientList_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {

            // Checkbox clicks stay uncommitted until the cell is left, so committing here makes
            // CellValueChanged fire at once and the total update on the click.
            if (ingredientList.CurrentCell is DataGridViewCheckBoxCell)
            {
                ingredientList.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// The designer wires this to CellEndEdit, so the total is recomputed after every finished
        /// cell edit.
        /// </summary>
        private void ingredientList_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            CalcWeight();
        }

        private void CheckBox2_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void IngredientList_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                // Only a double-click on the name column opens an editor. The row's ingredient is
                // edited through a copy built from the Tag.
                if (e.ColumnIndex == 0)
                {
                    Ingredient icr0 = ingredientList.Rows[e.RowIndex].Tag as Ingredient;
                    Ingredient icr = new Ingredient(icr0);
                    // A RecipeID of zero or more marks a row made from another recipe's mix. That
                    // recipe is edited through a copy, saved and recalculated, and the row is then
                    // rebuilt from its IMix. The row's previous weight and comment are kept. If
                    // the ID is not in AppData, nothing happens.
                    if (icr.RecipeID >= 0)
                    {
                        if (AppData.Instance.Recipes.ContainsKey(icr.RecipeID))
                        {
                            Recipe r = new Recipe(AppData.Instance.Recipes[icr.RecipeID]);
                            if (EditRecipeForm.Apply(r))
                            {
                                r.Save();
                                r.Calc();
                                icr = new(r.IMix);
                                icr.Weight = icr0.Weight;
                                icr.Comment = icr0.Comment;
                                int n = e.RowIndex;
                                double dpl = icr.GramPermL <= 0 ? icr.EstimatedDensity : icr.GramPermL;
                                ingredientList.Rows[n].Cells[0].Value = icr.Name;
                                ingredientList.Rows[n].Cells[1].Value = icr.WeightStr;
                                ingredientList.Rows[n].Cells[2].Value = icr.Comment;
                                ingredientList.Rows[n].Cells[3].Value = dpl.ToString("0.00", CultureInfo.InvariantCulture);
                                ingredientList.Rows[n].Cells[4].Value = icr.CostPerKgStr;
                                ingredientList.Rows[n].Tag = icr;
                                CalcWeight();

                            }
                        }

                    }
                    else
                    {
                        // Plain ingredients are edited and saved, and the row is refreshed from
                        // the edited copy, including its weight and comment.
                        if (EditIngredientForm.Apply(icr))
                        {
                            icr.Save();
                            int n = e.RowIndex;
                            double dpl = icr.GramPermL <= 0 ? icr.EstimatedDensity : icr.GramPermL;
                            ingredientList.Rows[n].Cells[0].Value = icr.Name;
                            ingredientList.Rows[n].Cells[1].Value = icr.WeightStr;
                            ingredientList.Rows[n].Cells[2].Value = icr.Comment;
                            ingredientList.Rows[n].Cells[3].Value = dpl.ToString("0.00", CultureInfo.InvariantCulture);
                            ingredientList.Rows[n].Cells[4].Value = icr.CostPerKgStr;
                            ingredientList.Rows[n].Tag = icr;
                            CalcWeight();
                        }
                    }
                }
            }
        }

        private void ButtonRecipe_Click(object sender, EventArgs e)
        {
            // Moves focus off the grid so any open cell edit ends before the recipe picker opens.
            panel2.Focus();
            List<Recipe> rlist = RecipeDBForm.Apply(true);
            if (rlist != null)
            {
                List<Ingredient> ilist = new();
                foreach (Recipe r in rlist)
                {
                    // A recipe cannot be added to itself, and a recipe whose nesting leads back is
                    // skipped with a message. Only accepted recipes contribute their IMix
                    // ingredient.
                    if (r.ID == recipe.ID)
                    {
                        MessageBox.Show(AddinsTexts.msg_cant_insert_self + r.Name);
                        continue;
                    }
                    if (CheckRecLoop(recipe.ID, r.ID))
                    {
                        MessageBox.Show(AddinsTexts.msg_cant_insert_self_loop + r.Name);
                        continue;
                    }

                    ilist.Add(r.IMix);
                }

                if (ilist.Count > 0)
                {
                    foreach (Ingredient i in ilist)
                    {
                        double dpl = i.GramPermL <= 0 ? i.EstimatedDensity : i.GramPermL;
                        int n = ingredientList.Rows.Add();
                        ingredientList.Rows[n].Cells[0].Value = i.Name;
                        ingredientList.Rows[n].Cells[1].Value = i.WeightStr;
                        ingredientList.Rows[n].Cells[2].Value = i.Comment;
                        ingredientList.Rows[n].Cells[3].Value = dpl.ToString("0.00", CultureInfo.InvariantCulture);
                        ingredientList.Rows[n].Cells[4].Value = i.CostPerKgStr;
                        ingredientList.Rows[n].Tag = i;
                        CalcWeight();
                    }
                    ingredientList.Rows[ingredientList.Rows.Count - 1].Cells[1].Selected = true;
                    ingredientList.BeginEdit(true);
                }
            }
        }

        /// <summary>
        /// Seeds the visited set with the edited recipe and the candidate, then walks the
        /// candidate's nested recipes. For example, editing recipe 1 and adding recipe 2, whose
        /// add-in comes from recipe 1, finds 1 already in the set and returns true.
        /// </summary>
        private bool CheckRecLoop(int idorg, int idnew)
        {
            Set<int> ss = new();
            ss.Add(idorg);
            ss.Add(idnew);
            return CheckRecLoop(idnew, ss);
        }

        /// <summary>
        /// Depth-first walk over both Ingredients and AddIns. Any nested RecipeID already in the
        /// set returns true, so a recipe reached twice by any path counts as a loop, not only a
        /// real cycle.
        /// </summary>
        private bool CheckRecLoop(int id, Set<int> ss)
        {
            Recipe r = AppData.Instance.Recipes[id];
            foreach (Ingredient m in r.Ingredients)
            {
                if (m.RecipeID >= 0)
                {
                    if (ss.Contains(m.RecipeID))
                    {
                        return true;
                    }
                    ss.Add(m.RecipeID);
                    if (CheckRecLoop(m.RecipeID, ss))
                        return true;
                }
            }
            foreach (Ingredient m in r.AddIns)
            {
                if (m.RecipeID >= 0)
                {
                    if (ss.Contains(m.RecipeID))
                    {
                        return true;
                    }
                    ss.Add(m.RecipeID);
                    if (CheckRecLoop(m.RecipeID, ss))
                        return true;
                }
            }
            return false;
        }
    }
}
