/*
 * Runs the recipe ingredient grid of the main form. It saves and applies named column layouts,
 * opens sub-recipes, paints lock and formula markers, and sorts rows. It also turns cell edits,
 * double-clicks, the weight track bar and the range control into changes to activeRecipe. The grid
 * shows one row per ingredient, then add-in rows, then two trailing rows: the second-to-last holds
 * the total weight, and the last opens the rescale dialog on double-click. Weight edits change the
 * ingredient and rewrite its cells while updatingIngredientRow is set, so CellValueChanged ignores
 * the write; they then mark NeedSave, add an undo step and trigger a recalculation. Many handlers
 * find the current ingredient through SelectedCells[0].RowIndex, which clicks keep on column 0 of
 * a row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IceCreamCalculator;

public partial class ICCForm : Form
{
    // [DllImport("User32.dll")]
    // private static extern int SendMessage(nint h, int m, bool p, int f);

    private void SaveGridLayoutAs_Click(object sender, EventArgs e)
    {
        // The prompt starts from the current layout name; a cancelled prompt, or a name that is
        // empty after trimming, saves nothing.
        var name = GridName;
        if (!InputStringForm.Apply(LTF.Name, ref name, false))
            return;
        name = name.Trim();
        if (name == Strings.Empty)
            return;

        // The trimmed name is matched exactly against every stored table layout; a match asks
        // before replacing it, with No as the default button.
        if (global::A.DataStore.TableLayoutsById.Values.Where(t => t.Name == name).ToList().Count > 0)
        {
            if (MessageBox.Show(name + " " + LTF.AlreadyExists + ".  " + LTF.DoYouWantToReplaceItQ,
                    LTF.Replace, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
        }

        SaveCurrentGrid();
        var table = new TableLayout();
        table.Name = name;
        table.TableName = ICEAPI.RecipeGridTableName;
        // Expand is read from the first column only: if column 0 is in Fill mode the whole layout
        // counts as expanding, and ApplyGridLayout then refits every column.
        table.Expand = recipeIngredientGrid.Columns[0].AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill;
        // Every column is stored, hidden ones included, with its width, display position and
        // visibility, so applying the layout restores both order and visibility.
        foreach (DataGridViewColumn column in recipeIngredientGrid.Columns)
            table.Items.Add(new TableItem(column.Name, column.Width, column.DisplayIndex, column.Visible));
        table.Save();
        GridName = name;
    }

    private void LoadGridLayout_Click(object sender, EventArgs e)
    {
        // The current grid is saved before switching; the clicked menu item carries the layout to
        // apply in its Tag.
        SaveCurrentGrid();
        var item = sender as ToolStripMenuItem;
        ApplyGridLayout(item.Tag as TableLayout);
    }

    private void ApplyGridLayout(TableLayout layout)
    {
        // All columns start hidden, so only columns the layout lists as visible reappear and
        // columns absent from the layout stay hidden.
        foreach (DataGridViewColumn column in recipeIngredientGrid.Columns)
            column.Visible = false;

        GridName = layout.Name;
        // Items are sorted by stored position and renumbered from 0, so positions 3, 7, 9 become
        // display indexes 0, 1, 2; an item naming a column the grid lacks still uses up a number.
        // The sort reorders layout.Items itself.
        layout.Items.Sort((i, j) => i.Pos.CompareTo(j.Pos));
        for (var n = 0; n < layout.Items.Count; n++)
            if (recipeIngredientGrid.Columns.Contains(layout.Items[n].Column))
                recipeIngredientGrid.Columns[layout.Items[n].Column].DisplayIndex = n;

        // vis counts only the columns actually made visible.
        var vis = 0;
        foreach (var item in layout.Items)
            try
            {
                // Without Expand, the auto-size mode is cleared so that the stored width holds; a
                // column missing from the grid throws on the name indexer here, and the empty
                // catch skips that item.
                if (!layout.Expand)
                    recipeIngredientGrid.Columns[item.Column].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                if (recipeIngredientGrid.Columns.Contains(item.Column))
                {
                    recipeIngredientGrid.Columns[item.Column].Width = item.Width;
                    recipeIngredientGrid.Columns[item.Column].Visible = item.Visible;
                    if (item.Visible)
                        vis++;
                }
            }
            catch
            {
            }

        // A layout that leaves no column visible falls back to the default column set, so the grid
        // is never blank.
        if (vis <= 0)
            ShowDefaultColumns();

        if (layout.Expand)
            FitColumnWidths();
        Refresh();
    }

    private void OpenSubRecipeScaled_Click(object sender, EventArgs e)
    {
        var item = sender as ToolStripMenuItem;
        if (item is not null && item.Tag is not null)
        {
            // The menu item's Tag holds the sub-recipe ingredient; nothing opens unless its
            // RecipeID is among the stored recipes.
            var ing = item.Tag as Ingredient;

            if (global::A.DataStore.RecipesById.ContainsKey(ing.RecipeID))
            {
                // The stored recipe is copied into a new Recipe, and that copy is rebalanced and
                // opened.
                var parent = new Recipe(global::A.DataStore.RecipesById[ing.RecipeID]);
                var iweight = ing.Weight;
                var scale = ing.Scale;
                // The amount needed is the ingredient weight times its scale, times the number of
                // moulds and cavities, grossed up for the sub-recipe's evaporation: 2 moulds × 10
                // cavities × 15 × 1 / (1 − 0.25) = 400.
                var need = activeRecipe.Moulds * activeRecipe.Cavities * iweight * scale / (1.0 - parent.Evaporation);

                parent.BalanceWeight(need, -1);
                OpenRecipe(parent);
            }
        }
    }

    private void OpenSubRecipe_Click(object sender, EventArgs e)
    {
        // Unlike the scaled variant, the sub-recipe opens at its stored quantities.
        var item = sender as ToolStripMenuItem;
        if (item is not null && item.Tag is not null)
        {
            var ing = item.Tag as Ingredient;

            if (global::A.DataStore.RecipesById.ContainsKey(ing.RecipeID))
                OpenRecipe(new Recipe(global::A.DataStore.RecipesById[ing.RecipeID]));
        }
    }

    private void SelectGridColumns_Click(object sender, EventArgs e)
    {
        // The layout is saved only when the column dialog reports a change; the current layout's
        // Expand flag then decides whether widths are refitted.
        if (GridSelectForm.Apply(recipeIngredientGrid))
            SaveCurrentGrid();
        var table = FindGridLayout(GridName);
        if (table is not null && table.Expand)
            FitColumnWidths();
    }

    private void AutoSizeTable_Click(object sender, EventArgs e)
    {
        recipeButtonsPanel.Focus();

        activeRecipe.AutoSizeTable = -1;
        Recalc();
    }

    private void AutoResizeColumns_Click(object sender, EventArgs e)
    {
        // Fill-mode widths are set by the grid's fill distribution, so each column is switched to
        // None first, letting AutoResizeColumns size it to its content.
        foreach (DataGridViewColumn dc in recipeIngredientGrid.Columns)
            dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        recipeIngredientGrid.AutoResizeColumns();
    }

    private void FitColumns_Click(object sender, EventArgs e)
    {
        FitColumnWidths();
    }

    private void FitColumnWidths()
    {
        foreach (DataGridViewColumn column in recipeIngredientGrid.Columns)
        {
            // Each column fills with the same FillWeight of 100 and a 50-pixel floor, and starts
            // from its preferred all-cells width before the grid-wide all-cells resize.
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            column.MinimumWidth = 50;
            column.FillWeight = 100;
            column.Width = column.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
        }

        recipeIngredientGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    private void IngredientGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
        // cellValueBeforeEdit is cleared at every edit start and set only for column 2. There
        // CellValueChanged compares against it and ignores edits that leave the percentage text
        // unchanged.
        cellValueBeforeEdit = Strings.Empty;
        if (e.ColumnIndex == 2)
            cellValueBeforeEdit = recipeIngredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
        // For an ingredient row with a formula, the weight cell is swapped to the formula text so
        // the user edits the formula, not its computed number; the last two rows are excluded.
        if (e.ColumnIndex == 1 && (e.RowIndex >= 0) && (e.RowIndex < recipeIngredientGrid.Rows.Count - 2) &&
            activeRecipe.Ingredients[e.RowIndex].Calc != Strings.Empty)
            recipeIngredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value =
                activeRecipe.Ingredients[e.RowIndex].Calc;
    }

    private void IngredientGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        // Double-clicking column 1 of the last row opens the rescale dialog when the recipe has
        // ingredients; the grid is redrawn only if the dialog applies a change.
        if (e.ColumnIndex == 1 && e.RowIndex == recipeIngredientGrid.Rows.Count - 1 && activeRecipe.Ingredients.Count > 0)
        {
            recipeButtonsPanel.Focus();
            if (RescaleForm.Apply(activeRecipe))
                UpdateRecipeIngredientDataGridView();
        }
    }

    private void IngredientGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        // The header row (−1) and the final row return early; the total-weight row passes this
        // check but is not an ingredient.
        if (e.RowIndex < 0 || e.RowIndex > recipeIngredientGrid.Rows.Count - 2)
            return;

        var i = e.RowIndex;
        // isIng is false for add-in rows and the total-weight row, which come after the
        // ingredients.
        var isIng =
            i >= 0 &&
            i < activeRecipe.Ingredients.Count; // we might click on addins, total, weight and so need to distinguish
        if (e.ColumnIndex == 0)
        {
            var cellwidth = recipeIngredientGrid.Rows[e.RowIndex].Cells[0].Size.Width;
            // Clicks in the rightmost 17 pixels of column 0, where CellPainting draws the lock
            // marker 15 pixels from the right edge, are ignored.
            if (e.X > cellwidth - 17) return;

            // Ctrl+double-click on an ingredient's name opens the weight dialog. Any other
            // double-click there goes to EditSelectedIngredient, which edits the ingredient, opens
            // a sub-recipe or opens the add-ins dialog.
            if (ICEAPI.IsControlDown() & isIng)
            {
                if (ModifyIngredientWeightForm.Apply(activeRecipe, activeRecipe.Ingredients[e.RowIndex]))
                {
                    activeRecipe.NeedSave = true;
                    activeRecipe.AddUndo();
                    UpdateRecipeIngredientDataGridView();
                }
            }
            else
            {
                EditSelectedIngredient();
            }
        }
        else if (e.ColumnIndex == recipeIngredientGrid.Columns[ING_CONVERT].Index)
        {
            // Conversion and scale editing act on SelectedCells[0], which CellMouseClick sets to
            // column 0 of the clicked row.
            if (isIng)
                ConvertIngredient_Click(null, null);
        }
        else if (e.ColumnIndex == recipeIngredientGrid.Columns[ING_SCALE].Index)
        {
            if (isIng)
                EditIngredientScale();
        }
        else if (e.ColumnIndex == recipeIngredientGrid.Columns[ING_WEIGHT].Index)
        {
            if (!isIng) return;
            // The weight dialog opens only for ingredients without a formula, since formula
            // weights are computed.
            if (activeRecipe.Ingredients[i].Calc == Strings.Empty)
                if (ModifyIngredientWeightForm.Apply(activeRecipe, activeRecipe.Ingredients[i]))
                {
                    activeRecipe.NeedSave = true;
                    activeRecipe.AddUndo();
                    UpdateRecipeIngredientDataGridView();
                }
        }
    }

    private void EditIngredientScale()
    {
        var i = recipeIngredientGrid.SelectedCells[0].RowIndex;

        // Rows past the ingredients (add-ins, total) are ignored.
        if (i < 0 || i >= activeRecipe.Ingredients.Count)
            return;
        var ing = activeRecipe.Ingredients[i];
        var prevWeight = ing.Weight;
        var prevScale = ing.Scale;
        var numMoulds = activeRecipe.Moulds;
        var numCavities = activeRecipe.Cavities;
        // The dialog edits its values by reference; on OK, moulds and cavities go to the recipe
        // and the scale goes to this ingredient, followed by a recalculation.
        if (MouldScaleForm.Apply(ref numMoulds, ref numCavities, ref prevWeight, ref prevScale))
        {
            activeRecipe.Moulds = numMoulds;
            activeRecipe.Cavities = numCavities;
            ing.Scale = prevScale;
            activeRecipe.needsave = true;
            TriggerRecalc();
        }
    }

    private void ConvertIngredient_Click(object sender, EventArgs e)
    {
        int row;
        row = recipeIngredientGrid.SelectedCells[0].RowIndex;
        var si = activeRecipe.Ingredients[row];
        // ConvertForm receives the name, weight and grams-per-mL value and returns the converted
        // weight through the out parameter; nothing changes when it returns false.
        if (ConvertForm.Convert(si.Name, si.Weight, si.GramPermL, out var newweight))
        {
            si.Weight = newweight;
            // Formulas are re-evaluated before the converted row is redrawn, since formula
            // ingredients may reference this one by name.
            UpdateIngredientFormulasAndDataGridView();
            UpdateIngredientRow(row);
            activeRecipe.NeedSave = true;
            activeRecipe.AddUndo();
            TriggerRecalc();
            UpdateIngredientUserDefinedControls();
        }
    }

    private void EditSelectedIngredient()
    {
        if (recipeIngredientGrid.SelectedCells.Count <= 0)
            return;

        var row = recipeIngredientGrid.SelectedCells[0].RowIndex;
        // The total-weight row and the final row are never edited here.
        if (row >= recipeIngredientGrid.Rows.Count - 2)
            return;
        // Rows at or past the ingredient count are add-in rows, so they open the add-ins dialog
        // instead.
        if (row < 0 || row >= activeRecipe.Ingredients.Count)
        {
            if (row >= activeRecipe.Ingredients.Count)
            {
                if (AddinsForm.Apply(activeRecipe))
                {
                    activeRecipe.NeedSave = true;
                    UpdateRecipeIngredientDataGridView();
                }
            }

            return;
        }

        var ingredient = activeRecipe.Ingredients[row];
        // A non-negative RecipeID marks a sub-recipe ingredient: it opens its recipe instead of an
        // editor, and does nothing if the id is not stored.
        if (ingredient.RecipeID >= 0)
        {
            if (global::A.DataStore.RecipesById.ContainsKey(ingredient.RecipeID))
                OpenRecipe(new Recipe(global::A.DataStore.RecipesById[ingredient.RecipeID]));
            return;
        }

        // The editor works on a copy. Once accepted, the copy is saved and copied into the
        // recipe's ingredient, then the original weight is restored, so editing never changes the
        // amount used in this recipe.
        var save_weight = ingredient.Weight;
        var newing = new Ingredient(ingredient);
        if (EditIngredientForm.Apply(newing))
        {
            newing.Save();
            activeRecipe.Ingredients[row].CopyFrom(newing);
            activeRecipe.Ingredients[row].Weight = save_weight;
            activeRecipe.NeedSave = true;
            UpdateRecipeIngredientDataGridView();
        }
    }

    private void IngredientGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
        // Only column 0 of editable ingredient rows gets the lock marker; read-only add-in rows
        // keep default painting.
        if (e.RowIndex >= 0 && e.ColumnIndex == 0 &&
            e.RowIndex < recipeIngredientGrid.Rows.Count - 2 && !recipeIngredientGrid.Rows[e.RowIndex].ReadOnly)
        {
            // draw filled boolean
            var ing = recipeIngredientGrid.Rows[e.RowIndex].Tag as Ingredient;

            if (ing is not null)
            {
                // The marker is a 10-pixel-wide bar 15 pixels in from the right edge, red when
                // locked and green otherwise, drawn after the full cell so it sits over the
                // selection colour.
                var rect = new Rectangle(e.CellBounds.X + e.CellBounds.Width - 15, e.CellBounds.Y + 1, 10,
                    e.CellBounds.Height - 4);
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All); // Mono's PaintBackground leaves out the selection
                e.Graphics.FillRectangle(ing.Locked ? Brushes.Red : Brushes.Green, rect);
                e.Graphics.DrawRectangle(Pens.DarkGray, rect);
                e.Handled = true;
            }
        }
        else if (e.RowIndex >= 0 && e.ColumnIndex == 1 &&
                 e.RowIndex < recipeIngredientGrid.Rows.Count - 2)
        {
            var ing = recipeIngredientGrid.Rows[e.RowIndex].Tag as Ingredient;

            // Weight cells of formula ingredients get ICEAPI.FormulaMark drawn right-aligned and
            // vertically centred over the normal cell content.
            if (ing is not null && ing.Calc != Strings.Empty)
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                var rect = e.CellBounds;
                var fmt = new StringFormat();
                fmt.Alignment = StringAlignment.Far;
                fmt.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(ICEAPI.FormulaMark, Font, Brushes.Black, rect, fmt);
                e.Handled = true;
            }
        }
    }

    private void UpdateIngredientCells()
    {
        // Rows are filled by index, so grid row i must correspond to Ingredients[i].
        for (var i = 0; i < activeRecipe.Ingredients.Count; i++)
        {
            var ingredient = activeRecipe.Ingredients[i];
            SetIngredientCells(ingredient, i);
        }

        if (ShowAddins)
            ShowAddinRows();
    }

    private void ShowAddinRows()
    {
        for (var j = 0; j < activeRecipe.AddIns.Count; j++)
        {
            // Add-in j lands on grid row Ingredients.Count + j; with 4 ingredients the first
            // add-in is row 4. Its weight is shown in parentheses, and the row is made read-only
            // with addInRowStyle.
            var row = activeRecipe.Ingredients.Count + j;
            var ing = activeRecipe.AddIns[j];
            recipeIngredientGrid.Rows[row].Cells[ING_NAME].Value = ing.NameMilkFat;
            recipeIngredientGrid.Rows[row].Cells[ING_NAME].ToolTipText = LTF.AddInPressTheAddInsButtonToEdit;
            recipeIngredientGrid.Rows[row].Cells[ING_WEIGHT].Value = ICEAPI.OpenParen + ing.WeightStr + ICEAPI.CloseParen;
            recipeIngredientGrid.Rows[row].Cells[ING_COST].Value = ing.CostStr;
            recipeIngredientGrid.Rows[row].Cells[ING_COSTKG].Value = ing.CostPerKgStr;
            recipeIngredientGrid.Rows[row].ReadOnly = true;
            recipeIngredientGrid.Rows[row].DefaultCellStyle = addInRowStyle;
        }
    }

    private void UpdateIngredientRow(int j)
    {
        // The flag stays set while cells are written and the recalculation runs, so
        // CellValueChanged ignores these writes instead of treating them as user edits.
        updatingIngredientRow = true;
        var ingredient = activeRecipe.Ingredients[j];
        SetIngredientCells(ingredient, j);
        TriggerRecalc();
        updatingIngredientRow = false;
    }

    private void UpdateIngredientFormulasAndDataGridView()
    {
        // After the formulas are updated, only rows with a formula are rewritten; plain rows keep
        // their cells.
        ICEAPI.UpdateFormulas(activeRecipe);
        for (var j = 0; j < activeRecipe.Ingredients.Count; j++)
            if (activeRecipe.Ingredients[j].Calc != Strings.Empty)
                SetIngredientCells(activeRecipe.Ingredients[j], j);
    }

    private void IngredientGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        // Header cells, read-only cells and writes made during fillingInProgress or
        // updatingIngredientRow are ignored.
        if (e.RowIndex < 0 || e.ColumnIndex < 0)
            return;
        if (fillingInProgress || updatingIngredientRow || recipeIngredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
            return;
        if (e.RowIndex >= recipeIngredientGrid.Rows.Count - 2)
        {
            // Among the last two rows, only column 1 of the total-weight row is handled: a total
            // differing from the current weight, e.g. 2000 for a 1000 recipe, is passed to
            // BalanceWeight(2000, -1).
            if (e.ColumnIndex == 1 && e.RowIndex == recipeIngredientGrid.Rows.Count - 2)
            {
                var value = Strings.Empty;
                if (recipeIngredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                    value = recipeIngredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                ICEAPI.GetWeight(value, out var newweight);
                if (activeRecipe.Weight() != newweight)
                {
                    activeRecipe.BalanceWeight(newweight, -1);
                    activeRecipe.NeedSave = true;
                    UpdateIngredientCells();
                    activeRecipe.AddUndo();
                    TriggerRecalc();
                }
            }

            return;
        }

        // Column 1 holds the weight: a number GetWeight accepts sets the weight and clears any
        // formula, while other text becomes the ingredient's formula and is evaluated.
        if (e.ColumnIndex == 1)
        {
            var value = Strings.Empty;
            if (recipeIngredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                value = recipeIngredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            var si = activeRecipe.Ingredients[e.RowIndex];
            var curweight = si.Weight;
            var gotit = ICEAPI.GetWeight(value, out var newweight);
            if (!gotit)
            {
                // Every ingredient's _evaluated flag is reset before this formula is evaluated.
                foreach (var ingredient in activeRecipe.Ingredients)
                    ingredient._evaluated = false;

                si.Calc = value;
                if (!ICEAPI.EvaluateFormula(si, activeRecipe, out newweight, out var error))
                {
                    // On a syntax error the message lists every other ingredient's name followed
                    // by EqualsSeparator; the weight is still set to whatever the evaluator
                    // returned.
                    var names = Strings.Empty;
                    foreach (var ing in activeRecipe.Ingredients)
                        if (ing != si)
                            names = names + Environment.NewLine + ing.Name + ICEAPI.EqualsSeparator;
                    MessageBox.Show(LTF.SyntaxError + ICEAPI.NewLine + error + ICEAPI.AvailableLine + names, si.Calc);
                }

                activeRecipe.Ingredients[e.RowIndex].Weight = newweight;
                updatingIngredientRow = true;
                SetIngredientCells(si, e.RowIndex);
                updatingIngredientRow = false;
            }
            else
            {
                // clear formula if number entered
                si.Calc = Strings.Empty;
            }

            // Changes of 0.01 or less count as no change: 100 to 100.005 records nothing, while
            // 100 to 100.02 writes the weight, refreshes formulas, marks the recipe dirty and adds
            // an undo step.
            if (Math.Abs(newweight - curweight) > 0.01)
            {
                activeRecipe.Ingredients[e.RowIndex].Weight = newweight;
                updatingIngredientRow = true;
                SetIngredientCells(si, e.RowIndex);
                updatingIngredientRow = false;
                UpdateIngredientFormulasAndDataGridView();
                activeRecipe.NeedSave = true;
                activeRecipe.AddUndo();
                undoRecipeButton.Enabled = activeRecipe.U.CanUndo();
                redoRecipeButton.Enabled = activeRecipe.U.CanRedo();
                updatingIngredientRow = true;
                TriggerRecalc();
                updatingIngredientRow = false;
            }
        }
        else if (e.ColumnIndex == 2)
        {
            // Column 2 is the share of total weight in percent; text equal to cellValueBeforeEdit
            // returns at once.
            var value = recipeIngredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            if (value == cellValueBeforeEdit)
                return;

            ICEAPI.GetWeight(value, out var newweight);
            // The percentage becomes a fraction capped below 1: "25" gives 0.25, and "100" or more
            // gives 0.9999.
            newweight *= 0.01;
            if (newweight >= 1.0)
                newweight = 0.9999;

            var ing = activeRecipe.Ingredients[e.RowIndex];
            updatingIngredientRow = true;
            // With a single ingredient nothing is rebalanced; only formulas and the row are
            // refreshed.
            if (activeRecipe.Ingredients.Count > 1)
            {
                // The total comes from totalWeightTextBox: a total of 1000 at 0.25 sets this
                // ingredient to 250.
                var total = ICEAPI.GetWeight(totalWeightTextBox.Text);
                activeRecipe.Ingredients[e.RowIndex].Weight = total * newweight;
                var locked = new List<int>();
                var lockedWeight = total;
                // The edited ingredient and every locked one are held fixed. lockedWeight is the
                // total minus the other locked weights: 1000 with another ingredient locked at 800
                // leaves 200.
                for (var i = 0; i < activeRecipe.Ingredients.Count; i++)
                {
                    var ingredient = activeRecipe.Ingredients[i];

                    if (ingredient.Locked || ingredient == ing)
                    {
                        if (ingredient != ing)
                            lockedWeight -= ingredient.Weight;
                        locked.Add(i);
                    }
                }

                // A weight above that remainder is cut just below it, so 250 becomes 199.999999;
                // BalanceWeight then receives the original total and the fixed indexes.
                if (ing.Weight > lockedWeight)
                    ing.Weight = lockedWeight - 0.000001;
                activeRecipe.BalanceWeight(total, locked);
            }

            UpdateIngredientFormulasAndDataGridView();

            UpdateIngredientRow(e.RowIndex);
            updatingIngredientRow = false;
            activeRecipe.NeedSave = true;
            activeRecipe.AddUndo();
            undoRecipeButton.Enabled = activeRecipe.U.CanUndo();
            redoRecipeButton.Enabled = activeRecipe.U.CanRedo();
        }
        else if (e.ColumnIndex == recipeIngredientGrid.Columns[ING_MINVAL].Index)
        {
            // Min and max cells are also percentages stored as fractions, so "5" is kept as 0.05;
            // an unchanged value records no undo step.
            ICEAPI.GetWeight(recipeIngredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out var newweight);
            newweight *= 0.01;
            if (activeRecipe.Ingredients[e.RowIndex].MinVal != newweight)
            {
                activeRecipe.Ingredients[e.RowIndex].MinVal = newweight;
                UpdateIngredientRow(e.RowIndex);
                activeRecipe.NeedSave = true;
                activeRecipe.AddUndo();
                undoRecipeButton.Enabled = activeRecipe.U.CanUndo();
                redoRecipeButton.Enabled = activeRecipe.U.CanRedo();
            }
        }
        else if (e.ColumnIndex == recipeIngredientGrid.Columns[ING_MAXVAL].Index)
        {
            ICEAPI.GetWeight(recipeIngredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out var newweight);
            newweight *= 0.01;
            if (activeRecipe.Ingredients[e.RowIndex].MaxVal != newweight)
            {
                activeRecipe.Ingredients[e.RowIndex].MaxVal = newweight;
                UpdateIngredientRow(e.RowIndex);
                activeRecipe.NeedSave = true;
                activeRecipe.AddUndo();
                undoRecipeButton.Enabled = activeRecipe.U.CanUndo();
                redoRecipeButton.Enabled = activeRecipe.U.CanRedo();
            }
        }
    }

    private void NumericTextBox_Validating(object sender, CancelEventArgs e)
    {
        // Range checking is left to ICEAPI.ValidateNumericRange, with both limits passed as null.
        ICEAPI.ValidateNumericRange(sender, e, null, null);
    }

    private void SetWeight_Click(object sender, EventArgs e)
    {
        // The weight typed in ingredientWeightTextBox is applied to the selected row, followed by
        // a formula refresh, an undo step and a recalculation.
        var total = ICEAPI.GetWeight(ingredientWeightTextBox.Text);
        var index = recipeIngredientGrid.SelectedCells[0].RowIndex;
        activeRecipe.Ingredients[index].Weight = total;
        UpdateIngredientFormulasAndDataGridView();
        activeRecipe.NeedSave = true;
        activeRecipe.AddUndo();
        UpdateIngredientRow(index);
        TriggerRecalc();
        Refresh();
        UpdateIngredientUserDefinedControls();
    }

    private void UpdateIngredientUserDefinedControls()
    {
        // Ingredient controls are shown only when the selection is on a real ingredient row; with
        // an add-in row, a trailing row or no selection they are all hidden.
        if (recipeIngredientGrid.SelectedCells.Count > 0)
        {
            var row = recipeIngredientGrid.SelectedCells[0].RowIndex;
            if (row < recipeIngredientGrid.Rows.Count - 2 && row >= 0 && row < activeRecipe.Ingredients.Count)
            {
                ingredientLabel.Visible = true;
                weightUnitLabel.Visible = true;
                modifyIngredientWeightButton.Visible = true;
                ingredientWeightTextBox.Visible = true;
                weightTrackBar.Visible = true;

                // The range control appears once there is an ingredient but is enabled only with
                // more than one.
                amountRange.Visible = rangeLabel.Visible = activeRecipe.Ingredients.Count > 0;
                amountRange.Enabled = activeRecipe.Ingredients.Count > 1;
                ingredientMoreButton.Visible = true;
                var ing = activeRecipe.Ingredients[row];
                var weight = ing.Weight;
                // The current weight becomes the track bar's base. The bar is reset to 500, which
                // maps to that base, with resettingWeightTrackBar set so its handler does not
                // rewrite the row.
                weightTrackBarBase = weight;
                ingredientLabel.Text = ing.Name;
                ingredientWeightTextBox.Text = ing.WeightStr;
                resettingWeightTrackBar = true;
                weightTrackBar.Value = 500;
                resettingWeightTrackBar = false;
                // Range values are per mille of the recipe weight: 250 of 1000 gives 250, and a
                // MinVal of 0.05 gives 50.
                var weight_ratio = ing.Weight / activeRecipe.Weight();
                amountRange.Value = (int)(weight_ratio * 1000);
                amountRange.SelectedMin = (int)(ing.MinVal * 1000);
                amountRange.SelectedMax = (int)(ing.MaxVal * 1000);

                // Formula ingredients (non-empty Calc) get the manual weight controls disabled and
                // their weight cell made read-only, because their weight is computed.
                var isIng = ing.Calc == Strings.Empty;
                ingredientLabel.Enabled = isIng;
                ingredientWeightTextBox.Enabled = isIng;
                weightTrackBar.Enabled = isIng;
                ingredientMoreButton.Enabled = isIng;
                amountRange.EnableTracking = isIng;
                amountRange.Refresh();

                recipeIngredientGrid.Rows[row].Cells[ING_WEIGHT].ReadOnly = !isIng;
                return;
            }
        }

        ingredientLabel.Visible = false;
        weightUnitLabel.Visible = false;
        modifyIngredientWeightButton.Visible = false;
        ingredientWeightTextBox.Visible = false;
        weightTrackBar.Visible = false;
        ingredientMoreButton.Visible = false;
        amountRange.Visible = rangeLabel.Visible = false;
    }

    protected override CreateParams CreateParams
    {
        get
        {
            var cp = base.CreateParams;
            // The flag makes Windows paint the form and its children together with double
            // buffering, which reduces flicker during the many Refresh calls.
            cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED 
            return cp;
        }
    }

    private void DeleteSelectedIngredient()
    {
        if (recipeIngredientGrid.SelectedCells.Count <= 0)
            return;

        var row = recipeIngredientGrid.SelectedCells[0].RowIndex;
        // Only ingredient rows can be deleted; add-in and trailing rows are ignored.
        if (row > activeRecipe.Ingredients.Count - 1)
            return;

        activeRecipe.NeedSave = true;

        if (row >= 0 && row < activeRecipe.Ingredients.Count)
            activeRecipe.Ingredients.RemoveAt(row);
        // After removal, selection moves to the row now at that index, or to the new last
        // ingredient; removing the only ingredient leaves −1, and nothing is selected.
        if (row >= activeRecipe.Ingredients.Count)
            row = activeRecipe.Ingredients.Count - 1;

        activeRecipe.AddUndo();
        UpdateRecipeIngredientDataGridView();

        if (row >= 0)
        {
            recipeIngredientGrid.ClearSelection();
            recipeIngredientGrid.Rows[row].Cells[0].Selected = true;
        }

        recipeIngredientGrid.Focus();
    }

    private void IngredientGrid_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Delete) DeleteSelectedIngredient();
    }

    private void IngredientGrid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        if (e.RowIndex < 0)
            return;

        // Selecting column 0 keeps SelectedCells[0] on the clicked row, which the ingredient
        // controls and several handlers read.
        recipeIngredientGrid.Rows[e.RowIndex].Cells[0].Selected = true;
        TriggerRecalc();
    }

    private void IngredientGrid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
    {
        if (e.RowIndex >= 0 && recipeIngredientGrid.SelectedCells != null && recipeIngredientGrid.SelectedCells.Count > 0)
        {
            var rect = e.RowBounds;

            // The selected row gets a blue overlay with alpha 25 of 255, drawn after the row so
            // its cells appear tinted.
            if (recipeIngredientGrid.SelectedCells[0].RowIndex == e.RowIndex)
                using (var lightBlueBrush = new SolidBrush(Color.FromArgb(25, Color.Blue)))
                {
                    e.Graphics.FillRectangle(lightBlueBrush, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
                }
        }
    }

    private void IngredientGrid_SelectionChanged(object sender, EventArgs e)
    {
        UpdateIngredientUserDefinedControls();
        recipeIngredientGrid.Refresh();
    }

    private void IngredientGrid_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
    {
        // sorting records that the grid raised SortCompare; IngredientGrid_Sorted reads it to
        // decide whether to reorder the rows itself.
        sorting = true;
        // Row tags hold either an Ingredient or a string; read as strings, ingredient rows give
        // null here.
        var ing1_calc = recipeIngredientGrid.Rows[e.RowIndex1].Tag as string;
        var ing2_calc = recipeIngredientGrid.Rows[e.RowIndex2].Tag as string;

        // The total row and new row compare as larger than any other row in ascending order, with
        // the sign flipped for descending.
        if (ing1_calc == ICEAPI.TotalRowTag)
        {
            e.SortResult = recipeIngredientGrid.SortOrder == SortOrder.Ascending ? 1 : -1;
            e.Handled = true;
            return;
        }

        if (ing2_calc == ICEAPI.TotalRowTag)
        {
            e.SortResult = recipeIngredientGrid.SortOrder == SortOrder.Ascending ? -1 : 1;
            e.Handled = true;
            return;
        }

        if (ing1_calc == ICEAPI.NewRowTag)
        {
            e.SortResult = recipeIngredientGrid.SortOrder == SortOrder.Ascending ? 1 : -1;
            e.Handled = true;
            return;
        }

        if (ing2_calc == ICEAPI.NewRowTag)
        {
            e.SortResult = recipeIngredientGrid.SortOrder == SortOrder.Ascending ? -1 : 1;
            e.Handled = true;
            return;
        }

        // Two rows with other string tags compare by those tags as integers, so "2" comes before
        // "10"; a tagged row goes after an untagged one in ascending order.
        if (ing1_calc is not null && ing2_calc is not null)
        {
            var i1 = int.Parse(ing1_calc);
            var i2 = int.Parse(ing2_calc);
            var a = i1.CompareTo(i2);
            e.SortResult = recipeIngredientGrid.SortOrder == SortOrder.Ascending ? a : -a;
            e.Handled = true;
            return;
        }

        if (ing1_calc is not null)
        {
            e.SortResult = recipeIngredientGrid.SortOrder == SortOrder.Ascending ? 1 : -1;
            e.Handled = true;
            return;
        }

        if (ing2_calc is not null)
        {
            e.SortResult = recipeIngredientGrid.SortOrder == SortOrder.Ascending ? -1 : 1;
            e.Handled = true;
            return;
        }

        double obj2;
        // Untagged rows compare by values from GetWeightForSorting. In the weight column negative
        // values follow all others, giving 5, 20, −3, −1. If either value fails to parse, the
        // grid's default comparison applies.
        if (ICEAPI.GetWeightForSorting(e.CellValue1.ToString(), out var obj1) &&
            ICEAPI.GetWeightForSorting(e.CellValue2.ToString(), out obj2))
        {
            if (e.Column.Name == ING_WEIGHT)
            {
                if (obj1 < 0 && obj2 < 0)
                    e.SortResult = obj1.CompareTo(obj2);
                else if (obj1 < 0)
                    e.SortResult = 1;
                else if (obj2 < 0)
                    e.SortResult = -1;
                else
                    e.SortResult = obj1.CompareTo(obj2);
            }
            else
            {
                e.SortResult = obj1.CompareTo(obj2);
            }

            e.Handled = true;
        }
    }

    private void IngredientGrid_Sorted(object sender, EventArgs e)
    {
        // Mono sorts the rows by their text and raises no SortCompare: order them through it, then show that order
        var rows = recipeIngredientGrid.Rows.Cast<DataGridViewRow>().ToList();
        // A sorted column with sorting still false means SortCompare never ran; each pair then
        // goes through the same comparer, falling back to comparing cell text when the comparer
        // leaves a pair unhandled.
        var mono = !sorting && recipeIngredientGrid.SortedColumn is not null;
        if (mono)
        {
            var c = recipeIngredientGrid.SortedColumn;
            var order = recipeIngredientGrid.SortOrder;
            rows.Sort((x, y) =>
            {
                var a = new DataGridViewSortCompareEventArgs(c, x.Cells[c.Index].Value, y.Cells[c.Index].Value, x.Index, y.Index);
                IngredientGrid_SortCompare(recipeIngredientGrid, a);
                var r = a.Handled ? a.SortResult : string.Compare(x.Cells[c.Index].Value?.ToString(), y.Cells[c.Index].Value?.ToString());
                return order == SortOrder.Descending ? -r : r;
            });
        }

        // Ingredients is rebuilt in row order, skipping the last two rows and any row whose Tag is
        // not an Ingredient, so the recipe list follows the grid's new order.
        activeRecipe.Ingredients.Clear();

        for (var i = 0; i < rows.Count - 2; i++)
        {
            var ingredient = rows[i].Tag as Ingredient;

            if (ingredient is not null)
                activeRecipe.Ingredients.Add(ingredient);
        }

        sorting = false;
        if (mono) ForceCalc();
    }

    private void CommitCellEdit(object sender, EventArgs e)
    {
        var row = recipeIngredientGrid.CurrentCell.RowIndex;
        var col = recipeIngredientGrid.CurrentCell.ColumnIndex;

        // For the weight, percentage, min and max columns, the pending edit is committed at once
        // and selection returns to column 0 of the same row.
        if (col == 1 || col == 2 || col == recipeIngredientGrid.Columns[ING_MINVAL].Index ||
            col == recipeIngredientGrid.Columns[ING_MAXVAL].Index)
        {
            recipeIngredientGrid.EndEdit();
            recipeIngredientGrid.Rows[row].Cells[0].Selected = true;
        }
    }

    private void IngredientGrid_MouseUp(object sender, MouseEventArgs e)
    {
        // Every mouse release on the grid adds an undo step, then updates the undo and redo
        // buttons and the ingredient controls.
        activeRecipe.AddUndo();
        undoRecipeButton.Enabled = activeRecipe.U.CanUndo();
        redoRecipeButton.Enabled = activeRecipe.U.CanRedo();
        UpdateIngredientUserDefinedControls();
        recipeIngredientGrid.Refresh();
    }

    private void WeightTrackBar_ValueChanged(object sender, EventArgs e)
    {
        var row = recipeIngredientGrid.SelectedCells[0].RowIndex;
        var ing = activeRecipe.Ingredients[row];
        // The new weight is the base times value / 500: 500 keeps it, 750 gives 1.5 times, 250
        // gives half and 0 gives zero.
        var pos = weightTrackBar.Value / 1000.0 * 2.0;
        var weight = weightTrackBarBase * pos;

        ing.Weight = weight;
        // Formulas are refreshed and the recipe marked dirty only when the weight actually moved
        // away from the base.
        if (ing.Weight != weightTrackBarBase)
        {
            UpdateIngredientFormulasAndDataGridView();
            activeRecipe.NeedSave = true;
        }

        ingredientWeightTextBox.Text = ing.WeightStr;
        // While the bar is being reset to 500, the row is not rewritten, so no recalculation runs
        // for an unchanged weight.
        if (!resettingWeightTrackBar)
            UpdateIngredientRow(row);
        // The range control follows the new share in per mille, as in
        // UpdateIngredientUserDefinedControls.
        var weight_ratio = ing.Weight / activeRecipe.Weight();
        amountRange.Value = (int)(weight_ratio * 1000);
        Refresh();
    }
}
