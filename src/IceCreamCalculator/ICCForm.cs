using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using System.Drawing.Printing;
using System.Globalization;
using System.Net.Http;

using System.Security.Principal;
using Veldevik.Scripter.IronPython;
using Veldevik.Scripter;
using Veldevik.Editor;
using Veldevik.Scripter.Debugger.UI;
using WindowsFormsApp7;


using TXTextControl;
using TXTextControl.DocumentServer;

using System.Web;
using System.Xml.Serialization;
using System.Text.Json;
using DocumentFormat.OpenXml.Packaging;

namespace IceCreamCalculator
{
    public partial class ICCForm : Form
    {
        void ForceCalc() // Updates everything; with clear
        {
            activeRecipe.CheckChange();
            UpdateForRecipeID(activeRecipe);

            activeRecipe.Calc();
            
            panelTable.Refresh();
            UpdateRecipeData(activeRecipe);

            if (activeRecipe.AddIns.Count > 0)
            {
                panel6.BackColor = Color.FromArgb(192, 255, 192);
            }
            else
            {
                panel6.BackColor = panel3.BackColor;
            }

            int selrow = -1;
            if (dataGridView1.SelectedCells.Count > 0)
            {
                selrow = dataGridView1.SelectedCells[0].RowIndex;
            }

            fillingIP = true;
            SendMessage(dataGridView1.Handle, WM_SETREDRAW, false, 0);
            dataGridView1.Rows.Clear();
            decimal ev = (decimal)(activeRecipe.Evaporation*100.0);
            if (ev < numE.Minimum) numE.Minimum = ev;
            if (ev > numE.Maximum) numE.Maximum = ev;
            numE.Value = (decimal)(activeRecipe.Evaporation * 100.0);
            fillingIP = false;

            foreach (Ingredient ing in activeRecipe.Ingredients)
            {
                AddIngredientRow(ing);                
            }

            if (ShowAddins)
            {
                for (int i = 0; i < activeRecipe.AddIns.Count; i++)
                {
                    AddIngredientRow(activeRecipe.AddIns[i], i);
                }
            }
            AddRescaleRow();
            DisplayResults();

            if (selrow >= 0 && selrow < dataGridView1.Rows.Count - 2)
            {
                dataGridView1.ClearSelection();
                dataGridView1.Rows[selrow].Cells[0].Selected = true;
            }
            SendMessage(dataGridView1.Handle, WM_SETREDRAW, true, 0);
            dataGridView1.Refresh();


            ApplyMinMaxStyle();
            RecipeLabel = activeRecipe.Name;
        }

        void UpdateForRecipeID(Recipe r) // Refreshes ingredients taken from recipes open in other tabs
        {
            Dictionary<int, Recipe> recEditTab = new Dictionary<int, Recipe>();
            foreach (TabPage b in recipeTabs.TabPages)
            {
                Recipe r2 = b.Tag as Recipe;
                if (r2 != null)
                {
                    if (r2.ID != r.ID) recEditTab[r2.ID] = r2;
                }
            }
            if (recEditTab.Count <= 0) return;

            for (int i = 0; i < r.Ingredients.Count; i++)
            {
                Ingredient ing = r.Ingredients[i];
                if (ing.RecipeID >= 0)
                {
                    if (recEditTab.ContainsKey(ing.RecipeID))
                    {
                        recEditTab[ing.RecipeID].CheckChange();
                        UpdateForRecipeID(recEditTab[ing.RecipeID]);
                        recEditTab[ing.RecipeID].Calc();
                        Ingredient resIng = recEditTab[ing.RecipeID].AsIngredient();
                        resIng.CopyRecipeItemsFrom(ing);
                        r.Ingredients[i] = resIng;
                    }
                }
            }
        }

        // ****************                                ************
        // ***************** USER INTERFACE REFRESH OUTPUT ************
        // ****************                                ************
        void DisplayResults()
        {
            inSetting = true;

            bu1.Enabled = activeRecipe.U.CanUndo();
            bu2.Enabled = activeRecipe.U.CanRedo();
            activeButton.ForeColor = activeRecipe.Active ? Color.Black : Color.Red; // the Active button; the Rating button draws the rating
            ratingButton.Invalidate();

            double orun = activeRecipe.Overrun;
            numOverrun.Value = (int)orun;
            labelOverrun.Text = LTF.Overrun + " " + orun.ToString(f0) + "%";
            if (activeRecipe.UseOverrun)
            {
                labelOverrun.ForeColor = Color.Red;
            }
            else
            {
                labelOverrun.ForeColor = Color.Black;
            }
#if false // V()'s machine label and production combo box; the window InitializeComponent builds has neither
            if (CurrentMachine == null)
            {
                machneeded.Text = "-";
            }
            else
            {
                machneeded.Text = LTF.BatchVolume + ": " + CurrentMachine.VolumeStr;
            }
            button8.Enabled = comboBoxP.SelectedIndex > 0;
#endif
            if (fillingIP)
            {
                inSetting = false;
                return;
            }

#if false // V()'s RTF check box is not in the window InitializeComponent builds: its notes box (notesBox) shows the RTF
            if (checkRTF.Checked)
#endif
            {
                textBoxD.Rtf = activeRecipe.Rtf;
            }
#if false
            else
            {
                textBoxD.Text = activeRecipe.Info;
            }
#endif
            activeRecipe.Evaporation = (double)(numE.Value * 0.01M);
            activeRecipe.Calc();
            
            Ingredient mix = activeRecipe.IMix;

            if (mix.Weight > 0 && !double.IsNaN(mix.Water.Val)) numE.Maximum = (decimal)(100.0 * mix.Water.WVal / mix.Weight);

            string volumeUnitsAbbrev = VolumeUnits[VolumeIdx].Key;

            dataGridView1.Columns[IndexVolume].HeaderText = LTF.Volume + "\n" + volumeUnitsAbbrev;

            recipeTabs.SelectedTab.Tag = activeRecipe;

            double totalWater = mix.Weight - mix.TotalSolids.WVal - mix.Alcohol.WVal;

            double finalwaterpercent = 0;
            if (totalWater > 0) finalwaterpercent = 1.0 - mix.FinalWater / totalWater;

            usable.Text = mix.FinalWeight.ToString(f2, CultureInfo.InvariantCulture);

            double costkg = mix.Cost;
            if (ShowAddins)
            {
                foreach (Ingredient ai in activeRecipe.AddIns)
                {
                    costkg += ai.Cost;
                }
            }

            CurveBox.Visible = ShowFreezingCurve;
            chart2.Visible = ShowFreezingCurve;

            int totalRow = dataGridView1.Rows.Count - 2;
            int totalRow2 = dataGridView1.Rows.Count - 1;

            dataGridView1.Rows[totalRow].Cells[IndexWeight].Value = Math.Round(mix.Weight, 2).ToString(f2, CultureInfo.InvariantCulture);
            totalWeight.Text = Math.Round(mix.Weight, 2).ToString(f2, CultureInfo.InvariantCulture);
            string tip1 = Translator.GetString(totalWeightDescription);
            toolTip1.SetToolTip(totalWeight, tip1 + "\n" + mix.Weight.ToString(f3));

            IngredientItem[] wl = mix.Nutrients;

            foreach (IngredientItem ii in wl)
            {
                dataGridView1.Rows[totalRow].Cells[ii.Name].Value = ii.Str;
                dataGridView1.Rows[totalRow2].Cells[ii.Name].Value = ii.PWStr + "%";
            }
            dataGridView1.Rows[totalRow].Cells[IndexCost].Value = costkg.ToString(f2, CultureInfo.InvariantCulture);

            double ffv = 1.0 - finalwaterpercent;

            for (int i = 0; i < activeRecipe.Ingredients.Count; i++)
            {
                Ingredient ing = activeRecipe.Ingredients[i];
                if (ing.RecipeID >= 0 && RecipeDictionary.ContainsKey(ing.RecipeID))
                {
                    Recipe r2 = RecipeDictionary[ing.RecipeID];
                    ing.CostPerKg = 1000.0 * r2.TotalCost / r2.TotalWeight;
                }
                dataGridView1.Rows[i].Cells[IndexWeight].Value = Math.Round(ing.Weight,2).ToString(f2, CultureInfo.InvariantCulture);
                double pp = 1000.0 * ing.PAC.WVal / mix.FinalWeight;
                double hh = 1000.0 * ing.HF.WVal / mix.FinalWeight;
                double po = 1000.0 * ing.POD.WVal / mix.FinalWeight;
                double wg = 100.0 * ing.Weight / activeRecipe.Ingredients[0].Weight;
                string wgstr = wg.ToString(f2, CultureInfo.InvariantCulture);
                dataGridView1.Rows[i].Cells[IndexIngredientPercentage].Value = wgstr;
                

                double fprc = ing.Weight / mix.Weight;

                if (double.IsNaN(fprc)) fprc = 1.0;
                dataGridView1.Rows[i].Cells[IndexFinal].Value = ICEAPI.ToString(fprc*100, 3);

                dataGridView1.Rows[i].Cells[IndexFinal].ToolTipText = ing.MinValStr + " <-> " + ing.MaxValStr + "%";
                if (ing.MaxVal <= 0)
                {
                    dataGridView1.Rows[i].Cells[IndexFinal].ToolTipText = LTF.NoRangeDefined;
                }
                if(!ICEAPI.IsWithin(fprc,ing.MinVal,ing.MaxVal))
                {
                    dataGridView1.Rows[i].Cells[IndexFinal].Style = errorStyle;
                }
                else
                {
                    dataGridView1.Rows[i].Cells[IndexFinal].Style = printStyle;
                }

                dataGridView1.Rows[i].Cells[IndexFinalWater].Value = (100.0 * ing.Weight / mix.FinalWater).ToString(f2, CultureInfo.InvariantCulture);
                dataGridView1.Rows[i].Cells[IndexWater].Value = ing.Water.Str;
                dataGridView1.Rows[i].Cells[IndexWaterFinal].Value = (ing.Water.WVal * ffv).ToString(f2, CultureInfo.InvariantCulture);
                dataGridView1.Rows[i].Cells[IndexScale].Value = ing.Scale.ToString(f2, CultureInfo.InvariantCulture);
                dataGridView1.Rows[i].Cells[IndexScaledWeight].Value = (ing.Weight * ing.Scale).ToString(f2, CultureInfo.InvariantCulture);

                dataGridView1.Rows[i].Cells[IndexHF].Value = hh.ToString(f2, CultureInfo.InvariantCulture);
                dataGridView1.Rows[i].Cells[IndexPAC].Value = pp.ToString(f2, CultureInfo.InvariantCulture);
                dataGridView1.Rows[i].Cells[IndexPOD].Value = po.ToString(f2, CultureInfo.InvariantCulture);

                dataGridView1.Rows[i].Cells[IndexPODWeight].Value = ing.POD.Str;
                dataGridView1.Rows[i].Cells[IndexPACWeight].Value = ing.PAC.Str;
                dataGridView1.Rows[i].Cells[IndexHFWeight].Value = ing.HF.Str;

                dataGridView1.Rows[i].Cells[IndexSortOrder].Value = ing.SortOrder.ToString();

                if (ing.GramPermL <= 0)
                {
                    dataGridView1.Rows[i].Cells[IndexVolume].Value = "-";
                }
                else
                {
                    string v = (ing.IVolume * VolumeUnits[VolumeIdx].Value).ToString(f_df,CultureInfo.InvariantCulture);
                    dataGridView1.Rows[i].Cells[IndexVolume].Value = v;
                }
                dataGridView1.Rows[i].Cells[IndexVolume].ToolTipText = LTF.DoubleClickToSpecifyVolume;

                dataGridView1.Rows[i].Cells[IndexCost].Value = ing.CostStr;

                dataGridView1.Rows[i].Cells[IndexCostPerKg].Value = ing.CostPerKgStr;
            }

            dataGridView1.Rows[totalRow].Cells[IndexHF].Value = mix.HF.PW10Str;
            dataGridView1.Rows[totalRow].Cells[IndexPAC].Value = mix.PAC.PW10Str;
            dataGridView1.Rows[totalRow].Cells[IndexPOD].Value = mix.POD.PW10Str;

            dataGridView1.Rows[totalRow].Cells[IndexPODWeight].Value = mix.POD.WVal.ToString(f2, CultureInfo.InvariantCulture);
            dataGridView1.Rows[totalRow].Cells[IndexPACWeight].Value = mix.PAC.WVal.ToString(f2, CultureInfo.InvariantCulture);
            dataGridView1.Rows[totalRow].Cells[IndexHFWeight].Value = mix.HF.WVal.ToString(f2, CultureInfo.InvariantCulture);

            dataGridView1.Rows[totalRow2].Cells[IndexPOD].Value = "-";
            dataGridView1.Rows[totalRow2].Cells[IndexHF].Value = "-";

            dataGridView1.Rows[totalRow].Cells[IndexWaterFinal].Value = mix.FinalWaterStr;

            dataGridView1.Rows[totalRow2].Cells[IndexPAC].Value = activeRecipe.PACn.ToString(f3, CultureInfo.InvariantCulture);
            dataGridView1.Rows[totalRow2].Cells[IndexPAC].ToolTipText = LTF.PACNormalized;

            dataGridView1.Rows[totalRow2].Cells[IndexWaterFinal].Value = mix.PFinalWaterStr + "%";

            try
            {
                UpdateDataChart(activeRecipe);
                UpdateChartme(activeRecipe);
                UpdateG2(activeRecipe);
            }
            catch { }

            if (AutoSizeT && activeRecipe.AutoSizeTable > 0)
            {
                dataGridView1.Size = new System.Drawing.Size(dataGridView1.Width, activeRecipe.AutoSizeTable);
                RefreshForm1();
            }
            else if (AutoSizeT)
            {
                AutoSetSize();
            }
            else
            {
                RefreshForm1();
            }
            UpdateCDataPanels();

#if false // V()'s chart combo box (eyz); the window InitializeComponent builds has not got it
            if ((comboBoxC.SelectedItem as Safe.SimpleComboBoxItem).IsAutomatic)
            {
                setData2(null, null);
            }
#endif
            dataGridView1.Refresh();

            dataGridView1.Focus();

            LastWaterPoint16 = activeRecipe.FWat16;
            LastWaterPoint13 = activeRecipe.FWat13;
            label5.Text = LTF.ScoopabilityAt + " " + ICEAPI.CtoFstr(-13) + " " + LTF.To + " " + ICEAPI.CtoFstr(-16);
            scoop.Refresh();
            inSetting = false;
        }

        void UpdateCDataPanels()
        {
            Dictionary<string, RecipeData> data = activeRecipe.GetDataDict(true);
            Dictionary<string, RecipeData> data2 = null;
            if (RecipeCompareTo != null)
            {
                data2 = RecipeCompareTo.GetDataDict(true);
            }
            Dictionary<string, string> dataNamesToValues = new Dictionary<string, string>();
            Dictionary<string, double> dataNamesToValues2 = new Dictionary<string, double>();
            Dictionary<string, bool> dataNamesToTemp = new Dictionary<string, bool>();

            foreach (RecipeData rd in data.Values)
            {
                dataNamesToValues[rd.Name] = rd.Value1;
                dataNamesToValues2[rd.Name] = rd.V;
                dataNamesToTemp[rd.Name] = rd.istemp;
            }
            foreach (System.Windows.Forms.Control co in panelC3.Controls)
            {
                if (co is DataPanel)
                {
                    DataPanel dp = co as DataPanel;
                    try
                    {
                        dp.CompareValue = "-";
                        if (dataNamesToValues.ContainsKey(dp.DataName))
                        {
                            dp.DataValue = dataNamesToValues[dp.DataName];
                            dp.Val = dataNamesToValues2[dp.DataName];
                            dp.IsTemp = dataNamesToTemp[dp.DataName];
                            if (RecipeCompareTo != null)
                            {
                                dp.CompareValue = data2[dp.DataName].Value1;
                            }

                            if (dp.UseFormula)
                            {
                                double val;
                                if (dp.UpdateFormula(data.Values.ToList(), out val))
                                {
                                    dp.Val = val;
                                    dp.DataValue = dp.Val.ToString(f2, CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    dp.DataValue = LTF.Error;
                                }
                            }
                        }
                        else
                        {
                            dp.DataValue = "!";
                        }
                        dp.Refresh();
                        string tooltip1 = dp.Caption + "\n" + LTF.DoubleClickToEdit + "\n";
                        if (data[dp.DataName].Info != "-")
                        {
                            tooltip1 += data[dp.DataName].Info + "\n";
                        }
                        if (dp.EnableMin && dp.EnableMax)
                        {
                            if (dp.IsTemp)
                            {
                                dp.SetTooltip(toolTip1, tooltip1 + ICEAPI.CtoFstr(dp.MinValue) + " <-> " + ICEAPI.CtoFstr(dp.MaxValue));
                            }                            
                            else
                            {
                                dp.SetTooltip(toolTip1, tooltip1 + dp.MinValue.ToString(f2, CultureInfo.InvariantCulture) + " <-> " + dp.MaxValue.ToString(f2, CultureInfo.InvariantCulture));
                            }
                        }
                        else if (dp.EnableMin)
                        {
                            if (dp.IsTemp)
                            {
                                dp.SetTooltip(toolTip1, tooltip1 + "> " + ICEAPI.CtoFstr(dp.MinValue));
                            }
                            else
                            {
                                dp.SetTooltip(toolTip1, tooltip1 + "> " + dp.MinValue.ToString(f2, CultureInfo.InvariantCulture));
                            }                            
                        }
                        else if (dp.EnableMax)
                        {
                            if (dp.IsTemp)
                            {
                                dp.SetTooltip(toolTip1, tooltip1 + "< " + ICEAPI.CtoFS(dp.MaxValue));
                            }
                            else
                            {
                                dp.SetTooltip(toolTip1, tooltip1 + "< " + dp.MaxValue.ToString(f2, CultureInfo.InvariantCulture));
                            }
                        }
                        else
                        {
                            dp.SetTooltip(toolTip1, tooltip1);
                        }
                    }
                    catch { }
                }
                else if (co is ChartPanel)
                {
                    UpdateChartPanel(co as ChartPanel, dataNamesToValues, dataNamesToValues2);
                }
            }

        }

        void UpdateDataChart(Recipe r)
        {
            Chart chart = comboBoxCharts.SelectedItem is ICCChart ic ? new Chart(ic) : comboBoxCharts.SelectedItem as Chart;
            if (chart == null) chart = Chart.CreateDefault();

            Dictionary<string, double> datasources = r.ChartData();

            customChart1.Clear();
            customChart1.ChartName = Translator.GetString(chart.Name);
            double minY0 = 0;
            foreach (DataItem di in chart.Items)
            {
                double val = 0;
                if (datasources.ContainsKey(di.DataName))
                {
                    val = Math.Round(datasources[di.DataName] * di.Scale);
                }

                if (val < minY0) minY0 = val;
                if (di.IsTemperature)
                {
                    val = ICEAPI.CtoF(di.Min) * di.Scale;
                }
                else
                {
                    val = di.Min * di.Scale;
                }
                if (val < minY0) minY0 = val;
            }
            if (RecipeCompareTo != null)
            {
                Dictionary<string, double> datasources2 = RecipeCompareTo.ChartData();
                foreach (DataItem di in chart.Items)
                {
                    double val = 0;
                    if (datasources2.ContainsKey(di.DataName))
                    {
                        val = Math.Round(datasources2[di.DataName] * di.Scale);
                    }

                    if (val < minY0) minY0 = val;

                    customChart1.MinY = (float)minY0;
                }
            }
            
            if (minY0 < 0)
            {
                customChart1.MinY = (float)Math.Round(minY0) - 1;
            }
            else
            {
                customChart1.MinY = 0;
            }
            customChart1.IntervalY = 10;

            foreach (DataItem di in chart.Items)
            {
                if (!datasources.ContainsKey(di.DataName))
                {
                    datasources[di.DataName] = 0;                    
                }

                string n1 = di.GetDisplayName();
                ChartControlItem item = customChart1.Add(
                    LTF.CurrentRecipe,
                    (float)Math.Round(datasources[di.DataName] * di.Scale, 1),
                    (float)(di.Min * di.Scale),
                    (float)(di.Max * di.Scale),
                    n1,
                    datasources[di.DataName].ToString(f3,CultureInfo.InvariantCulture),
                    Color.FromArgb(255, 100, 100),
                    di.UseMin || di.UseMax,
                    di.UseMin,di.UseMax
                    );
                int ck = di.CheckRange(datasources[di.DataName], 1);
                if (di.Scale != 1)
                {
                    item.vallabel = datasources[di.DataName].ToString(f2, CultureInfo.InvariantCulture);
                    ck = di.CheckRange(datasources[di.DataName], 2);
                }
                if (di.IsTemperature)
                {
                    item.min = (float)(ICEAPI.CtoF(di.Min) * di.Scale);
                    item.max = (float)(ICEAPI.CtoF(di.Max) * di.Scale);
                }
                if (ck < 0)
                {
                    item.color = Color.FromArgb(255, 100, 100);
                }
                else if (ck > 0)
                {
                    item.color = Color.FromArgb(90, 240, 100);
                }
                else
                {
                    item.color = Color.FromArgb(255, 255, 230);
                }
            }

            if (RecipeCompareTo != null)
            {
                datasources = RecipeCompareTo.ChartData();
                foreach (DataItem di in chart.Items)
                {
                    if (!datasources.ContainsKey(di.DataName))
                    {
                        datasources[di.DataName] = 0;
                    }

                    string n1 = di.GetDisplayName();
                    ChartControlItem item = customChart1.Add(
                        LTF.FreezingCurve,
                        (float)Math.Round(datasources[di.DataName] * di.Scale, 1),
                        0,
                        0,
                        "-",
                        datasources[di.DataName].ToString(f3,CultureInfo.InvariantCulture),
                        Color.Orange
                        , false,false,false
                        );
                    if (di.Scale != 1)
                    {
                        item.vallabel = datasources[di.DataName].ToString(f2, CultureInfo.InvariantCulture);
                   }
                }
            }

            customChart1.UpdateAutoScale();
        }

        void UpdateChartme(Recipe r) // Temperature vs. fwat 
        {
            chart2.Series[LTF.FreezingCurve].Points.Clear();
            chart2.Series[LTF.HardnessCurve].Points.Clear();
            chart2.Series[LTF.P1].Points.Clear();
            chart2.Series[LTF.P2].Points.Clear();
            chart2.Series[LTF.P3].Points.Clear();
            chart2.Series[LTF.P4].Points.Clear();

            chart2.Series[LTF.P3].Points.AddXY(ServingTempIceCream,ICEAPI.CtoF(r.ServingTemp));
            chart2.Series[LTF.P4].Points.AddXY(ServingTempGelato, ICEAPI.CtoF(r.ServingTempGelato));
            chart2.Series[LTF.P3].Label = LTF.IceCream + " " + ICEAPI.CtoFstr(r.ServingTemp);
            chart2.Series[LTF.P4].Label = LTF.Gelato + " " + ICEAPI.CtoFstr(r.ServingTempGelato);

            chart2.ChartAreas[0].AxisY.Minimum = Celsius?-30:-22;
            chart2.ChartAreas[0].AxisY.Maximum = Celsius?0:32;
            chart2.ChartAreas[0].AxisX.Minimum = 0;
            chart2.ChartAreas[0].AxisX.Maximum = 100;
            if (r.IMix.Water.WVal > 0.01)
            {
                DoubleMap th = r.FreezingCurve.Invert();
                for (int i = 0; i < 90; i += 2)
                {
                    chart2.Series[LTF.FreezingCurve].Points.AddXY(i, ICEAPI.CtoF(th.Get(i)));
                }

                th = r.HardnessCurve.Invert();
                for (int i = 0; i < 90; i += 2)
                {
                    chart2.Series[LTF.HardnessCurve].Points.AddXY(i, ICEAPI.CtoF(th.Get(i)));
                }
            }
        }

        void UpdatePAC()
        {
            G2ChartItems.Clear();
            G2ChartItems.Add(LTF.Sweetness);
            G2ChartItems.Add(LTF.Hardness);
            G2ChartItems.Add(LTF.Scoopability);
            G2ChartItems.Add(LTF.ChargeFree);
            G2ChartItems.Add(LTF.PACcharge);
            G2ChartItems.Add(LTF.PACwater);
            G2ChartItems.Add(LTF.PODcharge);
            G2ChartItems.Add(LTF.PODwater);
            G2ChartItems.Add(LTF.HardnessCharge);
            G2ChartItems.Add(LTF.HardnessWater);
            G2ChartItems.Add(LTF.OverrunCharge);
            G2ChartItems.Add(LTF.P1);

        }

        void UpdateG2(Recipe r)
        {
            Dictionary<string, RecipeData> data = r.GetDataDict(true);

            dataGridView2.Rows.Clear();

            foreach (string n in G2ChartItems)
            {
                if (data.ContainsKey(n))
                {
                    int ri = dataGridView2.Rows.Add();
                    dataGridView2.Rows[ri].Cells[0].Value = Translator.GetString(n);
                    dataGridView2.Rows[ri].Cells[1].Value = data[n].Value1;
                }
            }
            dataGridView2.Refresh();
        }

        void AutoSetSize()
        {
            myProperties1.Focus();
            int newsize = dataGridView1.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + dataGridView1.ColumnHeadersHeight + 2;
            if (dataGridView1.Controls.OfType<HScrollBar>().First().Visible)
            {
                newsize += 17;
            }
            dataGridView1.Size = new System.Drawing.Size(dataGridView1.Width, newsize);
            RefreshForm1();
        }

        void AddRescaleRow()
        {
            int rowadd = dataGridView1.Rows.Add();
            int rowrescale = dataGridView1.Rows.Add();
            dataGridView1.Rows[rowadd].DefaultCellStyle = menuStyle;
            dataGridView1.Rows[rowrescale].DefaultCellStyle = menuStyle;
            dataGridView1.Rows[rowadd].Tag = ICEAPI.NewRowTag; // the tags IngredientGrid_SortCompare keeps at the bottom, in this order
            dataGridView1.Rows[rowrescale].Tag = ICEAPI.TotalRowTag;
            dataGridView1.Rows[rowadd].Cells[IndexName].Value = LTF.Add;
            dataGridView1.Rows[rowrescale].Cells[IndexName].Value = LTF.RescaleRecipe;
            dataGridView1.Rows[rowadd].Cells[IndexFinal].ReadOnly = true;
            dataGridView1.Rows[rowrescale].Cells[IndexFinal].ReadOnly = true;
            dataGridView1.Rows[rowadd].Cells[IndexWaterFrozen].ReadOnly = true;
            dataGridView1.Rows[rowadd].Cells[IndexWaterNF].ReadOnly = true;
            dataGridView1.Rows[rowrescale].Cells[IndexWaterFrozen].ReadOnly = true;
            dataGridView1.Rows[rowrescale].Cells[IndexWaterNF].ReadOnly = true;
            dataGridView1.Rows[rowrescale].Cells[IndexFinal].Value = LTF.Batch;
            dataGridView1.Rows[rowrescale].Cells[IndexWeight].ReadOnly = true;
            dataGridView1.Rows[rowadd].Cells[IndexWeight].Style.BackColor = Color.FromArgb(192, 255, 192);

            var cell = new DataGridViewButtonCell();

            dataGridView1.Rows[rowrescale].Cells[IndexWeight] = cell;
            dataGridView1.Rows[rowrescale].Cells[IndexWeight].Value = LTF.Rescale;
            dataGridView1.Rows[rowrescale].Cells[IndexWeight].ToolTipText = LTF.AdvancedRescale;
        }
    }
}
