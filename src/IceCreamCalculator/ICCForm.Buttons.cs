namespace IceCreamCalculator;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Veldevik.Scripter.Debugger.UI;
using Veldevik.Scripter.Integration;
using Veldevik.Syntax.Parsers.Advanced.Python;

/// <summary>
/// Main form of the application.
/// </summary>
public partial class ICCForm : Form
{
    void PictureBoxBindedControl_CellBeginEdit(object s, DataGridViewCellCancelEventArgs e)
    {
        this.current_cell_input_char = Consts.Empty;
        if (e.ColumnIndex == (int)RecipeGridColumn.Amount)
        {
            this.current_cell_input_char = this.pictureBoxBindedControl.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString() ?? Consts.Empty;
        }

        if (e.ColumnIndex == (int)RecipeGridColumn.Calculation && e.RowIndex >= 0 && e.RowIndex < this.pictureBoxBindedControl.Rows.Count - 2)
        {
            if (this.currentRecipe.ingredients[e.RowIndex].Calc != Consts.Empty)
            {
                this.pictureBoxBindedControl.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = this.currentRecipe.ingredients[e.RowIndex].Calc;
            }
        }
    }

    void ClearFocus_Click(object s, EventArgs ea)
    {
        this.focusControl.Focus();
    }

    void Form1_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (this.BackupRestoreExit)
        {
            return;
        }

        File.WriteAllText(ICEAPI.TranslationStatisticsFileName(), RTAGS.Get);

        StringBuilder sb = new();
        foreach (var item in MostUsed)
        {
            if (item.Value > 0)
            {
                sb.AppendLine(item.Key);
                sb.AppendLine(item.Value.ToString(CultureInfo.InvariantCulture));
            }
        }

        File.WriteAllText(ICEAPI.DataFolder + Consts.cErsr, sb.ToString());

        SaveUsedIngredients();

        SaveCostStandard();

        sb = new();
        foreach (string s in this.usedCategories)
        {
            sb.AppendLine(s);
        }

        File.WriteAllText(ICEAPI.DataFolder + Consts.UsedCategoriesFile, sb.ToString());

        for (int i = 0; i < this.tabControl.TabPages.Count - 1; i++)
        {
            Recipe r = this.tabControl.TabPages[i].Tag as Recipe;

            if (r.NeedSave)
            {
                if (r.Name != Consts.Empty)
                {
                    if (r.ID >= 0 || r.Ingredients.Count > 0)
                    {
                        DialogResult dr = MessageBox.Show(LTF.SaveChangesQ, r.Name, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                        if (dr == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }

                        if (dr == DialogResult.Yes)
                        {
                            r.Save();
                        }
                    }
                }
            }
        }

        this.SaveMacros();

        this.SavePrimary(ICEAPI.DataFolder + Consts.OpenRecipesFile);

        Dictionary<string, Dictionary<string, string>> fullDatabase = Translator.GetFullDatabase();
        if (fullDatabase.Count > 0)
        {
            Translator.SaveToFile(ICEAPI.TranslationFileName(), fullDatabase, false);
        }

#if false // GenerateTranslation exists nowhere
        if (Debugger.IsAttached)
        {
            var stat = GenerateTranslation.Apply();
            var sb2 = new StringBuilder();
            foreach (var s in stat)
            {
                sb2.AppendLine(s);
            }

            File.WriteAllText(Path.Combine(Application.StartupPath, Consts.TranslationStatisticsFile), sb2.ToString());

            if (fullDatabase.Count > 0)
            {
                SaveTranslator(fullDatabase);
            }
        }
#endif
    }

    private void SaveMacros()
    {
        using IniFile ini = new(ICEAPI.LinkButtonsFileName());

        ini.Clear();

        int index = 0;
        foreach (var c in this.panelTopButtons.Controls)
        {
            if (c is Button)
            {
                var b = c as Button;
                if (b.Dock == DockStyle.Right)
                {
                    if (b.Tag != null)
                    {
                        ini.Write(index.ToString(), Consts.Content, (string)b.Tag);
                        ini.Write(index.ToString(), Consts.Name, b.Text);
                        ++index;
                    }
                }
            }
        }
    }

    void SaveTranslator(Dictionary<string, Dictionary<string, string>> fullDatabase)
    {
        string part = ICEAPI.DataFolder + Consts.TranslationsFolder;

        ICEAPI.CreateDirectoryIfNotExists(part);

        Translator.SaveToFile(part + Consts.Slash + DateTime.Now.ToShortDateString() + Consts.TxtExtension, fullDatabase, false);
    }

#if false // the same job as toolStripButtonSquare_Click (ICCForm.Toolstrip.cs), which is built
    void ButtonParsonSquare_Click(object sender, EventArgs e)
    {
        this.focusControl.Focus();

        if (this.currentRecipe.ingredients.Count <= 0)
        {
            return;
        }

        if (!MilkCreamSelectorForm.Apply(this.currentRecipe, out Ingredient2 milkPowder, out Ingredient2 milk))
        {
            return;
        }

        if (ParsonSquareForm.Apply(this.currentRecipe, milkPowder, milk))
        {
            this.currentRecipe.NeedSave = true;
            this.currentRecipe.AddUndo();
            this.Recalc();
        }
    }
#endif

    void NoAction_Click(object sender, EventArgs e)
    {
    }

    void Form1_Shown(object sender, EventArgs e)
    {
        MessageForm.Apply(false);

        this.isLoading = true;

        this.isLoading = false;

        this.LoadDatabase();

        LoadMostUsedIngredients();

        EnumCategories();

        if (UsePIN)
        {
            if (!PINForm.Apply())
            {
                this.BackupRestoreExit = true;
                this.Close();
                return;
            }
        }

        if (LoadLast)
        {
            this.currentRecipe = null;

            if (LoadLastID >= 0)
            {
                this.currentRecipe = RecipeDBTable.Load(LoadLastID);

                if (this.currentRecipe != null)
                {
                    this.SetDensity();
                    this.currentRecipe.NeedSave = false;
                }
            }

            if (this.currentRecipe == null)
            {
                this.currentRecipe = new Recipe2();

                if (LoadLastFileName != Consts.Empty && File.Exists(LoadLastFileName))
                {
                    this.currentRecipe = Recipe2.Load(LoadLastFileName, true);

                    this.SetDensity();
                }
                else if (File.Exists(ICEAPI.LatestRecipeFileName()))
                {
                    this.currentRecipe = Recipe2.Load(ICEAPI.LatestRecipeFileName(), true);
                    this.currentRecipe.Filename = Consts.Empty;
                    this.currentRecipe.SQLITEID = -1;
                    this.SetDensity();
                }
                else
                {
                    this.currentRecipe = Recipe2.Standard();

                    ICEAPI.ReplaceLatestRecipe(this.currentRecipe, true);
                }

                this.currentRecipe.NeedSave = false;
            }

            this.currentRecipe.ResetUndo();
        }
        else
        {
            this.currentRecipe = new Recipe2();
        }

        this.Recalc();
        int ver = AutoUpdateForm.Apply(null);

        if (ver > CheckUpdateVer)
        {
            this.Text = this.Text + Consts.OpenBracket + LTF.NewVersionAvailable + Consts.Minus + VersionToString(ver) + Consts.CloseBracket;
        }

        if (this.UseTX)
        {
            // this.DrawSpiral(); exists nowhere
        }
        else
        {
            this.pictureBoxBindedControl.AutoResizeColumns();
        }

        this.splitContainer.Visible = true;

        // this.EnumRecentUsedFiles(); exists nowhere; ICCForm.Load's Form1_Load reads the recent lists

        this.panelTX = new List<Control>(this.toolTX);

        // stores the saved value, in case we can restore other panel, if customization was canceled
        this.panelTXname = PanelName;
        this.panelPlotInfo = ChartName;

        if (File.Exists(ICEAPI.DataFolder + Consts.OpenRecipesFile))
        {
            // loads all opened recipes (after panelTX is kept: opening a tab restores it)
            this.LoadPrimary(ICEAPI.DataFolder + Consts.OpenRecipesFile);
        }

        this.currentTab = this.tabControl.SelectedTab;

        RecipeDBTable.Initialize();
    }

    string VersionToString(int v)
    {
        string s = v.ToString();

        if (s.Length == 3)
        {
            return Consts.VersionPrefix + s[0] + Consts.Dot + s[1] + s[2];
        }

        return s;
    }

    bool FindIngredientByName(string name, List<Ingredient2> source, out Ingredient2 foundIngredient)
    {
        foundIngredient = null;
        foreach (Ingredient2 ingr in source)
        {
            if (ingr.Name.ToUpperInvariant() == name.ToUpperInvariant())
            {
                foundIngredient = ingr;
                return true;
            }
        }

        return false;
    }

    void ButtonSaveAsIngredient_Click(object sender, EventArgs e)
    {
        this.focusControl.Focus();

        if (this.currentRecipe.ingredients.Count <= 0)
        {
            return;
        }

        RecipeInfo2 ri = this.currentRecipe.Calc(true, 4);

        string fileName = Consts.Empty;

        if (!InputStringForm.Apply(LTF.Name, ref fileName, false))
        {
            return;
        }

        fileName = fileName.Trim();

        if (fileName == Consts.Empty)
        {
            return;
        }

        Ingredient2 newIngr = new(ri.I);

        newIngr.guid = Guid.NewGuid().ToString();
        newIngr.GramPermL = this.currentRecipe.GetDensity;
        newIngr.PAC.Val = newIngr.PAC.Val * 0.1;
        newIngr.POD.Val = newIngr.POD.Val * 0.1;
        newIngr.HF.Val = newIngr.HF.Val * 0.1;

        newIngr.ScaleWithFinal();

        newIngr.AmountMin.Val = 0;
        newIngr.AmountMax.Val = 0;
        newIngr.Name = fileName;
        newIngr.Comment = Consts.Empty;

        foreach (var ingr in this.currentRecipe.ingredients)
        {
            newIngr.Comment += ingr.Name + Consts.Minus + ingr.WeightStr + Consts.GramsLineEnd;
        }

        if (this.currentRecipe.Evaportation > 0)
        {
            newIngr.Comment += Consts.EvaporationLabel + (100 * this.currentRecipe.Evaportation).ToString(Consts.F2, CultureInfo.InvariantCulture) + Consts.PercentSuffix;
        }

        if (this.FindIngredientByName(fileName, database, out Ingredient2 existingIngredient))
        {
            if (existingIngredient.DBID >= 0 && existingIngredient.UserName != UserName)
            {
                _ = MessageBox.Show(LTF.YouCanNotModifyStandardIngredient);
                return;
            }

            DialogResult dr = MessageBox.Show(LTF.Ingredient + Consts.OpenQuote + fileName + Consts.CloseQuote + LTF.NameAlreadyExists + Consts.cErv + LTF.DoYouWantToReplaceItQ, LTF.Replace, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (dr != DialogResult.Yes)
            {
                return;
            }
            else
            {
                existingIngredient.CopyNutrientsFrom(newIngr);

                EditIngredientForm.Apply(existingIngredient, false);
                return;
            }
        }

        if (EditIngredientForm.Apply(newIngr, false))
        {
            _ = ICEAPI.AddObjectToTable(newIngr);
        }
    }

    void ButtonMoreStabilizer_Click(object sender, EventArgs e)
    {
        this.focusControl.Focus();

        foreach (Ingredient2 ingr in this.currentRecipe.ingredients)
        {
            if (ingr.Stabilizers.Val > 0)
            {
                ingr.Weight *= 1.01;
            }
        }

        this.currentRecipe.NeedSave = true;
        this.Recalc();
    }

    void ButtonLessStabilizer_Click(object sender, EventArgs e)
    {
        this.focusControl.Focus();

        foreach (Ingredient2 ingr in this.currentRecipe.ingredients)
        {
            if (ingr.Stabilizers.Val > 0)
            {
                ingr.Weight *= 1.0 / 1.01;
            }
        }

        this.currentRecipe.NeedSave = true;
        this.Recalc();
    }

    void LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        ICEAPI.ProcessStart(Consts.WebsiteUrl, Consts.Empty);
    }

    void ButtonSaveAs_Click(object sender, EventArgs e)
    {
        this.focusControl.Focus();
        this.SaveRecentAs();

        this.currentRecipe.NeedSave = true;
    }

    void ButtonAddIns_Click(object sender, EventArgs e)
    {
        this.focusControl.Focus();

        if (AddinsForm.Apply(activeRecipe))
        {
            activeRecipe.NeedSave = true;
            this.Recalc();
        }

        if (activeRecipe.AddIns.Count > 0)
        {
            this.buttonAddIns.BackColor = Color.FromArgb(192, 255, 192);
        }
        else
        {
            this.buttonAddIns.BackColor = SystemColors.Control;
            this.buttonAddIns.UseVisualStyleBackColor = true;
        }
    }

    void ButtonShare_Click(object sender, EventArgs e)
    {
        this.focusControl.Focus();

        Recipe2 r = ShareRecipeForm.Apply(this.currentRecipe);
        if (r != null)
        {
            r.Filename = Consts.Empty;
            this.SaveRecent();
            this.currentRecipe = r;
            this.currentRecipe.NeedSave = false;
            this.currentRecipe.AddUndo();

            this.RecipeLabel = this.currentRecipe.Name;

            this.Recalc();
            this.Refresh();

            this.currentRecipe.NeedSave = false;
            this.RecipeLabel = this.currentRecipe.Name;
        }
    }

    void ButtonPrint_Click(object sender, EventArgs e)
    {
        PrintDocument pd = new();

        this.focusControl.Focus();

        if (ICEAPI.IsControlDown())
        {
            return;
        }

        string sh = Consts.Empty;

        RecipeInfo2 ri = this.currentRecipe.Calc(true, 4);

        sh += this.currentRecipe.Name + Consts.BlankLine;

        foreach (RecipeData data in ri.GetIngredients(this.currentRecipe.ingredients))
        {
            sh += data.Value1 + Consts.GramsSeparator + data.Name + Consts.nl;
        }

        if (this.currentRecipe.addins.Count > 0)
        {
            sh += Consts.nl + LTF.AddIns + Consts.nl;
            foreach (Ingredient2 ingr in this.currentRecipe.addins)
            {
                sh += ingr.Name + Consts.Colon + ingr.WeightStr + Consts.GramsSeparator + ingr.Comment + Consts.nl;
            }
        }

        this.printDialog.AllowSomePages = true;
        this.printDialog.ShowHelp = true;
        this.printDialog.Document = pd;

        if (LastPrinterName != Consts.Empty)
        {
            this.printDialog.PrinterSettings.PrinterName = LastPrinterName;
        }

        if (this.printDialog.ShowDialog() != DialogResult.OK)
        {
            return;
        }

        LastPrinterName = this.printDialog.PrinterSettings.PrinterName;

        var ret = new WebBrowserForm.PrintingBL { Copies = sh, P = pd }; // with no printer the pages go to a file
        pd.PrintPage += ret.CreateDocument_PrintPage;

        try
        {
            ret.Print();
        }
        catch (Exception ex)
        {
            throw new Exception(Consts.PrintingFailed, ex);
        }
    }

    void PictureBoxBindedControl_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
    {
        this.isSorting = true;
        string stringValue = null;
        string stringvalue2 = null;

        if (this.pictureBoxBindedControl.Rows[e.RowIndex1].Tag is string s)
        {
            stringValue = s;
        }

        if (this.pictureBoxBindedControl.Rows[e.RowIndex2].Tag is string s2)
        {
            stringvalue2 = s2;
        }

        if (stringValue == Consts.SumText)
        {
            e.SortResult = this.pictureBoxBindedControl.SortOrder == SortOrder.Ascending ? 1 : -1;
            e.Handled = true;
            return;
        }

        if (stringvalue2 == Consts.SumText)
        {
            e.SortResult = this.pictureBoxBindedControl.SortOrder == SortOrder.Ascending ? -1 : 1;
            e.Handled = true;
            return;
        }

        if (stringValue == Consts.BalanceText)
        {
            e.SortResult = this.pictureBoxBindedControl.SortOrder == SortOrder.Ascending ? 1 : -1;
            e.Handled = true;
            return;
        }

        if (stringvalue2 == Consts.BalanceText)
        {
            e.SortResult = this.pictureBoxBindedControl.SortOrder == SortOrder.Ascending ? -1 : 1;
            e.Handled = true;
            return;
        }

        if (stringValue != null && stringvalue2 != null)
        {
            int x = int.Parse(stringValue);
            int y = int.Parse(stringvalue2);
            int result = x.CompareTo(y);
            e.SortResult = this.pictureBoxBindedControl.SortOrder == SortOrder.Ascending ? result : -result;
            e.Handled = true;
            return;
        }

        if (stringValue != null)
        {
            e.SortResult = this.pictureBoxBindedControl.SortOrder == SortOrder.Ascending ? 1 : -1;
            e.Handled = true;
            return;
        }

        if (stringvalue2 != null)
        {
            e.SortResult = this.pictureBoxBindedControl.SortOrder == SortOrder.Ascending ? -1 : 1;
            e.Handled = true;
            return;
        }

        if (ICEAPI.GetWeightForSorting(e.CellValue1.ToString(), out double weight1) && ICEAPI.GetWeightForSorting(e.CellValue2.ToString(), out double weight2))
        {
            e.SortResult = weight1.CompareTo(weight2);
            e.Handled = true;
            return;
        }
    }

    void PictureBoxBindedControl_Sorted(object sender, EventArgs e)
    {
        this.currentRecipe.ingredients.Clear();
        for (int i = 0; i < this.pictureBoxBindedControl.Rows.Count - 2; i++)
        {
            Ingredient2 ingr = this.pictureBoxBindedControl.Rows[i].Tag as Ingredient2;
            if (ingr != null)
            {
                this.currentRecipe.ingredients.Add(ingr);
            }
        }

        this.isSorting = false;
    }

    void ToCSVRecipe(DataGridView dataGridView, string recipeName)
    {
        RecipeInfo2 ri = this.currentRecipe.Calc(true, 4);

        StringBuilder sb = new();
        if (this.currentRecipe.Name == Consts.Empty)
        {
            _ = sb.AppendLine(Consts.RecipeWord);
        }
        else
        {
            _ = sb.AppendLine(Consts.RecipeLabel + this.currentRecipe.Name);
        }

        _ = sb.AppendLine(Consts.EnergyLabel + ((100 * ri.I.Energy.Val).ToString(Consts.F1)) + Consts.KcalPer100g);
        _ = sb.AppendLine(Consts.RatingLabel + this.currentRecipe.RateOverall.ToString());
        _ = sb.AppendLine(Consts.IngredientsLabel);
        foreach (Ingredient2 ingr in this.currentRecipe.ingredients)
        {
            _ = sb.AppendLine(Consts.Minus + ingr.Weight.ToString(Consts.F2) + Consts.GramsSeparator2 + ingr.Name);
        }

        _ = sb.AppendLine(Consts.EmptyLine);

        File.WriteAllText(recipeName, sb.ToString(), Encoding.UTF8);
    }

    void ButtonPrintForm_Click(object sender, EventArgs e)
    {
        PrintDocument pd = new();
        pd.PrintPage += this.PrintFormPage;
        pd.DefaultPageSettings.Landscape = true;
        this.printPreviewDialog.Document = pd;
        this.printPreviewDialog.PrintPreviewControl.Zoom = 1;
        this.printPreviewDialog.PrintPreviewControl.AutoZoom = true;
        this.printPreviewDialog.AutoSize = true;
        this.printPreviewDialog.WindowState = FormWindowState.Maximized;
        _ = this.printPreviewDialog.ShowDialog();
    }

    void PrintFormPage(object sender, PrintPageEventArgs e)
    {
        int x = SystemInformation.WorkingArea.X;
        int y = SystemInformation.WorkingArea.Y;
        int width = this.Width;
        int height = this.Height;
        Rectangle area = new(x, y, width, height);
        Bitmap bmp = new(width, height);
        this.DrawToBitmap(bmp, area);
        float rw = (float)bmp.Width / (float)e.MarginBounds.Width;
        e.Graphics.DrawImage(bmp, new RectangleF(new PointF(e.MarginBounds.Left, e.MarginBounds.Top), new SizeF(bmp.Width / rw, bmp.Height / rw)));
    }

    void TabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.focusControl.Focus();
        if (this.currentTab != null)
        {
            Recipe2 recipe = this.currentTab.Tag as Recipe2;
            if (recipe == null || recipe.ChartName == Consts.Empty)
            {
                this.panelTX = new List<Control>(this.toolTX);
                this.panelTXname = PanelName;
                this.panelPlotInfo = ChartName;
            }
        }

        if (this.tabControl.SelectedTab == this.tabPlus)
        {
            int index = this.tabControl.SelectedIndex;
            TabPage tp = new(LTF.Noname);
            Recipe r = new()
            {
                NeedSave = false,
            };

            tp.Tag = r;
            this.tabControl.TabPages.Insert(index, tp);
            this.tabControl.SelectedIndex = index;
            this.Recalc(); // the new page takes the index already selected: no second SelectedIndexChanged
        }
        else
        {
            // this.currentRecipe = this.tabControl.SelectedTab.Tag as Recipe2; (the tab holds the current Recipe, activeRecipe)

            this.SetDensity();

            if(this.currentRecipe.ChartName == Consts.Empty)
            {
               this.panelTables.Controls.Clear();

               this.toolTX.Clear();
               this.toolTXMap.Clear();
               
               foreach (Control c in this.panelTX)
               {
                  this.toolTXMap[c] = c;

                  this.toolTX.Add(c);
                  this.panelTables.Controls.Add(c);
                  PanelName = Consts.Empty;
               }

                PanelName = this.panelTXname;
                ChartName = this.panelPlotInfo;
            }

            this.Recalc();
        }

        this.currentTab = this.tabControl.SelectedTab;
    }

    void SetDensity()
    {
        if (this.currentRecipe.ChartName != Consts.Empty)
        {
            ChartName = this.currentRecipe.ChartName;
            // this.buttonPlot.BackColor = Color.FromArgb(192, 255, 192); (no plot button in the window)
        }
        else
        {
            // this.buttonPlot.UseVisualStyleBackColor = true;
            // this.buttonPlot.BackColor = SystemColors.Control;
            return;
        }

        PanelName = this.currentRecipe.PanelName;
        this.SelectAndShowPanel(PanelName);

        this.ShowRecipeGrid(this.currentRecipe.GridName);

        ShowNutrients = this.currentRecipe.ShowNutrients;
        ShowFreezeCurve = this.currentRecipe.ShowFreezeCurve;
        ShowAllergy = this.currentRecipe.ShowAllergy;
    }

    void ButtonSaveAll_Click(object sender, EventArgs e)
    {
        this.focusControl.Focus();

        for (int i = 0; i < this.tabControl.TabPages.Count - 1; i++)
        {
            Recipe2 r = this.tabControl.TabPages[i].Tag as Recipe2;

            if (r.NeedSave)
            {
                if (this.SaveRecipeIntoFile(r))
                {
                    this.tabControl.TabPages[i].Text = r.Name;
                }
            }
        }

        // this.buttonSaveAll.Image = Images.GetDisabledImage(); (no such button in the window)
    }

    bool SomeTabHasChanges()
    {
        for (int i = 0; i < this.tabControl.TabPages.Count - 1; i++)
        {
            Recipe2 r = this.tabControl.TabPages[i].Tag as Recipe2;

            if (r != null)
            {
                if (r.NeedSave)
                {
                    return true;
                }
            }
        }

        return false;
    }

    void NoAction_MouseClick(object sender, MouseEventArgs e)
    {

    }

    void RearrangeTabs_Click(object sender, EventArgs e)
    {
        List<string> sl = new();

        for (int i = 0; i < this.tabControl.TabPages.Count; i++)
        {
            sl.Add(this.tabControl.TabPages[i].Text);
        }

        _ = RearrangeStringsForm.Apply(sl);
    }

    void SaveTabAs_Click(object sender, EventArgs e)
    {
        if (this.contextMenuTab == null)
        {
            return;
        }

        Recipe r = this.contextMenuTab.Tag as Recipe;

        using SaveFileDialog sfd = new();
        string filter = Consts.Empty;
        filter += Constants.RecipeFileFilter; // the file Open reads (*.ice.json)
        sfd.Filter = filter;
        sfd.DefaultExt = ".ice.json";
        sfd.FileName = r.Name + ".ice.json";

        if (sfd.ShowDialog() == DialogResult.OK)
        {
            Recipe r2 = new(r)
            {
                Name = Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(sfd.FileName)),
                ID = -1,
            };

            r2.SaveToFile(sfd.FileName);
        }
    }

    void TabMenuCloseRecipe_Click(object sender, EventArgs e)
    {
        if (this.contextMenuTab == null)
        {
            return;
        }

        Recipe2 r = this.contextMenuTab.Tag as Recipe2;

        this.CloseRecipeTab(r);
    }

    void CloseRecipeTab(Recipe2 r)
    {
    }

    void CloseAllTabs_Click(object sender, EventArgs e)
    {
        foreach (TabPage tabPage in this.tabControl.TabPages.Cast<TabPage>().ToList()) // a copy: closing a tab changes the pages
        {
            if (tabPage != this.tabPlus)
            {
                this.CloseTab(tabPage);
            }
        }

        this.Recalc();
    }

    void DeleteRecipe_Click(object sender, EventArgs e)
    {
        if (this.contextMenuTab == null)
        {
            return;
        }

        Form f = ICEAPI.ShowInfoMessage(Consts.DeletingText, true);

        Thread.Sleep(300);

        Recipe r = this.contextMenuTab.Tag as Recipe;

        int revisionSQLITEID = r.RevisionID;

        foreach (TabPage t in this.tabControl.TabPages)
        {
            this.GetTabCaptionAndFilename(t);
        }

        r.DeleteSQL();

        r.NeedSave = false;

        this.CloseTab(this.contextMenuTab);

        f.Dispose();

        if (r.ID == revisionSQLITEID)
        {
            // We pick the last revision now as a main recipe (the main recipe carries the highest revision)
            List<Recipe> records = Revisions(revisionSQLITEID);
            records.Sort(delegate(Recipe a, Recipe b)
            {
                return b.Revision.CompareTo(a.Revision);
            });

            if (records.Count > 0)
            {
                ReplaceRevisionID(revisionSQLITEID, records[0].ID);
            }
        }
    }

    void NoAction2_Click(object sender, EventArgs e)
    {

    }

    void RenumberRevisions_Click(object sender, EventArgs e)
    {
        if (this.contextMenuTab == null)
        {
            return;
        }

        Recipe r = this.contextMenuTab.Tag as Recipe;

        List<Recipe> records = Revisions(r.RevisionID);
        records.Sort(delegate(Recipe a, Recipe b)
        {
            return a.Revision.CompareTo(b.Revision);
        });

        // First we set revision of all recipes to 1
        for (int i = 0; i < records.Count; i++)
        {
            records[i].Revision = i + 1;
            records[i].UpdateSQL(false);
        }

        for (int i = 0; i < this.tabControl.TabPages.Count - 1; i++)
        {
            Recipe r2 = this.tabControl.TabPages[i].Tag as Recipe;

            if (r2.RevisionID == r.RevisionID)
            {
                foreach (Recipe r3 in records)
                {
                    if (r3.ID == r2.ID)
                    {
                        r2.Revision = r3.Revision;
                        break;
                    }
                }
            }

            this.GetTabCaptionAndFilename(this.tabControl.TabPages[i]);
        }
    }

    void NewRevision_Click(object sender, EventArgs e)
    {
        if (this.contextMenuTab == null)
        {
            return;
        }

        Recipe r = this.contextMenuTab.Tag as Recipe;
        int oldSQLITEID = r.RevisionID;

        Recipe r2 = new(r)
        {
            ID = -1,
            NeedSave = false,
        };

        Recipe r3 = Recipes[oldSQLITEID];

        r2.InsertSQL();
        r2.Revision = r3.Revision + 1;
        r2.UpdateSQL(false);

        // We may need to update all tabs
        ReplaceRevisionID(oldSQLITEID, r2.ID);

        this.OpenRecipe(r2);
    }

    void ReloadRecipe_Click(object sender, EventArgs e)
    {
        if (this.contextMenuTab == null)
        {
            return;
        }

        Recipe r1 = this.contextMenuTab.Tag as Recipe;
        global::A.DataStore.Load(); // the recipes as the database holds them

        if (Recipes.TryGetValue(r1.ID, out Recipe r2))
        {
            r2 = new Recipe(r2) { NeedSave = false };
            this.contextMenuTab.Text = r2.Name;
            this.contextMenuTab.Tag = r2;

            this.Recalc();
        }
    }

    // the recipes of the database whose main revision is id
    static List<Recipe> Revisions(int id) => Recipes.Values.Where(x => x.RevisionID == id).ToList();

    // the revisions of main recipe oldID, in the database and the tabs, get newID as their main recipe
    void ReplaceRevisionID(int oldID, int newID)
    {
        foreach (Recipe x in Revisions(oldID))
        {
            x.RevisionID = newID;
            x.UpdateSQL(false, false);
        }

        foreach (TabPage t in this.tabControl.TabPages)
        {
            if (t.Tag is Recipe x && x.RevisionID == oldID)
            {
                x.RevisionID = newID;
            }

            this.GetTabCaptionAndFilename(t);
        }
    }

    void NoAction3_Click(object sender, EventArgs e)
    {

    }

    void CloseOtherTabs_Click(object sender, EventArgs e)
    {
        if (this.contextMenuTab == null)
        {
            return;
        }

        foreach (TabPage tabPage in this.tabControl.TabPages.Cast<TabPage>().ToList()) // a copy: closing a tab changes the pages
        {
            if (tabPage != this.tabPlus && tabPage != this.contextMenuTab)
            {
                this.CloseTab(tabPage);
            }
        }

        this.Recalc();
    }

    void CopyIngredients_Click(object sender, EventArgs e)
    {
        Form f = ICEAPI.ShowInfoMessage(LTF.CopyingIngredientsToClipboard + Consts.Ellipsis, false);
        string sh = Consts.Empty;

        Recipe r1 = (this.contextMenuTab ?? this.tabControl.SelectedTab).Tag as Recipe; // the Copy button: the current tab

        sh = sh + r1.Name + Consts.BlankLine;

        foreach (Ingredient ingr in r1.Ingredients)
        {
            sh = sh + ingr.WeightStr + Consts.GramsSeparator + ingr.Name + Consts.nl;
        }

        Clipboard.SetText(sh);

        Thread.Sleep(500);

        f.Dispose();
    }

    void CloseTab_Click(object sender, EventArgs e)
    {
        if (this.contextMenuTab == null)
        {
            return;
        }

        this.CloseTab(this.contextMenuTab);
    }
}
