using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.Json;
using Veldevik.Scripter;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;

namespace IceCreamCalculator
{
    public partial class ICCForm : Form
    {
        // user32's SendMessage under this name; Mono lacks user32
        private static int SendWindowMessage(IntPtr hWnd, int msg, bool wParam, int lParam) => SendMessage(hWnd, msg, wParam, lParam);

        private void RecipeGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    ingredientGrid.ClearSelection();
                    ingredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
                }

                List<string> gridNames = new List<string>();
                foreach (string file in Directory.GetFiles(ICEAPI.DataFolder, LTF.CSVFileMask()))
                {
                    gridNames.Add(Path.GetFileNameWithoutExtension(file));
                }

                ContextMenuStrip menu = new ContextMenuStrip();
                menu.ShowCheckMargin = false;
                menu.ShowImageMargin = false;


                if (e.ColumnIndex == 0 && e.RowIndex >= 0 &&
                    ingredientGrid.Rows[e.RowIndex].ReadOnly == false)
                {
                    menu.Items.Add(LTF.Add, null, AddIngredientMenuItem_Click);
                    if (e.RowIndex < ingredientGrid.Rows.Count - 2)
                        menu.Items.Add(LTF.Replace, null, ReplaceIngredientMenuItem_Click);

                    menu.Items.Add(new ToolStripSeparator());
                }

                menu.Items.Add(LTF.VisibleColumns, null, tableMenuItem_Click);
                menu.Items.Add(LTF.Save, null, saveToolStripMenuItem_Click);
                if (gridNames.Count > 0)
                {
                    ToolStripMenuItem deleteItem = new ToolStripMenuItem(LTF.Delete);
                    foreach (string gridName in gridNames)
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem(gridName, null, DeleteGridToolStripMenuItem_Click);
                        if (GridName == gridName)
                            item.ForeColor = Color.Red;
                        deleteItem.DropDownItems.Add(item);
                    }

                    menu.Items.Add(deleteItem);
                }

                menu.Items.Add(new ToolStripSeparator());
                ToolStripMenuItem layoutItem = new ToolStripMenuItem(LTF.Default, null, defGridToolStripMenuItem_Click);
                if (GridName == LTF.SimpleCSVFileName || GridName == LTF.E)
                    layoutItem.ForeColor = Color.Red;
                menu.Items.Add(layoutItem);
                layoutItem = new ToolStripMenuItem(LTF.Simple, null, prefferredGridToolStripMenuItem_Click);
                if (GridName == LTF.Simple2CSVFileName)
                    layoutItem.ForeColor = Color.Red;
                menu.Items.Add(layoutItem);

                if (gridNames.Count > 0)
                {
                    menu.Items.Add(new ToolStripSeparator());
                    foreach (string gridName in gridNames)
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem(gridName, null, SavedPanelToolStripMenuItem2_Click);
                        if (GridName == gridName)
                            item.ForeColor = Color.Red;
                        menu.Items.Add(item);
                    }
                }

                menu.Show(Cursor.Position);
            }

            if (e.Button == MouseButtons.Left &&
                e.RowIndex >= 0 && e.ColumnIndex == 0 && e.RowIndex < ingredientGrid.Rows.Count - 2)
            {
                Ingredient2 ingredient = ingredientGrid.Rows[e.RowIndex].Tag as Ingredient2;
                if (ingredient != null)
                {
                    int checkerBoxWidth = ingredientGrid.Rows[e.RowIndex].Cells[0].Size.Width;
                    if (e.X > checkerBoxWidth - 17)
                    {
                        ingredient.Balance = !ingredient.Balance;
                        ingredientGrid.Refresh();
                    }
                }
            }
        }

        private void AddIngredientMenuItem_Click(object sender, EventArgs e)
        {
            AddIngredientButton_Click(sender, e);
        }

        private void ReplaceIngredientMenuItem_Click(object sender, EventArgs e)
        {
            EditClick(sender, e);
        }

        private void RecipeGrid_SelectionChanged(object sender, EventArgs e)
        {
            UpdateIngredientBar();
            ingredientGrid.Refresh();
        }

        /// <summary>
        /// Update controls on form creation and when ingredient selection is changed.
        /// </summary>
        private void UpdateIngredientBar()
        {
            if (ingredientGrid.SelectedCells.Count > 0)
            {
                int rowIndex = ingredientGrid.SelectedCells[0].RowIndex;
                if (rowIndex < ingredientGrid.Rows.Count - 2 && rowIndex >= 0 &&
                    rowIndex < legacyRecipe.ingredients.Count)
                {
                    ingredientNameLabel.Visible = true;
                    ingredientWeightUnitLabel.Visible = true;
                    ingredientModifyWeightButton.Visible = true;
                    ingredientWeightBox.Visible = true;
                    ingredientWeightTrackBar.Visible = true;
                    amountRangeControl.Visible = amountRangeLabel.Visible = legacyRecipe.ingredients.Count > 1;
                    ingredientOptionsButton.Visible = true;

                    Ingredient2 ingAct = legacyRecipe.ingredients[rowIndex];
                    double weight = ingAct.Weight;
                    trackBarStartWeight = weight;
                    ingredientNameLabel.Text = ingAct.Name;
                    ingredientWeightBox.Text = ingAct.WeightStr;
                    ingredientWeightTrackBar.Value = 500;
                    double fraction = ingAct.Weight / legacyRecipe.Weight();
                    amountRangeControl.Value = (int)(fraction * 1000.0);
                    amountRangeControl.SelectedMin = (int)(ingAct.AmountMin.Val * 1000.0);
                    amountRangeControl.SelectedMax = (int)(ingAct.AmountMax.Val * 1000.0);
                    bool edit = ingAct.Calc == LTF.E;
                    ingredientNameLabel.Enabled = edit;
                    ingredientWeightBox.Enabled = edit;
                    ingredientWeightTrackBar.Enabled = edit;
                    ingredientOptionsButton.Enabled = edit;
                    amountRangeControl.EnableTracking = edit;
                    amountRangeControl.Refresh();

                    ingredientGrid.Rows[rowIndex].Cells[(int)ColId.Balance].ReadOnly = !edit;
                }
                else
                {
                    ingredientNameLabel.Visible = false;
                    ingredientWeightUnitLabel.Visible = false;
                    ingredientModifyWeightButton.Visible = false;
                    ingredientWeightBox.Visible = false;
                    ingredientWeightTrackBar.Visible = false;
                    ingredientOptionsButton.Visible = false;
                    amountRangeControl.Visible = amountRangeLabel.Visible = false;
                }
            }
            else
            {
                ingredientNameLabel.Visible = false;
                ingredientWeightUnitLabel.Visible = false;
                ingredientModifyWeightButton.Visible = false;
                ingredientWeightBox.Visible = false;
                ingredientWeightTrackBar.Visible = false;
                ingredientOptionsButton.Visible = false;
                amountRangeControl.Visible = amountRangeLabel.Visible = false;
            }
        }

#if false // built from ICCForm.IngredientGrid.cs
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
#endif

        private void IngredientWeightTrackBar_ValueChanged(object sender, EventArgs e)
        {
            int selRowIndex = ingredientGrid.SelectedCells[0].RowIndex;
            Ingredient2 ingAct = legacyRecipe.ingredients[selRowIndex];
            double factor = 2.0 * (double)ingredientWeightTrackBar.Value / 1000.0;
            double weight = trackBarStartWeight * factor;
            ingAct.Weight = weight;
            if (ingAct.Weight != trackBarStartWeight)
            {
                UpdateFormulasAndGrid();
                legacyRecipe.NeedSave = true;
            }

            ingredientWeightBox.Text = ingAct.WeightStr;

            SendWindowMessage(recipeTabs.SelectedTab.Handle, 11, false, 0);

            RefreshIngredientRow(selRowIndex);

            double fraction = ingAct.Weight / legacyRecipe.Weight();
            amountRangeControl.Value = (int)(fraction * 1000.0);

            Refresh();
            SendWindowMessage(recipeTabs.SelectedTab.Handle, 11, true, 0);
        }

        private void IngredientWeightBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ICEAPI.ValidateNumeric(sender, e);
        }

        private void IngredientWeightBox_Validated(object sender, EventArgs e)
        {
            double wei = ICEAPI.GetWeight(ingredientWeightBox.Text);

            int selRowIndex = ingredientGrid.SelectedCells[0].RowIndex;
            legacyRecipe.ingredients[selRowIndex].Weight = wei;
            UpdateFormulasAndGrid();
            legacyRecipe.NeedSave = true;
            legacyRecipe.AddUndo();
            RefreshIngredientRow(selRowIndex);

            ShowResults();
            Refresh();
            UpdateIngredientBar();
        }

        private void bh(object sender, EventArgs e) { }

        private void IngredientWeightTrackBar_Validated(object sender, EventArgs e) { }

        private void WeightTrackBar_MouseUp(object sender, MouseEventArgs e)
        {
            legacyRecipe.AddUndo();

            undoButton.Enabled = legacyRecipe.U.CanUndo();
            redoButton.Enabled = legacyRecipe.U.CanRedo();

            UpdateIngredientBar();

            ingredientGrid.Refresh();
        }

        private void bi(object sender, EventArgs e) { }

        private void bJ(object sender, EventArgs e) { }

        private void NutrientsButton_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            NutrientsForm.Apply(activeRecipe);
        }

        private void FreezingCurveButton_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();

            FreezingCurveForm.Apply(activeRecipe, RecipeCompareTo);
            Recalculate();
        }

        private void Rescale_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            if (RescaleForm.Apply(legacyRecipe))
                Recalculate();
        }

        private void TotalWeightBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ICEAPI.ValidateNumeric(sender, e);
        }

        private void TotalWeightBox_Validated(object sender, EventArgs e)
        {
            double output;
            ICEAPI.GetWeight(totalWeightBox.Text, out output);
            if (activeRecipe.Weight() != output)
            {
                activeRecipe.BalanceWeightAdvanced(output, -1);
                activeRecipe.NeedSave = true;

                RefreshIngredientCells();
                activeRecipe.AddUndo();
                ShowResults();
            }
        }

        private void ChartSidePanel_Paint(object sender, PaintEventArgs e) { }

        private void StabilizerRatioButton_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();

            int count = 0;
            foreach (Ingredient ingredient in activeRecipe.Ingredients)
            {
                if (ingredient.Stabilizers.Val > 0)
                    count++;
            }

            if (count <= 0)
                return;

            if (StabilizerRatioForm.Apply(activeRecipe))
            {
                activeRecipe.AddUndo();
                activeRecipe.NeedSave = true;
                Recalculate();
            }
        }

        private void bM(object sender, EventArgs e) { }

        private void ChartComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            recipeToolbar.Focus();

            deleteChartButton.Enabled = editChartButton.Enabled = true;
            if (suppressChartSelection == true) return;
            ChartName = (chartComboBox.SelectedItem as ICCChart).Name;
            ShowResults();
        }

        private void CompareMenuButton_MouseDown(object sender, MouseEventArgs e)
        {
            recipeToolbar.Focus();

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.ShowCheckMargin = false;
            menu.ShowImageMargin = false;

            if (compareRecipe2 != null)
            {
                menu.Items.Add(LTF.BalanceToCompare, null, BalanceToCompare_Click);
                menu.Items.Add(LTF.CreateChartFromCompare, null, CreateChartFromCompare_Click);
            }

            menu.Items.Add(LTF.CompareData, null, CompareData_Click);
            menu.Items.Add(LTF.CompareChart, null, CompareChart_Click);

            menu.Show(compareMenuButton, e.Location, ToolStripDropDownDirection.Default);
        }

        private void CreateChartFromRecipe(Recipe2 recipe)
        {
            ICCChart mine = chartComboBox.SelectedItem as ICCChart;
            ICCChart chart = CreateChartAroundRecipe(mine, recipe, 0.10);
            string name = recipe.Name;
            while (InputStringForm.Apply(LTF.Name, ref name, false) == true)
            {
                if (ChartNameExists(name) == true)
                {
                    MessageBox.Show(LTF.NameAlreadyExists, LTF.Info);
                    continue;
                }
                chart.FileName = ICEAPI.DataFolder + ResultsPanelTexts.DataFolder() + name + ResultsPanelTexts.CSVFileMask();
                chart.Name = name;
                chart.SaveToFile(chart.FileName);
                ChartName = name;
                int index = chartComboBox.Items.Add(chart);
                chartComboBox.SelectedIndex = index;
                ShowResults();
                break;
            }
        }

        private void CreateChartFromCompare_Click(object sender, EventArgs e)
        {
            CreateChartFromRecipe(compareRecipe2);
        }

        private void BalanceToCompare_Click(object sender, EventArgs e)
        {
        }

        private void FitChartToRecipe(ICCChart chart, Recipe2 re, double tolerance)
        {
            tolerance *= 0.5;
            Dictionary<string, RecipeData> dict = re.Calc(true, 4).GetDataDict(false);
            foreach (DataItem item in chart.Data)
            {
                if (dict.ContainsKey(item.DataName))
                {
                    RecipeData p = dict[item.DataName];
                    item.Min = p.V - Math.Abs(p.V * tolerance);
                    item.Max = p.V + Math.Abs(p.V * tolerance);
                    item.UseMin = true;
                    item.UseMax = true;
                }
            }
        }

        private ICCChart CreateChartAroundRecipe(ICCChart mine, Recipe2 re, double tolerance)
        {
            tolerance *= 0.5;
            ICCChart chart = new ICCChart(mine);
            Dictionary<string, RecipeData> dict = re.Calc(true, 4).GetDataDict(false);
            foreach (DataItem item in chart.Data)
            {
                if (dict.ContainsKey(item.DataName))
                {
                    RecipeData p = dict[item.DataName];
                    item.Min = p.V - Math.Abs(p.V * tolerance);
                    item.Max = p.V + Math.Abs(p.V * tolerance);
                    item.UseMin = true;
                    item.UseMax = true;
                }
            }
            return chart;
        }

        private ICCChart CreateChartRaisingData(ICCChart mine, Recipe2 re, double tolerance, string dataName)
        {
            tolerance *= 0.5;
            ICCChart chart = new ICCChart(mine);
            Dictionary<string, RecipeData> dict = re.Calc(true, 4).GetDataDict(false);
            foreach (DataItem item in chart.Data)
            {
                if (dict.ContainsKey(item.DataName))
                {
                    RecipeData p = dict[item.DataName];
                    if (item.DataName == dataName)
                    {
                        item.Min = p.V + Math.Abs(p.V * tolerance);
                        item.Max = p.V + Math.Abs(p.V * tolerance);
                    }
                    else
                    {
                        item.Min = p.V;
                        item.Max = p.V;
                    }

                    item.UseMin = true;
                    item.UseMax = true;
                }
            }
            return chart;
        }

        private void CompareChart_Click(object sender, EventArgs e)
        {
            List<Recipe> list = new List<Recipe>();
            for (int index = 0; index < recipeTabs.TabPages.Count - 1; index++)
            {
                Recipe rec = recipeTabs.TabPages[index].Tag as Recipe;
                if (rec != null && rec != activeRecipe)
                {
                    list.Add(rec);
                }
            }
            list.Insert(0, activeRecipe);
            CompareChart.Apply(list, chartComboBox.SelectedItem as ICCChart);
        }

        private void CompareData_Click(object sender, EventArgs e)
        {
            List<Recipe> list = new List<Recipe>();
            for (int index = 0; index < recipeTabs.TabPages.Count - 1; index++)
            {
                Recipe rec = recipeTabs.TabPages[index].Tag as Recipe;
                if (rec != null && rec != activeRecipe)
                {
                    list.Add(rec);
                }
            }
            list.Insert(0, activeRecipe);
            RadarChartForm.Apply(list);
        }

        // Compare: checked, the recipe to compare with is picked from the other open tabs or the database; unchecked, none
        private void CompareCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            RecipeCompareTo = null;
            if (compareCheckBox.Checked)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.ShowImageMargin = false;
                foreach (TabPage page in recipeTabs.TabPages)
                {
                    Recipe rec = page.Tag as Recipe;
                    if (rec != null && rec != activeRecipe)
                    {
                        menu.Items.Add(page.Text, null, (s, a) => CompareTo(rec));
                    }
                }
                menu.Items.Add(LTF.Database + "...", null, (s, a) => CompareTo(RecipeDBForm.Apply(true)?.FirstOrDefault()));
                menu.Closed += (s, a) =>
                {
                    if (a.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
                        compareCheckBox.Checked = false;
                };
                menu.Show(compareCheckBox, new Point(0, compareCheckBox.Height));
            }
            ShowResults();
        }

        // the recipe picked to show beside the current one in the panels and the chart (none: Compare is unchecked)
        private void CompareTo(Recipe recipe)
        {
            if (recipe == null)
            {
                compareCheckBox.Checked = false;
                return;
            }
            recipe.Calc();
            RecipeCompareTo = recipe;
            ShowResults();
        }

#if false // the same job as toolStripButtonSquare_Click (ICCForm.Toolstrip.cs), which is built
        private void bP(object sender, EventArgs e)
        {
            recipeToolbar.Focus();

            if (legacyRecipe.ingredients.Count <= 0)
                return;

            Ingredient2 first, second;
            if (MilkCreamSelectorForm.Apply(legacyRecipe, out first, out second))
            {
                if (ParsonSquareForm.Apply(legacyRecipe, first, second))
                {
                    legacyRecipe.NeedSave = true;
                    legacyRecipe.AddUndo();
                    Recalculate();
                }
            }
        }
#endif

        private void BalanceButton_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            BalanceToChart();
        }

        // Balance: the weights of the unlocked ingredients are shifted among them (their total stays) until the recipe's
        // figures lie inside the chart's min/max, or as near as the ingredients allow: a step is kept only when it brings
        // them nearer, and the search ends when no step of any size does, so that a second Balance changes nothing
        private void BalanceToChart(ICCChart chart = null)
        {
            chart = chart ?? chartComboBox.SelectedItem as ICCChart;
            List<Ingredient> free = activeRecipe.Ingredients.Where(x => !x.Locked && x.Calc == LTF.E).ToList();
            if (chart == null || free.Count < 2)
                return;

            ICCChart limits = new ICCChart { Data = chart.Data.Where(d => d.UseInBalancing).ToList() };
            Func<double> deviation = () =>
            {
                ICEAPI.UpdateFormulas(activeRecipe);
                activeRecipe.Calc();
                return ChartDeviation(activeRecipe.GetDataDict(false), limits, out _);
            };
            double best = deviation(), start = best, all = activeRecipe.Weight();
            bool moved = true;
            while (moved && best > 0)
            {
                moved = false;
                for (double step = 0.5; step > 0.0001 && best > 0; step /= 2)
                {
                    bool better = true;
                    while (better)
                    {
                        better = false;
                        foreach (Ingredient x in free)
                        {
                            foreach (double factor in new[] { 1 + step, 1 / (1 + step) })
                            {
                                double[] weights = free.Select(y => y.Weight).ToArray();
                                double total = weights.Sum(), others = total - x.Weight, grown = x.Weight * factor;
                                if (others <= 0 || grown >= total || (factor > 1 && x.MaxVal > 0 && grown / all > x.MaxVal) || (factor < 1 && grown / all < x.MinVal))
                                    continue; // no more than all, nor past the ingredient's min/max share set in the grid
                                foreach (Ingredient y in free)
                                    y.Weight = y == x ? grown : y.Weight * (total - grown) / others;
                                double d = deviation();
                                if (d < best - 1e-9)
                                {
                                    best = d;
                                    better = moved = true;
                                }
                                else
                                {
                                    for (int k = 0; k < free.Count; k++)
                                        free[k].Weight = weights[k];
                                }
                            }
                        }
                    }
                }
            }

            if (best < start)
            {
                activeRecipe.NeedSave = true;
                activeRecipe.AddUndo();
            }
            Recalculate();
        }

        private void SelectDataButton_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();

            legacyRecipe.Evaportation = (double)(evaporationBox.Value * 0.01m);
            SelectDataForm2.Apply(activeRecipe, true, false, true);
            ShowResults();
        }

        private bool ChartNameExists(string name)
        {
            foreach (ICCChart c in chartComboBox.Items)
            {
                if (name.ToUpper() == c.Name.ToUpper())
                    return true;
            }
            return false;
        }

        private ICCChart FindChartByName(string name)
        {
            foreach (ICCChart c in chartComboBox.Items)
            {
                if (name.ToUpper() == c.Name.ToUpper())
                    return c;
            }

            if (chartComboBox.Items.Count <= 0)
                chartComboBox.Items.Add(ICCChart.GetChartIceCream());

            ICCChart first = chartComboBox.Items[0] as ICCChart;
            ChartName = first.Name;
            return first;
        }

        private void SaveChartAsButton_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            string folder = ICEAPI.DataFolder;
            string input = chartComboBox.Text;
            while (InputStringForm.Apply(LTF.Name, ref input, false) == true)
            {
                if (ChartNameExists(input) == true)
                {
                    MessageBox.Show(LTF.NameAlreadyExists, LTF.Info);
                    continue;
                }

                ICCChart mine = chartComboBox.SelectedItem as ICCChart;
                mine = new ICCChart(mine);
                mine.Name = input;
                mine.SaveToFile(folder + ResultsPanelTexts.DataFolder() + input + ResultsPanelTexts.CSVFileMask());
                mine.FileName = folder + ResultsPanelTexts.DataFolder() + input + ResultsPanelTexts.CSVFileMask();
                ChartName = input;
                int index = chartComboBox.Items.Add(mine);
                chartComboBox.SelectedIndex = index;
                DesignChartForm.Apply(mine, activeRecipe);
                ShowResults();
                break;
            }
        }

        private void DeleteChartButton_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();

            if (chartComboBox.SelectedIndex < 0)
                return;

            if (MessageBox.Show(LTF.AreYouSureQ, LTF.Delete, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                ICCChart mine = chartComboBox.SelectedItem as ICCChart;
                if (mine != null && File.Exists(mine.FileName))
                    File.Delete(mine.FileName);

                int index = chartComboBox.SelectedIndex;
                suppressChartSelection = true; // removing the selected chart leaves none selected for a moment
                chartComboBox.Items.RemoveAt(index);
                suppressChartSelection = false;
                if (index >= chartComboBox.Items.Count)
                    index--;
                chartComboBox.SelectedIndex = index;
                if (chartComboBox.Items.Count <= 0)
                {
                    FindChartByName(LTF.E);
                    chartComboBox.SelectedIndex = 0;
                }
            }
        }

        private void EditChartButton_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();

            DesignChartForm.Apply(chartComboBox.SelectedItem as ICCChart, activeRecipe);
            ShowResults();
        }

        private void OnlineChartsButton_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            ICCChart downloaded = ChartsOnline.Apply(chartComboBox.SelectedItem as ICCChart);
            if (downloaded == null)
                return;

            string input = downloaded.Name;
            string file = ICEAPI.DataFolder + ResultsPanelTexts.DataFolder() + input + ResultsPanelTexts.CSVFileMask();

            while (IsPlainFileName(input + ResultsPanelTexts.CSVFileMask()) == false || File.Exists(file) == true)
            {
                if (IsPlainFileName(input + ResultsPanelTexts.CSVFileMask()) == false)
                {
                    if (InputStringForm.Apply(LTF.Name, ref input, false) == false)
                        return;
                }
                else if (MessageBox.Show(input + " " + LTF.AlreadyExists + " " + LTF.DoYouWantToReplaceItQ,
                    LTF.Replace, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    int found = -1;
                    for (int index = 0; index < chartComboBox.Items.Count; index++)
                    {
                        if ((chartComboBox.Items[index] as ICCChart).Name.ToUpper() == input.ToUpper())
                        {
                            found = index;
                            break;
                        }
                    }

                    if (found < 0)
                        break;

                    suppressChartSelection = true;
                    chartComboBox.Items.RemoveAt(found);
                    suppressChartSelection = false;
                    break;
                }
                else if (InputStringForm.Apply(LTF.Name, ref input, false) == false)
                {
                    return;
                }

                file = ICEAPI.DataFolder + ResultsPanelTexts.DataFolder() + input + ResultsPanelTexts.CSVFileMask();
            }

            foreach (Formula f in downloaded.formulas)
            {
                Formulas.Add(f);
            }

            downloaded.Name = input;
            downloaded.SaveToFile(file);
            ChartName = input;
            int position = chartComboBox.Items.Add(downloaded);
            chartComboBox.SelectedIndex = position;
        }

        private static bool IsPlainFileName(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && Path.GetFileName(fileName) == fileName;
        }

        private void IngredientOptionsButton_MouseDown(object sender, MouseEventArgs e) { }

        // More options of the selected ingredient (the "..." beside its weight)
        private void IngredientOptionsButton_Click(object sender, EventArgs e)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.ShowImageMargin = false;
            menu.Items.Add(LTF.Convert, null, ConvertSelectedIngredient_Click);
            menu.Items.Add(LTF.Edit, null, EditIngredientButton_Click);
            menu.Items.Add(LTF.Replace, null, ReplaceIngredientMenuItem_Click);
            menu.Show(ingredientOptionsButton, new Point(0, ingredientOptionsButton.Height));
        }

        private void bs(object sender, EventArgs e) { }

        private void bT(object sender, EventArgs e) { }

        private void ConvertSelectedIngredient_Click(object sender, EventArgs e)
        {
            int selRowIndex = ingredientGrid.SelectedCells[0].RowIndex;
            Ingredient ing = activeRecipe.Ingredients[selRowIndex];
            double kg;
            if (ConvertForm.Convert(ing.Name, ing.Weight, ing.GramPermL, out kg))
            {
                ing.Weight = kg;
                UpdateFormulasAndGrid();
                RefreshIngredientRow(selRowIndex);
                activeRecipe.NeedSave = true;
                activeRecipe.AddUndo();
                ShowResults();
                UpdateIngredientBar();
            }
        }

        private void RescaleMenuButton_MouseDown(object sender, MouseEventArgs e)
        {
            recipeToolbar.Focus();

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.MinimumSize = new Size(rescaleMenuButton.Width, 0);
            menu.ShowCheckMargin = false;
            menu.ShowImageMargin = false;
            menu.Items.Add(LTF.MixVolume, null, RescaleMixVolume_Click);
            menu.Items[menu.Items.Count - 1].ToolTipText = LTF.RescaleMixVolume;
            menu.Items.Add(LTF.FinalWeight, null, RescaleFinalWeight_Click);
            menu.Items[menu.Items.Count - 1].ToolTipText = LTF.RescaleFinalWeight;
            menu.Items.Add(LTF.FinalWaterP, null, RescaleFinalWater_Click);
            menu.Items[menu.Items.Count - 1].ToolTipText = LTF.RescaleFinalWaterP;
            menu.Items.Add(LTF.EvaporationCalculator, null, EvaporationCalculator_Click);
            menu.Items[menu.Items.Count - 1].ToolTipText = LTF.EvaporationCalculator;
            menu.Show(rescaleMenuButton, new Point(0, rescaleMenuButton.Height), ToolStripDropDownDirection.Default);
        }

        private void EvaporationCalculator_Click(object sender, EventArgs e)
        {
            if (EvaporationForm.Apply(activeRecipe))
            {
                evaporationBox.Value = (decimal)(activeRecipe.Evaporation * 100);
                ShowResults();
            }
        }

        private void PacDown_Click(object sender, EventArgs e)
        {
            StepPacOrPod(4, false);
        }

        private void PacUp_Click(object sender, EventArgs e)
        {
            StepPacOrPod(4, true);
        }

        private void RescaleFinalWater_Click(object sender, EventArgs e)
        {
            activeRecipe.Calc();
            Ingredient I = activeRecipe.IMix;
            double weightStart = I.Weight;
            double waterStart = I.Water.WVal;
            double limit = 100.0 * waterStart / weightStart;
            double waterP = 100.0 * I.FinalWater / I.FinalWeight;
            if (InputStringForm.GetDouble(ResultsPanelTexts.Water, ref waterP, 0, limit))
            {
                waterP *= 0.01;
                double waterToRemove = (waterP * weightStart - waterStart) / (waterP - 1.0);
                double result = weightStart - waterToRemove;
                finalWeightBox.Text = result.ToString("0.###", CultureInfo.InvariantCulture);
                evaporationBox.Value = (decimal)(100.0 - result / weightStart * 100);
                activeRecipe.NeedSave = true;
                ShowResults();
            }
        }

        private void RescaleFinalWeight_Click(object sender, EventArgs e)
        {
            double finalWeight = ICEAPI.GetWeight(finalWeightBox.Text);
            if (InputStringForm.GetDouble(LTF.Weight, ref finalWeight))
            {
                double evp = (double)(evaporationBox.Value * 0.01m);
                activeRecipe.BalanceWeight(finalWeight / (1 - evp), -1);
                activeRecipe.NeedSave = true;
                RefreshIngredientCells();
                activeRecipe.AddUndo();
                ShowResults();
            }
        }

        private void RescaleMixVolume_Click(object sender, EventArgs e)
        {
            activeRecipe.Calc();
            double volume = activeRecipe.VolumeMix;
            if (InputStringForm.GetDouble(LTF.MixVolume + " L:", ref volume))
            {
                double weightInGram = activeRecipe.WeightFromVolume(volume) * 1000.0;
                activeRecipe.BalanceWeight(weightInGram, -1);
                activeRecipe.NeedSave = true;
                RefreshIngredientCells();
                activeRecipe.AddUndo();
                ShowResults();
            }
        }

        private void RescaleMenuItem_Click(object sender, EventArgs e)
        {
            if (RescaleForm.Apply(legacyRecipe))
                Recalculate();
        }

        private void PanelsArea_Paint(object sender, PaintEventArgs e) { }

        private void ChartInfoButton_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();

            var f = chartComboBox.SelectedItem as ICCChart;
            if (f != null)
            {
                MessageBox.Show(f.Description, f.Name);
            }
        }

        private void SelectBestMatchingChart()
        {
            int bestIndex = chartComboBox.SelectedIndex;
            Dictionary<string, RecipeData> dict = legacyRecipe.Calc(true, true ? 4 : 4).GetDataDict(true);

            double best, bestSecondary;
            best = ChartDeviation(dict, chartComboBox.Items[bestIndex] as ICCChart, out bestSecondary);

            for (int index = 0; index < chartComboBox.Items.Count; index++)
            {
                double score, secondary;
                score = ChartDeviation(dict, chartComboBox.Items[index] as ICCChart, out secondary);

                if (score < best || (score == best && secondary < bestSecondary))
                {
                    best = score;
                    bestSecondary = secondary;
                    bestIndex = index;
                }
            }

            chartComboBox.SelectedIndex = bestIndex;
        }
    }
}
