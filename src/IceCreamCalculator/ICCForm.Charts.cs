/*
 * Keeps the form's results views in step with the active recipe and handles edits made in the
 * ingredient grid. The chart methods read the recipe's figures once into name-keyed lookups and
 * push them into the floating data panels, the chart panels, the strings grid and the bar chart.
 * The grid has one row per entry of legacyRecipe.ingredients at the same index, followed by a sum
 * row and a balance row, so row index and ingredient index are used interchangeably. Edits are
 * parsed in CellValidating, applied in CellEndEdit, and the updatingGridRow and suppressChanges
 * flags keep the form's own refreshes from being handled again as user edits.
 */
using Clipper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace IceCreamCalculator
{

    public partial class ICCForm : Form
    {
        // [DllImport("user32.dll", EntryPoint = "SendMessage")]
        // private static extern int SendMessage(IntPtr hWnd, int msg, bool wParam, int lParam);

    	void updateChart(RecipeInfo2 ch)
        {
            // Each figure is split into three name-keyed lookups (display text, numeric value,
            // temperature flag); a repeated name keeps the values of its last occurrence.
            List<RecipeData> dataList = ch.GetData(true);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            Dictionary<string, double> dictd = new Dictionary<string, double>();
            Dictionary<string, bool> dictt = new Dictionary<string, bool>();
            foreach(var item in dataList)
			{
                dict[item.Name] = item.Value1;
                dictd[item.Name] = item.V;
                dictt[item.Name] = item.istemp;
            }
            // Panels whose data name no longer appears in the recipe data are collected first and
            // removed afterwards, so panelControls is not changed while it is being enumerated.
            List<Control> lst = new List<Control>();
            foreach (Control control in panelControls)
			{
                if ((control is DataPanel) && !(dict.ContainsKey((control as DataPanel).DataName)))
                {
                    lst.Add(control);
                }
            }
            foreach(var control in lst)
			{
                panelControls.Remove(control);
                panelsArea.Controls.Remove(control);
            }
            foreach (Control control in panelControls)
            {
                if (control is DataPanel)
                {
                    DataPanel dp = control as DataPanel;
                    try
                    {
                        // A failed lookup or formula evaluation throws into the empty catch below,
                        // which leaves this panel as it was while the remaining panels are still
                        // updated.
                        dp.DataValue = dict[dp.DataName];
                        dp.Val = dictd[dp.DataName];
                        dp.IsTemp = dictt[dp.DataName];
                        // A formula panel replaces the recipe value with its own result; if
                        // evaluation fails the panel shows the error text while Val keeps the
                        // recipe value set just above.
                        if (dp.UseFormula)
                        {
                            double newValue;
                            if (dp.evalFormula(dataList, out newValue))
                            {
                                dp.Val = newValue;
                                dp.DataValue = dp.Val.ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else
                                dp.DataValue = LTF.Error;
                        }
                        // Width is recalculated after the new text is set so the panel fits it.
                        dp.Width = dp.CalcWidth;
                        dp.Refresh();
                        // The tooltip is the edit hint followed by whichever limits are enabled:
                        // both limits give "min to max", one gives a labelled single limit, none
                        // gives only the hint.
                        string tooltiptext = LTF.DoubleClickToEdit + "\n";
                        if (dp.EnableMin && dp.EnableMax)
                        {
                            // Temperature limits go through ICEAPI.CtoFstr so they follow the unit
                            // setting; other limits use the locale formatting.
                            if (dp.IsTemp)
                                dp.SetTooltip(toolTip, tooltiptext + ICEAPI.CtoFstr(dp.MinValue) + LTF.toLbl + ICEAPI.CtoFstr(dp.MaxValue));
                            else
                                dp.SetTooltip(toolTip, tooltiptext + dp.MinValue.ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture) + LTF.toLbl + dp.MaxValue.ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else if (dp.EnableMin)
                        {
                            if (dp.IsTemp)
                                dp.SetTooltip(toolTip, tooltiptext + LTF.minLbl + ICEAPI.CtoFstr(dp.MinValue));
                            else
                                dp.SetTooltip(toolTip, tooltiptext + LTF.minLbl + dp.MinValue.ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else if (dp.EnableMax)
                        {
                            if (dp.IsTemp)
                                dp.SetTooltip(toolTip, tooltiptext + LTF.maxLbl + ICEAPI.CtoFS(dp.MaxValue));
                            else
                                dp.SetTooltip(toolTip, tooltiptext + LTF.maxLbl + dp.MaxValue.ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else
                            dp.SetTooltip(toolTip, tooltiptext);
                    }
                    catch(Exception)
                    {
                    }
                }
                else if (control is ChartPanel)
                {
                    // Chart panels receive the same lookups; the temperature flags are not passed.
                    UpdateChartPanel(control as ChartPanel, dict, dictd);
                }
            }
		}
        // a chart panel's bars show the recipe's figures of their data names
        void UpdateChartPanel(ChartPanel cp, Dictionary<string, string> dict, Dictionary<string, double> dictd)
        {
            try
            {
                // A bar whose name is missing gets Val 0 but keeps its previous DataVal text.
                foreach (var cd in cp.data)
                {
                    if (dict.ContainsKey(cd.DataName))
                    {
                        cd.DataVal = dict[cd.DataName];
                        cd.Val = dictd[cd.DataName];
                    }
                    else
                        cd.Val = 0;
                }
                cp.Refresh();
            }
            catch(Exception)
            {
            }
        }
        void recalcLayout(Control main)
        {
        }
        /// <summary>
        /// Pushes controls apart so each one ends up outside a margin around the controls to its
        /// left. After sorting by Left, the control at index i is compared only with indices below
        /// it, so the leftmost control never moves. With main given, only that control is moved,
        /// but the others still serve as obstacles.
        /// </summary>
        void ForceUnion(List<Control> lst, Control main = null)
        {
            lst.Sort((a, b) => a.Left.CompareTo(b.Left));
            for (int i = 0; i < lst.Count; i++)
            {
                var control = lst[i];
                if (main == null || control == main)
                {
                    // The margin depends on the control being placed: half its width and height
                    // plus 10 px on each side. Example: a 40x20 control gives deltas 20 and 10, so
                    // an earlier control at (100,50) sized 60x30 becomes the rectangle (70,30)
                    // sized 120x70.
                    var rec = new Rectangle(control.Left, control.Top, control.Width, control.Height);
                    int hor_delta = (int)(rec.Width * (0.5));
                    int ver_delta = (int)(rec.Height * 0.5);
                    var recs = new List<Rectangle>();
                    for (int j = 0; j < i; j++)
                    {
                        Control control2 = lst[j];
                        var rec2 = new Rectangle(control2.Left - hor_delta - 10, control2.Top - ver_delta - 10, control2.Width + hor_delta + hor_delta + 20, control2.Height + ver_delta + ver_delta + 20);
                        recs.Add(rec2);
                    }
                    if (recs.Count > 0)
                    {
                        // The enlarged rectangles are merged into one outline, and the control's
                        // centre Cr is moved to the point findClosetInContour returns for it,
                        // shifting the Location by the same offset Crr - Cr.
                        var union_rec2 = ClipperBoolean.Union(recs);
                        var Cr = new Point((int)(rec.Left + rec.Width * 0.5), (int)(rec.Bottom - rec.Height * 0.5));
                        var Crr = ClipperBoolean.findClosetInContour(Cr, union_rec2);
                        control.Location = new Point((int)(rec.Location.X + Crr.X - Cr.X), (int)(rec.Location.Y + Crr.Y - Cr.Y));
                    }
                }
            }
        }
        void updateGridData(RecipeInfo2 ch)
        {
            // The grid is rebuilt in the order of dataStringKeys, with one row per key present in
            // the recipe dictionary, showing its translated name and Value1; keys missing from the
            // dictionary get no row.
            var dict = ch.GetDataDict(true);
            // Message 11 is sent with false before the rows are rebuilt and with true afterwards,
            // bracketing the Clear and Add calls; Refresh then repaints the grid.
            SendMessage(dataStringsGrid.Handle, 11, false, 0);
            dataStringsGrid.Rows.Clear();
            foreach (var key in dataStringKeys)
            {
                if (dict.ContainsKey(key))
                {
                    dataStringsGrid.Rows.Add(new object[]
                    {
                     Translator.GetString(key),
                     dict[key].Value1
                    });
                }
            }
            SendMessage(dataStringsGrid.Handle, 11, true, 0);
            dataStringsGrid.Refresh();
        }
        void updateChartData(RecipeInfo2 ch)
        {
            var chart_data = ch.ChartData();
            // The chart is cleared and renamed before the selection check, so with no chart
            // selected the method leaves an empty, named chart.
            barChart.Clear();
            barChart.ChartName = Translator.GetString(ICCForm.ChartName);
            var graphs = chartComboBox.SelectedItem as ICCChart;
            if (graphs == null)
                return;
            // minY starts at 0 and only falls: it takes the lowest of each scaled, rounded value
            // and each scaled lower limit, with temperature limits converted by ICEAPI.CtoF first.
            double minY = 0;
            foreach (var cdata in graphs.Data)
            {
                double val = 0;
                if (chart_data.ContainsKey(cdata.DataName))
                    val = Math.Round(chart_data[cdata.DataName] * cdata.Scale);
                if (val < minY)
                    minY = val;
                if (cdata.IsTemperature)
                    val = ICEAPI.CtoF(cdata.Min) * cdata.Scale;
                else
                    val = cdata.Min * cdata.Scale;
                if (val < minY)
                    minY = val;
            }
            // The compared recipe's values also lower minY, so both sets of bars fit on the same
            // axis.
            if (compareRecipeInfo != null)
            {
                var chart_data2 = compareRecipeInfo.ChartData();
                foreach (var cdata in graphs.Data)
                {
                    double val = 0;
                    if (chart_data2.ContainsKey(cdata.DataName))
                        val = Math.Round(chart_data2[cdata.DataName] * cdata.Scale);
                    if (val < minY)
                        minY = val;
                    barChart.MinY = (float)minY;
                }
            }
            // A negative minimum gets one more unit of room; for example minY -3 gives MinY -4.
            // Otherwise the axis starts at 0.
            if (minY < 0)
                barChart.MinY = (float)Math.Round(minY) - 1;
            else
                barChart.MinY = 0;
            barChart.IntervalY = 10;
            foreach (var cdata in graphs.Data)
            {
                // Missing names are written back into chart_data as 0, so the lookups below cannot
                // fail and the bar shows zero.
                if (!chart_data.ContainsKey(cdata.DataName))
                    chart_data[cdata.DataName] = 0;
                var val_str = cdata.GetDisplayName();
                // The bar height is the scaled value rounded to one decimal, with scaled min and
                // max, while the label shows the unscaled value. The limit flags are passed so the
                // bar knows which limits to draw.
                var ccItem = barChart.Add(Translator.ChartNameColumn, (float)Math.Round(chart_data[cdata.DataName] * cdata.Scale, 1), (float)(cdata.Min * cdata.Scale), (float)(cdata.Max * cdata.Scale), val_str, chart_data[cdata.DataName].ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture), Color.FromArgb(255, 100, 100), cdata.UseMin || cdata.UseMax, cdata.UseMin, cdata.UseMax);
                int range = cdata.CheckRange(chart_data[cdata.DataName], 1);
                // With a scale other than 1 the value label keeps the raw figure and CheckRange is
                // called with 2 instead of 1.
                if (cdata.Scale != 1)
				{
                    ccItem.vallabel = chart_data[cdata.DataName].ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture);
                    range = cdata.CheckRange(chart_data[cdata.DataName], 2);
                }
                // Temperature limits are replaced by their CtoF conversion, scaled, overriding the
                // raw limits passed to Add.
                if (cdata.IsTemperature)
				{
                    ccItem.min = (float)(ICEAPI.CtoF(cdata.Min) * cdata.Scale);
                    ccItem.max = (float)(ICEAPI.CtoF(cdata.Max) * cdata.Scale);
                }
                // The sign of the range result picks the colour: negative keeps the same red as
                // the default, positive is green, zero is pale yellow.
                if (range < 0)
                    ccItem.color = Color.FromArgb(255, 100, 100);
                else if (range > 0)
                    ccItem.color = Color.FromArgb(90, 240, 100);
                else
                    ccItem.color = Color.FromArgb(255, 255, 230);
            }
            // The compared recipe adds one orange bar per data name in a separate column, without
            // limits; when the scale is not 1 its label shows the unscaled value as well.
            if (compareRecipeInfo != null)
			{
                chart_data = compareRecipeInfo.ChartData();
                foreach (var cdata in graphs.Data)
                {
                    if (!chart_data.ContainsKey(cdata.DataName))
                        chart_data[cdata.DataName] = 0;
                    var val_str = cdata.GetDisplayName();
                    var ccItem = barChart.Add(Translator.ChartBaseColumn, (float)Math.Round(chart_data[cdata.DataName] * cdata.Scale, 1), 0, 0, Translator.Base, chart_data[cdata.DataName].ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture), Color.Orange, false, false, false);
                    if (cdata.Scale != 1)
                        ccItem.vallabel = chart_data[cdata.DataName].ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            // UpdateAutoScale runs last, once every bar has been added.
            barChart.UpdateAutoScale();
        }
        void chartControl_BarClicked(object sender, WindowsFormsApp7.BarClickedEventArg e)
        {
            var curGraph = chartComboBox.SelectedItem as ICCChart;
            // The clicked bar's index selects the matching chart data entry. If the edit is
            // accepted and the chart came from an existing file, the file is saved again; the
            // results are redrawn in either case.
            if (DataPanelEditForm.Apply(curGraph.Data[e.Index], activeRecipe))
            {
                if (File.Exists(curGraph.FileName))
                    curGraph.SaveToFile(curGraph.FileName);
            }
            ShowResults();
        }


        /// <summary>
        /// When Celsius is false, returns value * 1.8 + 32 (for example 20 gives 68); otherwise
        /// returns the argument unchanged.
        /// </summary>
        double cvtemp(double tempF)
        {
            if (ICCForm.Celsius == false)
                return tempF * 1.8 + 32;
            else
                return tempF;
        }
        /// <summary>
        /// Writes every column of grid row i from ingr and stores ingr in the row's Tag. Row i is
        /// expected to exist already, which addGridRow and updateGrid rely on.
        /// </summary>
        void setGridRow(Ingredient2 ingr, int i)
        {
            ingredientGrid.Rows[i].Tag = ingr;
            ingredientGrid.Rows[i].Cells["Col_Name"].Value = ingr.Name;
            ingredientGrid.Rows[i].Cells["Col_Name"].ToolTipText = LTF.GramsPerLiter;
            var cell = ingredientGrid.Rows[i].Cells["Col_Name"];
            // The name tooltip lists the allowed amount range from AmountMin to AmountMax,
            // followed by the click-to-edit hint.
            cell.ToolTipText += "\n" + ICEAPI.BriksF + ingr.AmountMin.ValStr + " - " + ingr.AmountMax.ValStr + "%\n";
            ingredientGrid.Rows[i].Cells["Col_Name"].ToolTipText += LTF.clickToEd;
            // The category is compared both raw and translated, so milk ingredients show their
            // milk fat in the name in either language.
            if (ingr.Category == LTF.cMilk || ingr.Category == Translator.GetString(LTF.cMilk))
            {
                ingredientGrid.Rows[i].Cells["Col_Name"].Value = ingr.Name + " (" + ingr.MilkFat.ValStr + "%)";
            }
            // Ingredients with a database id get the standard style and the empty placeholder gets
            // its own style; any other row keeps its current style.
            if (ingr.DBID >= 0)
                ingredientGrid.Rows[i].Cells["Col_Name"].Style = standardIngredientStyle;
            else if (ingr.guid == LTF.Empty)
                ingredientGrid.Rows[i].Cells["Col_Name"].Style = emptyIngredientStyle;
            ingredientGrid.Rows[i].Cells["Col_weight"].Value = ingr.WeightStr;
            // The separate weight box is overwritten too, so it ends up showing the last row that
            // was set.
            ingredientWeightBox.Text = ingr.WeightStr;
            // A weight that came from a formula gets a different background and shows the formula
            // text as its tooltip.
            if (ingr.Calc != "")
            {
                ingredientGrid.Rows[i].Cells["Col_weight"].Style.BackColor = Color.FromArgb(192, 235, 210);
                ingredientGrid.Rows[i].Cells["Col_weight"].ToolTipText = ingr.Calc;
            }
            else
            {
                ingredientGrid.Rows[i].Cells["Col_weight"].Style.BackColor = Color.FromArgb(192, 255, 192);
                ingredientGrid.Rows[i].Cells["Col_weight"].ToolTipText = "";
            }
            ingredientGrid.Rows[i].Cells["Col_calc"].Style.BackColor = Color.FromArgb(192, 255, 192);
            ingredientGrid.Rows[i].Cells["Col_category"].Value = ingr.Category;
            ingredientGrid.Rows[i].Cells["Col_MilkFat"].Value = ingr.MilkFat.Str;
            ingredientGrid.Rows[i].Cells["Col_CacaoFat"].Value = ingr.CacaoFat.Str;
            ingredientGrid.Rows[i].Cells["Col_Protein"].Value = ingr.Protein.Str;
            ingredientGrid.Rows[i].Cells["Col_OtherFat"].Value = ingr.OtherFat.Str;
            ingredientGrid.Rows[i].Cells["Col_TotalFat"].Value = ingr.TotalFat.Str;
            ingredientGrid.Rows[i].Cells["Col_TotalSugars"].Value = ingr.TotalSugars.Str;
            ingredientGrid.Rows[i].Cells["Col_MSNF"].Value = ingr.MSNF.Str;
            ingredientGrid.Rows[i].Cells["Col_OtherSolids"].Value = ingr.OtherSolids.Str;
            ingredientGrid.Rows[i].Cells["Col_CacaoSolids"].Value = ingr.CacaoSolids.Str;
            ingredientGrid.Rows[i].Cells["Col_Stabilizers"].Value = ingr.Stabilizers.Str;
            ingredientGrid.Rows[i].Cells["Col_Emulsifiers"].Value = ingr.Emulsifiers.Str;
            ingredientGrid.Rows[i].Cells["Col_TotalSolids"].Value = ingr.TotalSolids.Str;
            ingredientGrid.Rows[i].Cells["Col_Water"].Value = ingr.Water.Str;
            ingredientGrid.Rows[i].Cells["Col_Salt"].Value = ingr.Salt.Str;
            ingredientGrid.Rows[i].Cells["Col_Cost"].Value = ingr.CostPerKg.Str;
            ingredientGrid.Rows[i].Cells["Col_CostEx"].Value = ingr.CostPerKg.ValStr;
            ingredientGrid.Rows[i].Cells["Col_Alcohol"].Value = ingr.Alcohol.Str;
            ingredientGrid.Rows[i].Cells["Col_Sugar"].Value = ingr.Sugar.Str;
            ingredientGrid.Rows[i].Cells["Col_Lactose"].Value = ingr.Lactose.Str;
            ingredientGrid.Rows[i].Cells["Col_Energy"].Value = ingr.Energy.Str;
            ingredientGrid.Rows[i].Cells["Col_TSNF"].Value = ingr.TSNF.Str;
            ingredientGrid.Rows[i].Cells["Col_HF"].Value = ingr.HF.Str;
            ingredientGrid.Rows[i].Cells["Col_PAC"].Value = ingr.PAC.Str;
            ingredientGrid.Rows[i].Cells["Col_POD"].Value = ingr.POD.Str;
            ingredientGrid.Rows[i].Cells["Col_User1"].Value = ingr.User1.Str;
            ingredientGrid.Rows[i].Cells["Col_User2"].Value = ingr.User2.Str;
            ingredientGrid.Rows[i].Cells["Col_User3"].Value = ingr.User3.Str;
            ingredientGrid.Rows[i].Cells["Col_User4"].Value = ingr.User4.Str;
            ingredientGrid.Rows[i].Cells["Col_User5"].Value = ingr.User5.Str;
            ingredientGrid.Rows[i].Cells["Col_User6"].Value = ingr.User6.Str;

            // Volume is shown only for a positive grams-per-mL density, converted with the
            // currently selected volume unit.
            if (ingr.GramPermL <= 0)
                ingredientGrid.Rows[i].Cells["Col_Volume"].Value = LTF.none;
            else
            {
                var val = (ingr.IVolume * VolumeUnits[VolumeIdx].Value).ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture);
                ingredientGrid.Rows[i].Cells["Col_Volume"].Value = val;
            }
            double val0;
            if (ingr.FormulaVal(out val0))
                ingredientGrid.Rows[i].Cells["Col_Formula"].Value = val0.ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture);
            else
                ingredientGrid.Rows[i].Cells["Col_Formula"].Value = "";
            ingredientGrid.Rows[i].Cells["Col_AmountMin"].Value = ingr.AmountMin.ValStr;
            ingredientGrid.Rows[i].Cells["Col_AmountMax"].Value = ingr.AmountMax.ValStr;
        }

        void addGridRow(Ingredient2 ingr)
        {
            // Rows.Add returns the index of the new row, which setGridRow then fills.
            var i = ingredientGrid.Rows.Add();
            //setup the cells
            setGridRow(ingr, i);
        }
        void updateGrid()
        {
            // Only rows 0 to ingredients.Count-1 are refreshed; the sum and balance rows after
            // them are left alone.
            for (var i = 0; i < legacyRecipe.ingredients.Count; i++)
            {
                var ingr = legacyRecipe.ingredients[i];
                setGridRow(ingr, i);
            }
        }

        void updateGridRow(int row)
        {
            // updatingGridRow stays true through ShowResults, so grid events raised while the row
            // and results are redrawn are ignored by the edit handlers.
            updatingGridRow = true;
            var ingr = legacyRecipe.ingredients[row];
            setGridRow(ingr, row);
            ShowResults();
            updatingGridRow = false;
        }

        void addGridRowSumLast()
        {
            // The two rows are added after the ingredients: first the sum row and then the balance
            // row, which is why handlers treat Count-2 and Count-1 as special.
            int i = ingredientGrid.Rows.Add();
            int i1 = ingredientGrid.Rows.Add();
            ingredientGrid.Rows[i].DefaultCellStyle = sumRowStyle;
            ingredientGrid.Rows[i1].DefaultCellStyle = sumRowStyle;
            ingredientGrid.Rows[i].Tag = LTF.Sum;
            ingredientGrid.Rows[i1].Tag = LTF.Balance;
            ingredientGrid.Rows[i].Cells["Col_Name"].Value = LTF.Sum;
            ingredientGrid.Rows[i1].Cells["Col_Name"].Value = LTF.Balance;
            // Percentage and range cells of both rows are read-only; the sum row's weight cell
            // stays editable, and CellEndEdit uses it to rescale the recipe.
            ingredientGrid.Rows[i].Cells["Col_AmountPercent"].ReadOnly = true;
            ingredientGrid.Rows[i1].Cells["Col_AmountPercent"].ReadOnly = true;
            ingredientGrid.Rows[i].Cells["Col_AmountMin"].ReadOnly = true;
            ingredientGrid.Rows[i].Cells["Col_AmountMax"].ReadOnly = true;
            ingredientGrid.Rows[i1].Cells["Col_AmountMin"].ReadOnly = true;
            ingredientGrid.Rows[i1].Cells["Col_AmountMax"].ReadOnly = true;
            ingredientGrid.Rows[i1].Cells["Col_AmountPercent"].Value = LTF.ChkAmountPrc;
            ingredientGrid.Rows[i1].Cells["Col_weight"].ReadOnly = true;
            ingredientGrid.Rows[i].Cells["Col_weight"].Style.BackColor = Color.FromArgb(192, 255, 192);
            // The balance row's weight cell is replaced by a button cell labelled for rescaling.
            var but = new DataGridViewButtonCell();
            ingredientGrid.Rows[i1].Cells["Col_weight"] = but;
            ingredientGrid.Rows[i1].Cells["Col_weight"].Value = LTF.Rescale;
            ingredientGrid.Rows[i1].Cells["Col_weight"].ToolTipText = LTF.AdvancedRescale;
        }



        void toggled(object sender, EventArgs e)
        {
            // While suppressChanges is set the recipe is not marked as changed, but the results
            // are still redrawn.
            if (!suppressChanges)
                legacyRecipe.NeedSave = true;
            ShowResults();
        }

        double sweetAmount()
        {
            double weight;
            // Reads the weight text from column 1 of the second-to-last row, which is the sum row;
            // parse failures are not checked.
            ICEAPI.GetWeight(ingredientGrid.Rows[ingredientGrid.Rows.Count - 2].Cells[1].Value.ToString(), out weight);
            return weight;
        }

        private void weightBox_Validating(object sender, CancelEventArgs e)
        {
            // Clamps the typed weight: a value above the recipe total becomes the total, and zero
            // or below becomes the scalebase text. Unparseable text cancels validation, keeping
            // focus in the box.
            double sa = sweetAmount();
            if (sender is TextBox)
            {
                var txt = sender as TextBox;
                double iweight;
                if (!ICEAPI.GetWeight(txt.Text, out iweight))
                {
                    e.Cancel = true;
                    return;
                }
                if (iweight > sa)
                {
                    txt.Text = sa.ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (iweight <= 0)
                {
                    txt.Text = LTF.scalebase;
                }
            }
        }

        private void weightPercentBox_LostFocus(object sender, EventArgs e)
        {
            // Derives the evaporation percentage from the final weight: (1 - final/total) * 100.
            // It is capped at the box maximum; for example total 1000, maximum 50 and final 400
            // would be 60%, so the final weight becomes 1000 * 0.5 = 500 and the evaporation 50.
            double sa = sweetAmount();
            double sampleWeight;
            ICEAPI.GetWeight(finalWeightBox.Text, out sampleWeight);
            finalWeightBox.Text = sampleWeight.ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture);
            double maxBrix = (double)evaporationBox.Maximum;
            if ((1.0 - sampleWeight / sa) * 100 > maxBrix)
            {
                sampleWeight = sa * (1.0 - maxBrix * 0.01);
                finalWeightBox.Text = sampleWeight.ToString(ICEAPI.Locale, System.Globalization.CultureInfo.InvariantCulture);
            }
            evaporationBox.Value = (decimal)((1.0 - sampleWeight / sa) * 100);
            legacyRecipe.NeedSave = true;
            ShowResults();
        }

        void tableGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only user edits are validated; the last row (balance) is never checked.
            if (suppressChanges || updatingGridRow) return;
            if (e.RowIndex == ingredientGrid.Rows.Count - 1) return;

            if (e.ColumnIndex == 1 && e.RowIndex == ingredientGrid.Rows.Count - 1)
                return;

            // Weight, percentage, minimum and maximum cells must parse as numbers. In the weight
            // column, text starting with the scale hotkey is also let through for CellEndEdit to
            // handle.
            if (e.ColumnIndex == 1 || e.ColumnIndex == 2 || e.ColumnIndex == ingredientGrid.Columns[ING_MINVAL].Index || e.ColumnIndex == ingredientGrid.Columns[ING_MAXVAL].Index)
            {
                if (e.FormattedValue != null)
                {
                    double val;
                    e.Cancel = !ICEAPI.GetWeight(e.FormattedValue.ToString(), out val);
                    if (e.Cancel && e.ColumnIndex == 1)
                    {
                        if (e.FormattedValue.ToString().Trim().StartsWith(Translator.HotkeyScale))
                            e.Cancel = false;
                    }
                }
            }
        }
        void tableGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks and read-only cells are ignored, as are edits made while the form
            // itself is filling the grid.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (suppressChanges || updatingGridRow || ingredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly) return;
            // Edits in the sum and balance rows never reach the ingredient code below. A new total
            // typed into the sum row's weight rebalances the whole recipe to that weight and
            // records an undo step.
            if (e.RowIndex >= ingredientGrid.Rows.Count - 2)
            {
                if (e.ColumnIndex == 1 && e.RowIndex == ingredientGrid.Rows.Count - 2)
                {
                    string a = "";
                    if (ingredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                        a = ingredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                    double val;
                    ICEAPI.GetWeight(a, out val);
                    if (legacyRecipe.Weight() != val)
                    {
                        legacyRecipe.BalanceWeight(val, -1);
                        legacyRecipe.NeedSave = true;
                        updateGrid();
                        legacyRecipe.AddUndo();
                        ShowResults();
                    }
                }
                return;
            }
            if (e.ColumnIndex == 1) //Weight changed
            {
                string w = "";
                if (ingredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                    w = ingredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                var ingr = legacyRecipe.ingredients[e.RowIndex];
                var w0 = ingr.Weight;
                double weight = 0;
                // Text that is not a number is kept as a formula in Calc. Every ingredient's
                // _evaluated flag is cleared first so the evaluation computes the other
                // ingredients' values again.
                if (!ICEAPI.GetWeight(w, out weight))
                {
                    string err;
                    foreach(var ing in legacyRecipe.ingredients)
					{
                        ing._evaluated = false;
                    }
                    ingr.Calc = w;
                    // On a syntax error the message lists the other ingredients' names as
                    // available terms; the weight set from the failed evaluation is still written
                    // to the row.
                    if (!ICEAPI.EvaluateFormula(ingr, legacyRecipe, out weight, out err))
                    {
                        string a = "";
                        foreach(var ing in legacyRecipe.ingredients)
						{
                            if (ing != ingr)
                                a += "\n" + ing.Name + " = ";
                        }
                        MessageBox.Show(LTF.SyntaxError + "\r\n" + err + "\r\n" + LTF.Available + a, ingr.Calc);
                    }
                    legacyRecipe.ingredients[e.RowIndex].Weight = weight;
                    updatingGridRow = true;
                    setGridRow(ingr, e.RowIndex);
                    updatingGridRow = false;
                }
                else
                {
                    // A plain number clears any earlier formula from the ingredient.
                    ingr.Calc = "";
                }
                // Changes of 0.01 or less are treated as no change, so no undo step is recorded.
                // Otherwise dependent formulas are updated, undo and redo buttons refreshed, and
                // the row is set again after ShowResults.
                if (Math.Abs(weight - w0) > 0.01)
                {
                    legacyRecipe.ingredients[e.RowIndex].Weight = weight;
                    updatingGridRow = true;
                    setGridRow(ingr, e.RowIndex);
                    updatingGridRow = false;
                    updateCalcs();
					legacyRecipe.NeedSave = true;
					legacyRecipe.AddUndo();
					undoButton.Enabled = legacyRecipe.U.CanUndo();
					redoButton.Enabled = legacyRecipe.U.CanRedo();
					updatingGridRow = true;
					ShowResults();
                    setGridRow(ingr, e.RowIndex);
                    updatingGridRow = false;
                }
            }
            else if (e.ColumnIndex == 2) //BRIX changed
            {
                // The percentage cell is turned into a weight w with w / (sa + w) = p, where sa is
                // legacyRecipe.Weight(row). Example: 20% and sa 800 give 0.2 * 800 / 0.8 = 200.
                // Values of 100% or more are clamped to 0.9999 so the divisor never reaches zero.
                var sp = ingredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                if (sp == brixBeforeEdit) return;
                double brix;
                ICEAPI.GetWeight(sp, out brix);
                brix *= 0.01;
                double sa = legacyRecipe.Weight(e.RowIndex);
                if (brix >= 1.0)
                    brix = 0.9999;
                double oiw = brix * sa / (1.0 - brix);
                legacyRecipe.ingredients[e.RowIndex].Weight = oiw;
                updatingGridRow = true;
                updateCalcs();
                updateGridRow(e.RowIndex);
                updatingGridRow = false;
                legacyRecipe.NeedSave = true;
                legacyRecipe.AddUndo();
                undoButton.Enabled = legacyRecipe.U.CanUndo();
                redoButton.Enabled = legacyRecipe.U.CanRedo();
            }
            else if (e.ColumnIndex == ingredientGrid.Columns["Col_AmountMin"].Index) //From changed
            {
                // Range limits are typed as percentages and stored as fractions, so 5 becomes
                // 0.05; an undo step is added only when the value actually changed.
                string a = ingredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                double from;
                ICEAPI.GetWeight(a, out from);
                from *= 0.01;
                if (legacyRecipe.ingredients[e.RowIndex].AmountMin.Val != from)
                {
                    legacyRecipe.ingredients[e.RowIndex].AmountMin.Val = from;
                    updateGridRow(e.RowIndex);
                    legacyRecipe.NeedSave = true;
                    legacyRecipe.AddUndo();
                    undoButton.Enabled = legacyRecipe.U.CanUndo();
                    redoButton.Enabled = legacyRecipe.U.CanRedo();
                }
            }
            else if (e.ColumnIndex == ingredientGrid.Columns["Col_AmountMax"].Index) //To changed
            {
                string b = ingredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                double to;
                ICEAPI.GetWeight(b, out to);
                to *= 0.01;
                if (legacyRecipe.ingredients[e.RowIndex].AmountMax.Val != to)
                {
                    legacyRecipe.ingredients[e.RowIndex].AmountMax.Val = to;
                    updateGridRow(e.RowIndex);
                    legacyRecipe.NeedSave = true;
                    legacyRecipe.AddUndo();
                    undoButton.Enabled = legacyRecipe.U.CanUndo();
                    redoButton.Enabled = legacyRecipe.U.CanRedo();
                }
            }
        }
        void updateCalcs()
        {
            // After the shared recalculation, only rows whose weight comes from a formula are
            // redrawn, since only their weights can have changed.
            ICEAPI.UpdateCalcs(legacyRecipe);
			for (int i = 0; i < legacyRecipe.ingredients.Count; i++)
			{
				if (legacyRecipe.ingredients[i].Calc != "")
					setGridRow(legacyRecipe.ingredients[i], i);
			}
        }
        void tableGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
        }
        private void editIngredient()
        {
            // Uses the first selected cell's row; the sum and balance rows and indices outside the
            // ingredient list are skipped.
            if (ingredientGrid.SelectedCells.Count <= 0) return;
            int row = ingredientGrid.SelectedCells[0].RowIndex;
            if (row >= ingredientGrid.Rows.Count - 2) return;
            if (row < 0 || row >= legacyRecipe.ingredients.Count)
                return;
            Ingredient2 ii = legacyRecipe.ingredients[row];
            var oldweight = ii.Weight;
            Ingredient2 ingr;
            // An ingredient known to the database is edited in its database instance, with the
            // recipe's range limits copied onto it; otherwise a copy of the recipe row is edited.
            // orig_ingr keeps the state before editing.
            if (!ICCForm.DB.ContainsKey(ii.guid))
            {
                ingr = new Ingredient2(ii);
            }
            else
            {
                ingr = ICCForm.DB[ii.guid];
                ingr.AmountMin.Val = ii.AmountMin.Val;
                ingr.AmountMax.Val = ii.AmountMax.Val;
            }
            var orig_ingr = new Ingredient2(ingr);
            if (EditIngredientForm.Apply(ingr, true))
            {
                // The recipe row takes the edited data but keeps its previous weight.
                legacyRecipe.ingredients[row].CopyFrom(ingr);
                legacyRecipe.ingredients[row].Weight = oldweight;
                // When the row's guid now differs from the snapshot and the snapshot is not the
                // translated empty placeholder, the snapshot goes back into the database list and
                // dictionary under its own guid, so the database entry keeps its pre-edit data.
                if ((ii.guid != orig_ingr.guid) && (orig_ingr.guid != Translator.GetString(LTF.Empty)))
                {
                    for (var i = 0; i < ICCForm.database.Count; i++)
                    {
                        if (ICCForm.database[i] == ingr)
                        {
                            ICCForm.database[i] = orig_ingr;
                            break;
                        }
                    }
                    ICCForm.DB[orig_ingr.guid] = orig_ingr;
                }
                Recalculate();
			}
        }
        private void newT_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();

            List<Recipe2> lst = new List<Recipe2>();
            // The dialog fills lst with the recipes picked. Each is opened in a new tab inserted
            // just before the last tab, marked as saved and selected, so the last tab always stays
            // last.
            IngredientDatabaseForm.Apply2(false, "", lst, false);
            Recalculate();
			if (lst.Count > 0)
            {
                foreach(var rec in lst)
				{
                    var index = recipeTabs.TabPages.Count - 1;
                    rec.NeedSave = false;
                    var newTab = new TabPage(rec.Name);
                    newTab.Tag = rec;
                    recipeTabs.TabPages.Insert(index, newTab);
                    recipeTabs.SelectedIndex = index;
                }
            }
		}
        private void tableGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}
