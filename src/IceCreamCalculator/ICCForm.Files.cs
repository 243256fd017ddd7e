using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public partial class ICCForm
    {
        void AddRecentID(int id)
        {
            if (recentIDs.Contains(id))
            {
                recentIDs.Remove(id);
            }
            recentIDs.Insert(0, id);

            if (recentIDs.Count > 30)
            {
                recentIDs.RemoveRange(29, recentIDs.Count - 29);
            }
        }

        private void SaveAs2_Click(object sender, EventArgs e)
        {
            mainTable.Focus();

            string res1 = MainInstance.Name;

            if (InputStringForm.Apply(LTF.Save, ref res1, false))
            {
                res1 = res1.Trim();
                if (res1 == string.Empty)
                {
                    return;
                }

                if (!ICEAPI.ContainsAny(res1))
                {
                    return;
                }

                MainInstance = new Recipe2(MainInstance);
                MainInstance.Name = res1;

                MainInstance.Revision = 1;
                MainInstance.RevisionSQLITEID = -1;

                MainInstance.SQLITEID = ICEAPI.SaveIceCreamRecipe(MainInstance);
                MainInstance.NeedSave = false;

                tabs.SelectedTab.Tag = MainInstance.ToRecipe();

                RecipeLabel = MainInstance.Name;

                AddRecentID(MainInstance.SQLITEID);
            }
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            FormClear();
        }

        private void FormClear()
        {
            mainTable.Focus();
        }

        public void OpenRecipe(Recipe2 r)
        {
            AddRecentID(r.SQLITEID);

            if (MainInstance.SQLITEID == r.SQLITEID)
            {
                MainInstance = r;
                StringToInterface();
                MainInstance.NeedSave = false;
                MainInstance.ResetUndo();
                ReCalc();
                Refresh();
                MainInstance.NeedSave = false;
                return;
            }

            if (MainInstance.ingredients.Count <= 0 && !MainInstance.NeedSave)
            {
                MainInstance = r;
                StringToInterface();
                MainInstance.NeedSave = false;
                MainInstance.ResetUndo();
                ReCalc();
                Refresh();
                MainInstance.NeedSave = false;
                return;
            }

            int idx = tabs.TabPages.Count - 1;
            r.NeedSave = false;
            r.ResetUndo();
            TabPage tp = new TabPage(r.Name);
            tp.Tag = r.ToRecipe();
            ((Recipe)tp.Tag).ResetUndo();

            tabs.TabPages.Insert(idx, tp);
            tabs.SelectedIndex = idx;
        }

        public void UpdateTabRec(Recipe r)
        {
            for (int i = 0; i < tabs.TabPages.Count - 1; i++)
            {
                Recipe rec = tabs.TabPages[i].Tag as Recipe;
                if (rec != null && rec.ID == r.ID)
                {
                    rec.Revision = r.Revision;
                    rec.RevisionID = r.RevisionID;
                    SetTabColors(tabs.TabPages[i]);
                }
            }
        }

        private void ImportSetting_Click(object sender, EventArgs e)
        {
            mainTable.Focus();
            ICEAPI.ProcessStart("ImportSettings", string.Empty);
        }

        private void ApplyReadOnlyClick(object sender, EventArgs e)
        {
            // ApplyReadOnly(); exists nowhere
        }

        private void AddIngredientClick2(object sender, EventArgs e)
        {
            mainTable.Focus();
            AddIngredient();
        }

        private void AddIngredient()
        {
            IngredientDatabaseForm.Apply(true, string.Empty, null, true);
        }

        public void AddIngredients(List<Ingredient2> added)
        {
            if (added.Count <= 0)
                return;

            int idx = -1;

            if (dataGrid.SelectedCells.Count > 0)
            {
                idx = dataGrid.SelectedCells[0].RowIndex;
            }

            if (idx > (MainInstance.ingredients.Count - 1))
            {
                idx = (MainInstance.ingredients.Count - 1);
            }

            foreach (Ingredient2 i in added)
            {
                AddIngredientToMostUsed(i);
            }

            if (idx >= 0)
            {
                added.Reverse();
                foreach (Ingredient2 i in added)
                {
                    MainInstance.ingredients.Insert(idx + 1, new Ingredient2(i));
                }
            }
            else
            {
                foreach (Ingredient2 i in added)
                {
                    MainInstance.ingredients.Add(new Ingredient2(i));
                }
            }

            MainInstance.NeedSave = true;
            MainInstance.AddUndo();
            ReCalc();

            dataGrid.ClearSelection();
            dataGrid.Rows[idx + 1].Cells[1].Selected = true;
            dataGrid.BeginEdit(true);
        }

        private void RemoveIngredientClick2(object sender, EventArgs e)
        {
            mainTable.Focus();
            RemoveIngredient();
        }

        private void RemoveIngredient()
        {
            if (dataGrid.SelectedCells.Count <= 0)
                return;

            int idx = dataGrid.SelectedCells[0].RowIndex;
            if (idx > (MainInstance.ingredients.Count - 1))
                return;

            MainInstance.NeedSave = true;

            if (idx >= 0 && idx < MainInstance.ingredients.Count)
                MainInstance.ingredients.RemoveAt(idx);

            if (idx >= MainInstance.ingredients.Count)
                idx = MainInstance.ingredients.Count - 1;

            MainInstance.AddUndo();
            ReCalc();

            if (idx >= 0)
            {
                dataGrid.ClearSelection();
                dataGrid.Rows[idx].Cells[0].Selected = true;
            }

            dataGrid.Focus();
        }
        private void CloseTabClick(object sender, EventArgs e)
        {
            CloseTab(tabs.SelectedTab);
        }

        private void MoveUpTableClick2(object sender, EventArgs e)
        {
            mainTable.Focus();

            if (dataGrid.SelectedCells.Count != 1)
                return;

            int idx = dataGrid.SelectedCells[0].RowIndex;

            //lastRow
            if (idx >= (dataGrid.Rows.Count - 2))
                return;

            if ((idx < 1) || idx >= activeRecipe.Ingredients.Count)
                return;

            activeRecipe.NeedSave = true;

            var r = activeRecipe.Ingredients[idx - 1];
            activeRecipe.Ingredients[idx - 1] = activeRecipe.Ingredients[idx];
            activeRecipe.Ingredients[idx] = r;
            ReCalc();

            dataGrid.ClearSelection();
            dataGrid.Rows[idx - 1].Cells[0].Selected = true;
        }

        private void MoveDownTableClick2(object sender, EventArgs e)
        {
            mainTable.Focus();

            if (dataGrid.SelectedCells.Count != 1)
                return;

            int idx = dataGrid.SelectedCells[0].RowIndex;

            //last row
            if (idx >= (dataGrid.Rows.Count - 2))
                return;

            if ((idx < 0) || idx >= (activeRecipe.Ingredients.Count - 1))
                return;

            activeRecipe.NeedSave = true;

            var r = activeRecipe.Ingredients[idx + 1];
            activeRecipe.Ingredients[idx + 1] = activeRecipe.Ingredients[idx];
            activeRecipe.Ingredients[idx] = r;
            ReCalc();

            dataGrid.ClearSelection();
            dataGrid.Rows[idx + 1].Cells[0].Selected = true;
        }

        private void CreateRecipe()
        {
            mainTable.Focus();
        }

        private void SaveIf()
        {
            if (!MainInstance.NeedSave)
                return;

            if (!File.Exists(MainInstance.Filename))
                return;

            if (MessageBox.Show(LTF.SaveChangesQ, MainInstance.Name,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                 MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                MainInstance.Save(MainInstance.Filename);
            }
        }

        public static string RtfToText(string rtf)
        {
            using (var rt = new RichTextBox())
            {
                rt.Rtf = rtf;
                return rt.Text;
            }
        }

        public static string TextToRtf(string txt, float height = 12)
        {
            RichTextBox rt = new RichTextBox();
            rt.Text = txt;
            rt.SelectAll();
            rt.SelectionFont = DefFont;
            return rt.Rtf;
        }


        public static string TxtToHtml(string txt)
        {
            txt = HttpUtility.HtmlEncode(txt).Replace("\n", "<br/>");
            const string pattern = @"\s";
            const string replace = @"<span style=""letter-spacing:-2px;"">&thinsp;</span>";
            return System.Text.RegularExpressions.Regex.Replace(txt, pattern, replace);
        }

#if false // built from ICCForm.Toolstrip.cs
        public static string HTMLStart()
        {
            return "<html><head></head><body>";
        }

#endif
        public static string HTMLEnd()
        {
            return "</body></html>";
        }

        public static string HTMLRecipe(Recipe2 standard, DataGridView dataGridView1,
            int defidx = -1, bool printdata = true)
        {
            string res = string.Empty;

            var prs = DesignPrintForm.GetPrint(out var tableData,
                out var specData, out var infoData, out var percent,
                out var percent2, out var percent3, out var barcode, out var qrcode,
                out var numbering);

            if (!printdata)
            {
                prs.Clear();
            }

            if (defidx >= 0)
            {
                tableData = defidx;
            }

            res += "<h1>" + standard.Name + "</h1>";

            if (barcode && standard.Barcode != string.Empty)
            {
                Image img = ICEAPI.CreateBarcodeImage(standard.Barcode, 40);
                string t = "png";
                string base64 = Convert.ToBase64String(ICEAPI.ImageToByteArray(img));
                string imagestring = $"<img src=\"data:image/{t.ToLower()};base64,{base64}\">";
                res += imagestring;
            }

            if (infoData)
            {
                if (standard.Info != string.Empty)
                {
                    res += "<h2>" + TxtToHtml(standard.Info) + "</h2>";
                }

                if (standard.Rtf != string.Empty)
                {
                    res += "<h2>" + TxtToHtml(RtfToText(standard.Rtf)) + "</h2>";
                }
            }

            res += "<table border=1 style=\"width:100 %; table-layout: fixed;\">";

            if (tableData == 0)
            {
                res += "<tr><th>" + LTF.Ingredient + "</th><th>" + LTF.Weight +
                    "</th><th>" + LTF.Amount + "</th></tr>";
            }
            else if (tableData == 1)
            {
                res += "<tr><th>" + LTF.Ingredient + "</th><th>" + LTF.Weight +
                    "</th><th>" + LTF.Amount + "</th><th>" + LTF.Cost +
                    "</th></tr>";
            }
            else if (tableData == 2)
            {
                res += "<tr><th>" + LTF.Ingredient + "</th><th>" + LTF.Weight +
                    "</th><th>" + LTF.Cost + "</th></tr>";
            }
            else if (tableData == 3)
            {
                res += "<tr><th>" + LTF.Ingredient + "</th><th>" + LTF.Weight +
                    "</th></tr>";
            }
            else if (tableData == 4)
            {
                res += "<tr>";
                foreach (DataGridViewColumn c in dataGridView1.Columns)
                {
                    if (c.Visible)
                        res += "<th>" + c.HeaderText + "</th>";
                }
                res += "</tr>";
            }
            else if (tableData == 5)
            {
                res += "<tr><th>" + LTF.Ingredient + "</th><th>" + percent.ToString("N1")
                    + "%" + "</th></tr>";
            }
            else if (tableData == 6)
            {
                res += "<tr><th>" + LTF.Ingredient + "</th><th>" + percent.ToString("N1")
                    + "%"  + "</th><th>" + percent2.ToString("N1") + "%"+"</th></tr>";
            }
            else if (tableData == 7)
            {
                res += "<tr><th>" + LTF.Ingredient + "</th><th>" + percent.ToString("N1")
                    + "%" + "</th><th>" + percent2.ToString("N1") + "%" + "</th><th>"
                    + percent3.ToString("N1") + "%" + "</th></tr>";
            }

            RecipeInfo2 info = standard.Calc(true, 4);

            int rowsCount = 0;
            double weight = standard.Weight();
            double specx1 = percent / weight;
            double specx2 = percent2 / weight;
            double specx3 = percent3 / weight;

            if (tableData == 5 || tableData == 6 || tableData == 7)
            {
                foreach (Ingredient2 r in standard.ingredients)
                {
                    string n1 = (r.Weight * specx1).ToString("N1",
                        System.Globalization.CultureInfo.InvariantCulture);
                    string n2 = (r.Weight * specx2).ToString("N1",
                        System.Globalization.CultureInfo.InvariantCulture);
                    string n3 = (r.Weight * specx3).ToString("N1",
                        System.Globalization.CultureInfo.InvariantCulture);

                    if (tableData == 5)
                    {
                        res += "<tr><td>" + r.Name + "</td><td>" + n1 + "</td></tr>";
                    }
                    else if (tableData == 6)
                    {
                        res += "<tr><td>" + r.Name + "</td><td>" + n1 + "</td><td>" + n2 +
                            "</td></tr>";
                    }
                    else if (tableData == 7)
                    {
                        res += "<tr><td>" + r.Name + "</td><td>" + n1 + "</td><td>" + n2 +
                            "</td><td>" + n3 + "</td></tr>";
                    }
                }
            }
            else
            {
                foreach (RecipeData r in info.GetIngredients(standard.ingredients))
                {
                    if (tableData == 0)
                    {
                        res += "<tr><td>" + r.Name + "</td><td>" + r.Value1 + "</td><td>" + r.Value2
                            + "</td></tr>";
                    }
                    else if (tableData == 1)
                    {
                        res += "<tr><td>" + r.Name + "</td><td>" + r.Value1 + "</td><td>" + r.Value2
                            + "</td><td>" + r.Cost + "</td></tr>";
                    }
                    else if (tableData == 2)
                    {
                        res += "<tr><td>" + r.Name + "</td><td>" + r.Value1 + "</td><td>" + r.Cost
                            + "</td></tr>";
                    }
                    else if (tableData == 3)
                    {
                        res += "<tr><td>" + r.Name + "</td><td>" + r.Value1 + "</td></tr>";
                    }
                    else if (tableData == 4)
                    {
                        res += "<tr>";
                        for (int i = 0; i < dataGridView1.Columns.Count; i++)
                        {
                            if (dataGridView1.Columns[i].Visible)
                                res += "<td>" + dataGridView1.Rows[rowsCount].Cells[i].Value.ToString()
                                    + "</td>";
                        }

                        res += "</tr>";

                        rowsCount++;
                    }
                }
            }

            res += "</table>";

            if (specData && standard.addins.Count > 0)
            {
                res += "<table border=1 style=\"width:100 %; table-layout: fixed;\">";

                res += "<tr><th>" + LTF.AddIns + "</th><th>" + LTF.Weight +
                        "</th>" + "</tr>";

                foreach (Ingredient2 r in standard.addins)
                {
                    res += "<tr><td>" + r.Name + "</td><td>" + r.WeightStr + "</td><td>" +
                        r.Comment + "</td></tr>";
                }

                res += "</table>";
            }

            if (prs.Count > 0)
            {
                res += "<table border=1 style=\"width:100 %; table-layout: fixed;\">";

                res += "<tr><th>" + LTF.Name + "</th><th>" +
                    LTF.Amount + "</th></tr>";

                var data2 = info.GetData(true);

                foreach (var s in prs)
                {
                    foreach (var d in data2)
                    {
                        var name = Translator.GetString(d.Name);
                        if (name == s)
                        {
                            res += "<tr><td>" + name + "</td><td>" + d.Value1 + "</td></tr>";
                            break;
                        }
                    }
                }

                res += "</table>";
            }

            if (qrcode)
            {
                QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator();
                QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(standard.QR,
                    QRCoder.QRCodeGenerator.ECCLevel.Q);
                QRCoder.Base64QRCode.ImageType it = QRCoder.Base64QRCode.ImageType.Jpeg;
                QRCoder.Base64QRCode qrCode = new QRCoder.Base64QRCode(qrCodeData);
                string base64 = qrCode.GetGraphic(20, System.Drawing.Color.Black,
                    System.Drawing.Color.White, true, it);
                string qrcodestring = $"<img src=\"data:image/{it.ToString().ToLower()};base64," +
                    $"{base64}\">";
                res += qrcodestring;
            }

            return res;
        }

        public string CreateHtmlFromRecipe(Recipe2 standard)
        {
            return HTMLStart()
                + HTMLRecipe(standard, dataGrid, -1, true)
                + HTMLEnd();
        }

        private bool Save(Recipe2 r)
        {
            mainTable.Focus();

            RTAGS.Add(r.Tag);

            if (r.SQLITEID >= 0)
            {
                if (!ICEAPI.RecipeExists(r, true))
                {
                    r.Revision = 1;
                    r.SQLITEID = ICEAPI.SaveIceCreamRecipe(r);
                }
                else
                {
                    r.NeedSave = false;
                    AddRecentID(r.SQLITEID);
                }
            }
            else
            {
                string res1 = r.Name;
                if (InputStringForm.Apply(LTF.Save, ref res1, false))
                {
                    res1 = res1.Trim();
                    if (res1 == string.Empty)
                    {
                        return false;
                    }

                    if (!ICEAPI.ContainsAny(res1))
                    {
                        return false;
                    }

                    r.Name = res1;

                    r.Revision = 1;
                    r.SQLITEID = ICEAPI.SaveIceCreamRecipe(r);
                    r.NeedSave = false;

                    RecipeLabel = MainInstance.Name;

                    AddRecentID(r.SQLITEID);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        private void SaveClick(object sender, EventArgs e)
        {
            activeRecipe.Save();
            AddRecentID(activeRecipe.ID);
            RecipeLabel = activeRecipe.Name;
        }

        private void SaveMainInstance()
        {
            Save(MainInstance);
        }

        private void CloseForm1(object sender, FormClosedEventArgs e)
        {
            if (BackupRestoreExit)
                return;

            if (DataSameAsExe)
            {
                File.WriteAllText(Path.Combine(Application.StartupPath, "DataFolderIsExeFolder.txt"), string.Empty);
            }
            else
            {
                File.Delete(Path.Combine(Application.StartupPath, "DataFolderIsExeFolder.txt"));
            }

            using (IniFile ini = new IniFile(ICEAPI.FormulasFileName()))
            {
                ini.Clear();
                foreach (var f in Formulas)
                {
                    ini.Write(f.name, baa.bgt.MB(), f.f);
                    ini.Write(f.name, "suffix", f.suffix);
                    ini.Write(f.name, "decimals", f.decimals);
                    ini.Write(f.name, "info", f.info);
                }
            }

            using (IniFile ini = new IniFile(ICEAPI.SettingsFileName()))
            {
                ini.Write("Settings", "database localization folder", DataFolder);
                ini.Write("Settings", "User1", User1);
                ini.Write("Settings", "User2", User2);
                ini.Write("Settings", "User3", User3);
                ini.Write("Settings", "User4", User4);
                ini.Write("Settings", "User5", User5);
                ini.Write("Settings", "User6", User6);

                ini.Write("Settings", "Celsius", Celsius);
                ini.Write("Settings", "DataSameAsExe", DataSameAsExe);
                ini.Write("Settings", "RemoveStandardCharts", RemoveStandardCharts);
                ini.Write("Settings", "HideStandardDatabase", HideStandardDatabase);
                ini.Write("Settings", "ViewFavourites", ViewFavourites);
                ini.Write("Settings", "ChartName", ChartName);
                ini.Write("Settings", "GridName", GridName);
                ini.Write("Settings", "IngredientGridName", IngredientGridName);
                ini.Write("Settings", "BalanceName", BalanceName);
                ini.Write("Settings", "Language", Language);
                ini.Write("Settings", "LanguagePassword", LanguagePassword);
                ini.Write("Settings", "TranslateIngredients", TranslateIngredients);
                ini.Write("Settings", "FreezeCurveStandard", FreezeCurveStandard);
                ini.Write("Settings", "PanelName", PanelName);
                ini.Write("Settings", "LoadLast", LoadLast);
                ini.Write("Settings", "LastRecipeID", MainInstance.SQLITEID);

                if (MainInstance.Filename != string.Empty && File.Exists(MainInstance.Filename))
                {
                    ini.Write("Settings", "LastRecipeFile", MainInstance.Filename);
                }
                else
                {
                    ini.Write("Settings", "LastRecipeFile", string.Empty);
                }

                ini.Write("Settings", "Automatic backups", AutomaticBackups);
                ini.Write("Settings", "Automatic backups folder", BackupFolder);
                ini.Write("Settings", "ShowFreezeCurve", ShowFreezeCurve);
                ini.Write("Settings", "Show add-ins in a grid", ShowAddins);
                ini.Write("Settings", "Use PIN", UsePIN);
                ini.Write("Settings", "PIN", PINCode);
                ini.Write("Settings", "Show Allergy Control", ShowAllergy);

                ini.Write("Settings", "Show Nutrients Table", ShowNutrients);

                ini.Write("Settings", "Enable scripts", EnableScripts);
                ini.Write("Settings", "ShowBtnOverrun", ShowBtnOverrun);
                ini.Write("Settings", "ShowBtnPlanning", ShowBtnPlanning);
                ini.Write("Settings", "ShowBtnProduce", ShowBtnProduce);
                ini.Write("Settings", "ShowBtnMilkCream", ShowBtnMilkCream);
                ini.Write("Settings", "ShowBtnRating", ShowBtnRating);

                ini.Write("Settings", "Volume Idx", VolumeIdx);

                ini.Write("Settings", "Max rows", MaxRows);

                ini.Write("Settings", baa.bgt.Pm(), AutoSizeT);

                ini.Write("Settings", "Show Locked Warning", ShowLockedWarning);

                ini.Write("Settings", "Show Chart Panel", ShowChartPanel);

                ini.Write("Settings", "grid height", dataGrid.Height);

                ini.Write("Settings", "Fixed Size", ResizeAuto);

                ini.Write("Settings", baa.bgt.hq(), ServingTempIceCream);

                ini.Write("Settings", "ServingTempGelato", ServingTempGelato);

                ini.Write("Settings", baa.bgt.NL(), GlobalOverrun);
                ini.Write("Settings", "NutrientsPer", NutrientsPer);
                ini.Write("Settings", "EggWeight", EggWeight);

                ini.Write("Settings", "CarbsUS", CarbsUS);

                ini.Write("Settings", "autoSize", dataGrid.Columns[0].AutoSizeMode ==
                    DataGridViewAutoSizeColumnMode.Fill);

                ini.Write("Settings", "AutoArrangePanels", AutoArrangePanels);

                ini.Write("Settings", "AdjustWithOverrun", AdjustWithOverrun);

                ini.Write("Settings", "ProcW1", ProcW1);
                ini.Write("Settings", "ProcW2", ProcW2);
                ini.Write("Settings", "ProcW3", ProcW3);
                ini.Write("Settings", "ProcW4", ProcW4);
                ini.Write("Settings", "ProcW5", ProcW5);

                ini.Write("Settings", "ProcX1", ProcX1);
                ini.Write("Settings", "ProcX2", ProcX2);
                ini.Write("Settings", "ProcX3", ProcX3);
                ini.Write("Settings", "ProcX4", ProcX4);
                ini.Write("Settings", "ProcX5", ProcX5);

                ini.Write("Settings", "Default font name", DefFont.Name);

                ini.Write("Settings", "Default font size", (double)DefFont.Size);

                ini.Write("Settings", "Splitter", editorHintSplitter.SplitterDistance);

                ini.Write("Settings", "CheckUpdateVer", CheckUpdateVer);

                ini.Write("Settings", baa.bgt.oZ(), UserName);
                ini.Write("Settings", "GPTModel", GPTModel);

                ini.Write("Settings", "Main_form_x_maximized", WindowState ==
                    FormWindowState.Maximized);

                if (WindowState != FormWindowState.Maximized)
                {
                    ini.Write("Settings", "Main_form_width", Width);
                    ini.Write("Settings", "Main_form_height", Height);
                    ini.Write("Settings", "Main_form_left", Location.X);
                    ini.Write("Settings", "Main_form_top", Location.Y);
                }
            }

            SaveDatabase(database);

            MainInstance.Filename = string.Empty;
            MainInstance.Save(ICEAPI.LatestRecipeFileName());

            StringBuilder sb = new StringBuilder();
            foreach (var id in recentIDs)
            {
                string s = id.ToString(CultureInfo.InvariantCulture);
                sb.AppendLine(s);
            }

            File.WriteAllText(ICEAPI.RecentFileIDS(), sb.ToString());
        }

        private void SaveDatabase(List<Ingredient2> ing)
        {
            DeleteExistingDataFiles();

            string folder = ICEAPI.DataFolder;

            Recipe2 myRecipe = new Recipe2();
            Recipe2 storedRecipe = new Recipe2();

            foreach (var i in ing)
            {
                if (i.DBID >= 0)
                {
                    storedRecipe.ingredients.Add(i);
                }
                else
                {
                    myRecipe.ingredients.Add(i);
                }
            }

            myRecipe.Save(Path.Combine(folder, "myrecipe2.ice"));
            storedRecipe.Save(Path.Combine(folder, "storedrecipe.ice"));
        }

        private void DeleteExistingDataFiles()
        {
            string[] fls = Directory.GetFiles(ICEAPI.DataFolder, "*.xml");
            foreach (string fl in fls)
            {
                File.Delete(fl);
            }
        }

        private void EditClick(object sender, EventArgs e)
        {
            EditIceCream();
        }

        private void EditIceCream()
        {
            mainTable.Focus();

            if (dataGrid.SelectedCells.Count != 1)
                return;

            int idx = dataGrid.SelectedCells[0].RowIndex;
            if (idx > (activeRecipe.Ingredients.Count - 1))
                return;

            var i1 = activeRecipe.Ingredients[idx];

            var r = IngredientDatabaseForm.Apply(true, i1.Name, null, false);
            if (r.Count != 1)
                return;

            activeRecipe.NeedSave = true;

            Ingredient i2 = r[0];
            AddIngredient(i2);
            i2.Weight = activeRecipe.Ingredients[idx].Weight;
            activeRecipe.Ingredients[idx] = i2;

            dataGrid.Rows[idx].Tag = i2;

            activeRecipe.AddUndo();
            ReCalc();

            dataGrid.ClearSelection();
            dataGrid.Rows[idx].Cells[1].Selected = true;
        }

        private void AddIngredientToMostUsed(Ingredient2 i2)
        {
            if (!MostUsed.ContainsKey(i2.guid))
            {
                MostUsed[i2.guid] = 0;
            }
            MostUsed[i2.guid]++;
        }

        private void RecentClick(object sender, EventArgs e)
        {
            mainTable.Focus();

            List<Recipe> recs = new List<Recipe>();

            for (int i = 0; i < tabs.TabPages.Count - 1; i++)
            {
                Recipe r = tabs.TabPages[i].Tag as Recipe;

                if (r != null)
                {
                    recs.Add(r);
                }
            }

            var res = RecentFilesForm.Apply(recentIDs, recs);

            if (res != null)
            {
                if (res.Count > 0)
                {
                    foreach (var r in res)
                    {
                        if (r != null)
                        {
                            OpenRecipe(r);
                        }
                    }
                }
            }
        }

        private void SettingsClick(object sender, EventArgs e)
        {
            mainTable.Focus();

            SaveDatabase(database);

            string oldLanguage = Language;

            SettingsForm.Apply(MainInstance);

            if (Language != oldLanguage)
            {
                MessageBox.Show(LTF.SystemNeedsRestart, LTF.Info, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

            Translator.InitLanguage(Language);

            Translator.TranslateControl(this);

            RedrawAssistTextBoxes();

            // ApplyReadOnly(); exists nowhere

            ResetCombos();

            DrawPanels();
        }
    }
}
