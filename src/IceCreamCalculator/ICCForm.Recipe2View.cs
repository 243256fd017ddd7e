using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static IceCreamCalculator.ICEAPI;

namespace IceCreamCalculator
{
    public partial class ICCForm : Form
    {/// <summary>
     /// Загрузка базы ингредиентов
     /// </summary>
        void LoadDatabase()
        {

            LoadCostStandard();

            database = new();

            String folder = ICEAPI.DataFolder;
            Form f = ShowInfoMessage(LTF.LoadingDatabase + ICEAPI.dots, false);
            database = ICEAPI.SQLIngredients2();
            
            if (database.Count <= 0)
            {
                if (File.Exists(folder + DB2))
                {
                    database = LoadDB(folder + DB2);
                }
            }
            else
            {
                Recipe2 r = new() { ingredients = database };
                r.Save(folder + DB2);
            }
            f.Dispose();

            foreach (string file in Directory.GetFiles(folder, "*.json"))
            {
                if (Path.GetFileNameWithoutExtension(file) == "data") continue;
                if (Path.GetFileNameWithoutExtension(file).ToUpperInvariant() == "RECIPES2") continue;
                if (Path.GetFileNameWithoutExtension(file).ToUpperInvariant() == "LESSONS2") continue;
                
                database.AddRange(LoadDB(file));
            }
            database.Sort();

            foreach (Ingredient2 i in database)
            {
                if (i.guid == "") i.guid = Guid.NewGuid().ToString();
                DB[i.guid] = i;

                if (CostStandard.ContainsKey(i.guid))
                {
                    i.CostPerKg.Val = CostStandard[i.guid];
                }
                if (DensityStandard.ContainsKey(i.guid))
                {
                    i.GramPermL = DensityStandard[i.guid];
                }

                i.NameUntranslated = i.Name;
                foreach (AllergyInfo ai in i.Allergy)
                {
                    ai.NameUntranslated = ai.Name;
                }

                
                if (TranslateIngredients)
                {
                    i.Name = Translator.GetString(i.Name);
                    i.CategoryUntranslated = i.Category;
                    i.Category = Translator.GetString(i.Category);
                    foreach (AllergyInfo ai in i.Allergy)
                    {
                        ai.Name = Translator.GetString(ai.Name);
                    }
                }
            }

        }
#if false // built from ICCForm.RecipeTable.cs
        /// <summary>
        /// Обновление текста и картинки на закладке
        /// </summary>
        /// <param name="tp">Закладка</param>
        void UpdateTab(TabPage tp)
        {
            if (tp == tpSettings) return;
            Recipe2 r = tp?.Tag as Recipe2;
            if (tp != null && r != null)
            {
                if (r.Name == "")
                {
                    tp.Text = LTF.Noname;
                }
                else
                {
                    tp.Text = r.Name;
                }
                if (r.RevisionSQLITEID < 0) r.RevisionSQLITEID = r.SQLITEID;
                if (r.SQLITEID >= 0 && r.SQLITEID != r.RevisionSQLITEID)
                {
                    tp.Text = tp.Text + "_v" + r.Revision.ToString();
                }
                if (r.SQLITEID >= 0 && r.SQLITEID == r.RevisionSQLITEID && r.Revision > 1)
                {
                    tp.Text = tp.Text + "_v" + r.Revision.ToString();
                }

                if (r.NeedSave)
                {
                    tp.Text = tp.Text + "*";
                    bSave.Image = Properties.Resources.save_red_24;
                    bNewRevision.Image = Properties.Resources.redRevision;
                }
                else
                {
                    bSave.Image = Properties.Resources.save_24;
                    if (Revision())
                    {
                        bNewRevision.Image = Properties.Resources.redRevision;
                    }
                    else
                    {
                        bNewRevision.Image = Properties.Resources.blackRevision;
                    }
                }

                tp.ToolTipText = LTF.Recipe_ID + ":" + r.SQLITEID;
                tp.ToolTipText = tp.ToolTipText + " " + LTF.Revision + ":" + r.Revision;
                tp.ToolTipText = tp.ToolTipText + " " + LTF.CreatedDate + ":" + r.Date.ToShortDateString() + " " + r.Date.ToShortTimeString();
                tp.ToolTipText = tp.ToolTipText + " " + LTF.ChangedDate + ":" + r.ChangedDate.ToShortDateString() + " " + r.ChangedDate.ToShortTimeString();

                tp.Refresh();
                tabControl.Refresh();
            }
        }

        public string RecipeLabel
        {
            set
            {
                UpdateTab(tabControl.SelectedTab);
            }
        }

#endif
        /// <summary>
        /// Обновить все данные по расчету
        /// </summary>
        void UpdateAll()
        {
            foreach (Ingredient2 i in recipe.ingredients)
            {
                ICEAPI.UpdateIngredient(i);
            }
            bool b2 = recipe.NeedSave;
            recipe.NeedSave = b2;
            UpdateTagandFTagInfo();

            if (recipe.addins.Count <= 0)
            {
                bAddName.BackColor = System.Drawing.SystemColors.Control;
                bAddName.UseVisualStyleBackColor = true;
            }
            else
            {
                bAddName.BackColor = Color.FromArgb(192, 255, 192);
            }

            int index = -1;
            if (dataGridView1.SelectedCells.Count > 0)
            {
                index = dataGridView1.SelectedCells[0].RowIndex;
            }

            filling = true;
            SendMessage(dataGridView1.Handle, WM_SETREDRAW, false, 0);
            dataGridView1.Rows.Clear();
            decimal wat = (decimal)(recipe.Evaportation * 100);
            if (wat < nUDevap.Minimum)
            {
                nUDevap.Minimum = wat;
            }
            if (wat > nUDevap.Maximum)
            {
                nUDevap.Maximum = wat;
            }
            nUDevap.Value = (decimal)(recipe.Evaportation * 100);
            filling = false;
            foreach (Ingredient2 i in recipe.ingredients)
            {
                AddRowDataGridView(i);
            }

            if (ShowAddins)
            {
                for (int i = 0; i < recipe.addins.Count; i++)
                {
                    AddRowDataGridView(recipe.addins[i], i);
                }
            }

            AfterDataChange();

            UpdateUndoButtons();

            // UpdateAutoCompleteTextBox(); exists nowhere

            UpdateUndoButtons();

            if (index >= 0 && index < dataGridView1.Rows.Count - 2)
            {
                dataGridView1.ClearSelection();
                dataGridView1.Rows[index].Cells[0].Selected = true;
            }

            SendMessage(dataGridView1.Handle, WM_SETREDRAW, true, 0);
            dataGridView1.Refresh();
            UpdateDataGridViewMenu();
            RecipeLabel = recipe.Name;
        }
        /// <summary>
        /// Добавить строку ингредиента на таблицу с данными расчета
        /// </summary>
        /// <param name="x">Ингредиент</param>
        /// <param name="index">Индекс строки</param>
        void AddRowDataGridView(Ingredient2 x, int index)
        {

            int i = dataGridView1.Rows.Add();
            dataGridView1.Rows[i].Tag = index.ToString();

            string n = x.Name;

            dataGridView1.Rows[i].Cells["Name"].Value = n;
            dataGridView1.Rows[i].Cells["Name"].ToolTipText = LTF.ClickToSeeDescription;
            dataGridView1.Rows[i].Cells["WeightC"].Value = "(" + x.WeightStr + ")";
            dataGridView1.Rows[i].Cells["Cost"].Value = x.CostPerKg.Str;
            dataGridView1.Rows[i].Cells["CostP"].Value = x.CostPerKg.ValStr;
            dataGridView1.Rows[i].ReadOnly = true;
            dataGridView1.Rows[i].DefaultCellStyle = dataGridViewCellStyleAddInfo;
        }
        /// <summary>
        /// Update only database TAG
        /// </summary>
        void UpdateTagandFTagInfo()
        {
#if false // no tag button in the window InitializeComponent builds
            if (recipe.Tag.Count == 0)
            {
                bTag.UseVisualStyleBackColor = true;
                bTag.BackColor = System.Drawing.SystemColors.Control;
            }
            else
            {
                bTag.BackColor = Color.FromArgb(192, 255, 192);
            }
#endif
        }
        void UpdateDataGridViewMenu()
        {
            panelMenu.Location = new Point(0, dataGridView1.Location.Y + dataGridView1.Size.Height + 100);
        }
        /// <summary>
        /// Обновить кнопки undo, redo, overrun
        /// </summary>
        void UpdateUndoButtons()
        {
            disableTBC = true;
            nudoverrun.Refresh();
            bDataUndo.Enabled = recipe.U.CanUndo();
            bDataRedo.Enabled = recipe.U.CanRedo();
            double d = recipe.GetOverrun;
            doverrun.Value = (int)d;
            lbloverrun.Text = LTF.Overrun + " " + d.ToString("f1") + "%";
            if (recipe.UseOverrun)
            {
                lbloverrun.ForeColor = Color.Red;
            }
            else
            {
                lbloverrun.ForeColor = Color.Black;
            }

            lblName.Text = PanelName == "" ? LTF.Default : PanelName;

            disableChartName = true;

            ICCChart cbi = GetComboBoxItemByTag(ChartName);
            int index = comboBoxChart.Items.IndexOf(cbi);
            if (index < 0) index = 0;
            comboBoxChart.SelectedIndex = index;

            disableChartName = false;
            panelInfo.Visible = true;
            chart1.Visible = ShowChartPanel;

            panelButtons.Visible = true;

            int t = dataGridView1.Rows.Count - 2;
            int j = dataGridView1.Rows.Count - 1;

            if (filling)
            {
                disableTBC = false;
                return;
            }

            richTextBoxGlobalComments.Rtf = recipe.Rtf;

            recipe.Evaportation = (double)(nUDevap.Value / 100);
            RecipeInfo2 re = recipe.Calc(true, 4);
            if (re.I.Weight > 0 && !(Double.IsNaN(re.I.Water.Val)))
            {
                nUDevap.Maximum = (decimal)(100 * re.I.Water.WVal / re.I.Weight);
            }

            string u = VolumeUnits[VolumeIdx].Key;
            dataGridView1.Columns["Volume"].HeaderText = LTF.Volume + " (" + u + ")";
            tabControl.SelectedTab.Tag = recipe;
            double totalwater = re.I.Weight - re.I.TotalSolids.WVal - re.I.Alcohol.WVal;
            double waterrate = 1.0 - re.I.FinalWater / totalwater;
            lblResultMass.Text = re.I.FinalWeight.ToString(ICEAPI.GetCostCountFormat(), CultureInfo.InvariantCulture);
            Ingredient2 i = re.I;
            var cost = i.CostPerKg.WVal;

            if (ShowAddins)
            {
                Recipe2 r3 = new Recipe2();
                foreach (Ingredient2 x in re.Addins)
                {
                    r3.ingredients.Add(new Ingredient2(x));
                }
                RecipeInfo2 r = r3.Calc(true, 4);
                cost = i.CostPerKg.WVal + r.I.CostPerKg.WVal;
            }

            dataGridView1.Rows[t].Cells["WeightC"].Value = i.WeightStr;
            lblWeight.Text = i.WeightStr;

            dataGridView1.Rows[t].Cells["Weight"].Value = "";
            dataGridView1.Rows[t].Cells["WP%"].Value = LTF.Total;

            dataGridView1.Rows[t].Cells["MilkFat"].Value = i.MilkFat.Str;
            dataGridView1.Rows[t].Cells["ChocolateFat"].Value = i.CacaoFat.Str;
            dataGridView1.Rows[t].Cells["Protein"].Value = i.Protein.Str;
            dataGridView1.Rows[t].Cells["OtherFats"].Value = i.OtherFat.Str;
            dataGridView1.Rows[t].Cells["TotalFats"].Value = i.TotalFat.Str;
            dataGridView1.Rows[t].Cells["TotalSugars"].Value = i.TotalSugars.Str;
            dataGridView1.Rows[t].Cells["MSNF"].Value = i.MSNF.Str;
            dataGridView1.Rows[t].Cells["OtherSolids"].Value = i.OtherSolids.Str;
            dataGridView1.Rows[t].Cells["ChocolateSolids"].Value = i.CacaoSolids.Str;
            dataGridView1.Rows[t].Cells["Stabilizers"].Value = i.Stabilizers.Str;
            dataGridView1.Rows[t].Cells["Emulsifiers"].Value = i.Emulsifiers.Str;
            dataGridView1.Rows[t].Cells["TotalSolids"].Value = i.TotalSolids.Str;
            dataGridView1.Rows[t].Cells["MixWater"].Value = i.Water.Str;
            dataGridView1.Rows[t].Cells["Result"].Value = i.FinalWaterStr;
            dataGridView1.Rows[t].Cells["Salt"].Value = i.Salt.Str;
            dataGridView1.Rows[t].Cells["Cost"].Value = cost.ToString(ICEAPI.GetCostCountFormat(), CultureInfo.InvariantCulture);
            dataGridView1.Rows[t].Cells["CostP"].Value = "";
            dataGridView1.Rows[t].Cells["Alcohol"].Value = i.Alcohol.Str;
            dataGridView1.Rows[t].Cells["Sugar"].Value = i.Sugar.Str;
            dataGridView1.Rows[t].Cells["Lactose"].Value = i.Lactose.Str;
            dataGridView1.Rows[t].Cells["Energy"].Value = i.Energy.PWStr;
            dataGridView1.Rows[t].Cells["TSNF"].Value = i.TSNF.Str;
            dataGridView1.Rows[t].Cells["HF"].Value = i.HF.ValStr;
            dataGridView1.Rows[t].Cells["User1"].Value = i.User1.ValStr;
            dataGridView1.Rows[t].Cells["User2"].Value = i.User2.ValStr;
            dataGridView1.Rows[t].Cells["User3"].Value = i.User3.ValStr;
            dataGridView1.Rows[t].Cells["User4"].Value = i.User4.ValStr;
            dataGridView1.Rows[t].Cells["User5"].Value = i.User5.ValStr;
            dataGridView1.Rows[t].Cells["User6"].Value = i.User6.ValStr;
            dataGridView1.Rows[t].Cells["Volume"].Value = "";
            dataGridView1.Rows[t].Cells["Days"].Value = "";
            dataGridView1.Rows[t].Cells["PAC"].Value = (i.PAC.WVal * 0.1).ToString(ICEAPI.GetCostCountFormat(), CultureInfo.InvariantCulture);
            dataGridView1.Rows[t].Cells["POD"].Value = (i.POD.WVal * 0.1).ToString(ICEAPI.GetCostCountFormat(), CultureInfo.InvariantCulture);

            dataGridView1.Rows[j].Cells["MilkFat"].Value = i.MilkFat.PWStr + "%";
            dataGridView1.Rows[j].Cells["ChocolateFat"].Value = i.CacaoFat.PWStr + "%";
            dataGridView1.Rows[j].Cells["Protein"].Value = i.Protein.PWStr + "%";
            dataGridView1.Rows[j].Cells["OtherFats"].Value = i.OtherFat.PWStr + "%";
            dataGridView1.Rows[j].Cells["TotalFats"].Value = i.TotalFat.PWStr + "%";
            dataGridView1.Rows[j].Cells["TotalSugars"].Value = (i.TotalSugars.PWStr) + "%";
            dataGridView1.Rows[j].Cells["MSNF"].Value = (i.MSNF.PWStr) + "%";
            dataGridView1.Rows[j].Cells["OtherSolids"].Value = (i.OtherSolids.PWStr) + "%";
            dataGridView1.Rows[j].Cells["ChocolateSolids"].Value = (i.CacaoSolids.PWStr) + "%";
            dataGridView1.Rows[j].Cells["Stabilizers"].Value = (i.Stabilizers.PWStr) + "%";
            dataGridView1.Rows[j].Cells["Emulsifiers"].Value = (i.Emulsifiers.PWStr) + "%";
            dataGridView1.Rows[j].Cells["TotalSolids"].Value = (i.TotalSolids.PWStr) + "%";
            dataGridView1.Rows[j].Cells["MixWater"].Value = i.Water.PWStr + "%";
            dataGridView1.Rows[j].Cells["Result"].Value = i.PFinalWaterStr + "%";
            dataGridView1.Rows[j].Cells["Salt"].Value = (i.Salt.PWStr) + "%";

            dataGridView1.Rows[j].Cells["Alcohol"].Value = (i.Alcohol.PWStr) + "%";
            dataGridView1.Rows[j].Cells["Sugar"].Value = (i.Sugar.PWStr) + "%";
            dataGridView1.Rows[j].Cells["Lactose"].Value = (i.Lactose.PWStr) + "%";

            dataGridView1.Rows[j].Cells["TSNF"].Value = i.TSNF.PWStr + "%";

            dataGridView1.Rows[j].Cells["HF"].Value = "";
            dataGridView1.Rows[j].Cells["PAC"].Value = "";
            dataGridView1.Rows[j].Cells["POD"].Value = "";

            dataGridView1.Rows[j].Cells["User1"].Value = (i.User1.PWStr) + "%";
            dataGridView1.Rows[j].Cells["User2"].Value = (i.User2.PWStr) + "%";
            dataGridView1.Rows[j].Cells["User3"].Value = (i.User3.PWStr) + "%";
            dataGridView1.Rows[j].Cells["User4"].Value = (i.User4.PWStr) + "%";
            dataGridView1.Rows[j].Cells["User5"].Value = (i.User5.PWStr) + "%";
            dataGridView1.Rows[j].Cells["User6"].Value = (i.User6.PWStr) + "%";

            double k = 1 - waterrate;

            for (int x = 0; x < recipe.ingredients.Count; x++)
            {
                Ingredient2 y = recipe.ingredients[x];

                double pac = 1000 * y.PAC.WVal / re.I.FinalWeight;
                double hf = 1000 * y.HF.WVal / re.I.FinalWeight;
                double pod = 1000 * y.POD.WVal / re.I.FinalWeight;

                double p = 100 * y.Weight / recipe.ingredients[0].Weight;
                var ps = p.ToString(ICEAPI.GetCostCountFormat(), CultureInfo.InvariantCulture);

                dataGridView1.Rows[x].Cells["Weight"].Value = ps;

                double p1 = y.Weight / re.I.Weight;
                dataGridView1.Rows[x].Cells["W%"].Value = (100 * p1).ToString(ICEAPI.Cost2, CultureInfo.InvariantCulture);

                dataGridView1.Rows[x].Cells["W%"].ToolTipText = y.AmountMin.ValStr + " - " + y.AmountMax.ValStr + "%";
                if (y.AmountMax.Val <= 0)
                {
                    dataGridView1.Rows[x].Cells["W%"].ToolTipText = LTF.ClickToEditAmountMinMaxParameters;
                }
                if (!ICEAPI.InRange(p1, y.AmountMin.Val, y.AmountMax.Val))
                {
                    dataGridView1.Rows[x].Cells["W%"].Style = dataGridViewCellStyleOutsideRange;
                }
                else
                {
                    dataGridView1.Rows[x].Cells["W%"].Style = dataGridViewCellStyleInsideRange;
                }


                double rpercent = 100 * y.Weight / re.I.FinalWater;

                var iwater = y.Water.WVal;
                var rwater = iwater * k;

                dataGridView1.Rows[x].Cells["WP%"].Value = rpercent.ToString(ICEAPI.GetCostCountFormat(), CultureInfo.InvariantCulture);

                dataGridView1.Rows[x].Cells["MixWater"].Value = y.Water.Str;
                dataGridView1.Rows[x].Cells["Result"].Value = rwater.ToString(ICEAPI.GetCostCountFormat(), CultureInfo.InvariantCulture);

                dataGridView1.Rows[x].Cells["HFP"].Value = hf.ToString(ICEAPI.GetCostCountFormat(), CultureInfo.InvariantCulture);
                dataGridView1.Rows[x].Cells["PACd"].Value = pac.ToString(ICEAPI.GetCostCountFormat(), CultureInfo.InvariantCulture);
                dataGridView1.Rows[x].Cells["PODd"].Value = pod.ToString(ICEAPI.GetCostCountFormat(), CultureInfo.InvariantCulture);

                if (y.GramPermL <= 0)
                {
                    dataGridView1.Rows[x].Cells["Volume"].Value = "";
                }
                else
                {
                    string volume = (y.IVolume * VolumeUnits[VolumeIdx].Value).ToString(ICEAPI.Cost2, CultureInfo.InvariantCulture);
                    dataGridView1.Rows[x].Cells["Volume"].Value = volume;
                }

                dataGridView1.Rows[x].Cells["Volume"].ToolTipText = LTF.DoubleClickToSpecifyVolume;
            }

            dataGridView1.Rows[t].Cells["HFP"].Value = re.I.HF.PWStr;

            dataGridView1.Rows[t].Cells["PACd"].Value = re.I.PAC.PWStr;
            dataGridView1.Rows[t].Cells["PODd"].Value = re.I.POD.PWStr;

            dataGridView1.Rows[j].Cells["PACd"].Value = re.PACn.ToString(ICEAPI.DoubleToStrFormat, CultureInfo.InvariantCulture);
            dataGridView1.Rows[j].Cells["PACd"].ToolTipText = LTF.PACvalue1;

            if (AutoSizeT && recipe.AutoSizeTable > 0)
            {
                dataGridView1.Size = new Size(dataGridView1.Width, recipe.AutoSizeTable);
                UpdatePanelInfo();
            }
            else if (AutoSizeT)
            {
                AutoSizeTable();
            }
            else
            {
                UpdatePanelInfo();
            }
            try
            {
                UpdatePlot(re);

            }
            catch { }


            UpdateDiagrams(re);

            if (AutoArrangePanels)
            {
                btnMinimizeLayout_Click(null, null);
            }

            dataGridView1.Refresh();
            dataGridView1.Focus();

            CWat = re.FWat16;
            HWat = re.FWat13;
            CP = re.DP16;
            HP = re.DP13;
            lblScoopability.Text = LTF.ScoopabilityAt + " " + ICEAPI.CtoFstr(-13) + " " + LTF.To + " " + ICEAPI.CtoFstr(-16);
            panelWater.Refresh();
            disableTBC = false;
        }

        /// <summary>
        /// Обновить графики диаграммы
        /// </summary>
        /// <param name="re">Результаты расчета</param>
        void UpdateChart(RecipeInfo2 re)
        {
            chart1.Series["CS"].Points.Clear();
            chart1.Series["HS"].Points.Clear();
            chart1.Series["CW"].Points.Clear();
            chart1.Series["HW"].Points.Clear();
            chart1.Series["CW16"].Points.Clear();
            chart1.Series["HW13"].Points.Clear();

            chart1.Series["CW16"].Points.AddXY(ServingTempIceCream, CtoDegUser(re.ServingTemp));
            chart1.Series["HW13"].Points.AddXY(ServingTempGelato, CtoDegUser(re.ServingTempGelato));

            chart1.Series["CW16"].Label = LTF.IceCream + " " + CtoFstr(re.ServingTemp);
            chart1.Series["HW13"].Label = LTF.Gelato + " " + CtoFstr(re.ServingTempGelato);

            chart1.ChartAreas[0].AxisY.Minimum = Celsius ? -30 : -22;
            chart1.ChartAreas[0].AxisY.Maximum = Celsius ? 0 : 32;

            chart1.ChartAreas[0].AxisX.Minimum = 0;
            chart1.ChartAreas[0].AxisX.Maximum = 100;

            if (hortexmixcalc16 != null && re.I.Water.WVal > 0.01)
            {
                DoubleMap waterfreezecurve16 = hortexmixcalc16.FreezingCurve.Invert();

                for (int i = 0; i < 90; i += 2)
                {
                    chart1.Series["CW"].Points.AddXY(i, CtoDegUser(waterfreezecurve16.Get(i)));
                }
                waterfreezecurve16 = hortexmixcalc16.HardnessCurve.Invert();
                for (int i = 0; i < 90; i += 2)
                {
                    chart1.Series["HW"].Points.AddXY(i, CtoDegUser(waterfreezecurve16.Get(i)));
                }
            }


            if (re.I.Water.WVal > 0.01)
            {
                DoubleMap waterfreezecurve13 = re.FreezingCurve.Invert();
                for (int i = 0; i < 90; i += 2)
                {
                    chart1.Series["CS"].Points.AddXY(i, CtoDegUser(waterfreezecurve13.Get(i)));
                }

                waterfreezecurve13 = re.HardnessCurve.Invert();
                for (int i = 0; i < 90; i += 2)
                {
                    chart1.Series["HS"].Points.AddXY(i, CtoDegUser(waterfreezecurve13.Get(i)));
                }
            }
        }

        void AutoSizeTable()
        {
            panelGrid.Focus();

            int height = dataGridView1.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + dataGridView1.ColumnHeadersHeight + 2;
            if (dataGridView1.Controls.OfType<HScrollBar>().First().Visible)
            {
                height += 17;
            }
            dataGridView1.Size = new Size(dataGridView1.Width, height);

            UpdatePanelInfo();
        }
    }
}
