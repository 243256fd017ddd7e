using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using SkiaSharp;
using IceCreamCalculator;
using System.Drawing.Printing;
using TheArtOfDev.HtmlRenderer.Core.Entities;
using TheArtOfDev.HtmlRenderer.PdfSharp;

namespace IceCreamCalculator
{
    public partial class ICCForm : Form
    {
        // [DllImport("user32.dll")]
        // static extern int SendMessage(IntPtr hWnd, int uMsg, bool wParam, int lParam);

        private void AddRecipeTab(Recipe recipe = null)
        {
            recipeButtonsPanel.Focus();
            if (recipe == null)
                recipe = new Recipe();
            recipe.ResetUndo();
            TabPage tb = new TabPage(recipe.Name);
            tb.Tag = recipe;
            recipeTabs.TabPages.Insert(recipeTabs.TabPages.Count - 1, tb);
            recipeTabs.SelectedTab = tb;
        }

        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            recipeButtonsPanel.Focus();
            var qw = RecipeDBForm.Apply(true);
            if (qw != null && qw.Count > 0)
            {
                var z = qw[0];
                double w1 = z.Weight();
                if (InputStringForm.GetDouble(LTF.Weight, ref w1))
                {
                    z.BalanceWeight(w1);
                    foreach (var ih in z.Ingredients)
                        activeRecipe.Ingredients.Add(new Ingredient(ih));
                    foreach (var ih in z.AddIns)
                        activeRecipe.AddIns.Add(new Ingredient(ih));
                    activeRecipe.NeedSave = true;
                    activeRecipe.AddUndo();
                    ForceCalc();
                }
            }
        }

        private void toolStripButtonBakers_Click(object sender, EventArgs e)
        {
            BakersPercentageForm.Apply(activeRecipe);
        }

        private void toolStripButtonOr_Click(object sender, EventArgs e)
        {
            recipeButtonsPanel.Focus();

            OverrunForm.Apply(activeRecipe);

            ForceCalc();
        }
        private void toolStripButtonPP_Click(object sender, EventArgs e)
        {
            recipeButtonsPanel.Focus();
            var recipe = activeRecipe;
            double w1;
            if (ProductionProcessForm.Apply(recipe, out w1))
            {
                if (recipe.ID >= 0)
                {
                    Production prod = new Production(-1, recipe.ID, DateTime.Now, baa.bgt.E(), recipe.Weight(), 0, -1);
                    prod.weight = w1;
                    prod.Save();
                    bool deleted;
                    if (EditProdPanel.Apply(prod, Control.MousePosition, out deleted, false)
                        && !deleted)
                        ProductionForm.ShowProductions();
                }
                else
                {
                    Recipe r = new Recipe(recipe);
                    r.BalanceWeight(w1);
                    r.RoundIngredientWeights();
                    CloseProductionForm.Apply(r, null);
                }
            }
        }
        private void toolStripButtonEvap_Click(object sender, EventArgs e)
        {
            recipeButtonsPanel.Focus();
            if (recipeIngredientGrid.SelectedCells.Count != 1)
                return;
            int i = recipeIngredientGrid.SelectedCells[0].RowIndex;
            if (i >= recipeIngredientGrid.Rows.Count - 2)
                return;
            Ingredient ing = null;
            ing = EvapIngredientForm.Apply(activeRecipe.Ingredients[i], out var NeedProd);
            if (ing == null)
                return;
            if (!NeedProd)
                ing.Weight = activeRecipe.Ingredients[i].Weight;
            activeRecipe.Ingredients[i] = ing;
            recipeIngredientGrid.Rows[i].Tag = ing;

            activeRecipe.NeedSave = true;
            activeRecipe.AddUndo();
            ForceCalc();

            // only for showing the cursor
            recipeIngredientGrid.ClearSelection();
            recipeIngredientGrid.Rows[i].Cells[1].Selected = true;
        }

        private void toolStripButtonSubStandard_Click(object sender, EventArgs e)
        {
            recipeButtonsPanel.Focus();
            if (activeRecipe.Ingredients.Count <= 0)
                return;
            string recipeName = activeRecipe.Name;
            if (!InputStringForm.Apply(LTF.Name, ref recipeName, false))
                return;
            recipeName = recipeName.Trim();
            if (recipeName == baa.bgt.E())
                return;

            Ingredient ing = activeRecipe.AsIngredient();
            ing.RecipeID = -1;
            ing.AmountMin.Val = 0;
            ing.AmountMax.Val = 0;
            ing.Name = recipeName;
            ing.Info = baa.bgt.E();
            foreach (var ih in activeRecipe.Ingredients)
                ing.Info += ih.Name + baa.bgt.ad() + ih.WeightStr + baa.bgt.NH();
            if (activeRecipe.Evaporation > 0)
                ing.Info += baa.bgt.qt() + (100 * activeRecipe.Evaporation).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV();
            if (EditIngredientForm.Apply(ing))
            {
                ing.Weight = 0;
                ing.Save();
            }
        }

        private void toolStripButtonSquare_Click(object sender, EventArgs e)
        {
            recipeButtonsPanel.Focus();
            if (activeRecipe.Ingredients.Count <= 0)
                return;
            Ingredient mi, ci;
            if (!MilkCreamSelectorForm.Apply(activeRecipe, out mi, out ci))
                return;
            if (ParsonSquareForm.Apply(activeRecipe, mi, ci))
            {
                activeRecipe.NeedSave = true;
                activeRecipe.AddUndo();
                ForceCalc();
            }
        }


        private void toolStripButtonExportPDF_Click(object sender, EventArgs e)
        {
            recipeButtonsPanel.Focus();
            SaveFileDialog sfd = new SaveFileDialog();
            if (activeRecipe.Name == baa.bgt.E())
                sfd.FileName = baa.bgt.RQ();
            else
                sfd.FileName = activeRecipe.Name + baa.bgt.Rq();
            sfd.Filter = baa.bgt.Ep();
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string s = CreateHtmlFromRecipe(activeRecipe);



                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);


                var pdf = PdfGenerator.GeneratePdf(s, PdfSharp.PageSize.A4, 20);
                pdf.Save(sfd.FileName);




            }
        }

        private void toolStripButtonPDFexp_Click(object sender, EventArgs e)
        {
            WebBrowserForm.PrintingBL ret = new WebBrowserForm.PrintingBL();
            recipeButtonsPanel.Focus();
            ret.Copies = baa.bgt.E();
            ret.Copies += activeRecipe.Name + baa.bgt.qu();
            foreach (var i in activeRecipe.GetIngredients())
                ret.Copies += i.Value1 + baa.bgt.qV() + i.Name + baa.bgt.af();
            if (activeRecipe.AddIns.Count > 0)
            {
                ret.Copies += baa.bgt.af() + LTF.AddIns + baa.bgt.af();
                foreach (var i in activeRecipe.AddIns)
                    ret.Copies += i.Name + baa.bgt.nF() + i.WeightStr + baa.bgt.qV() + i.Info + baa.bgt.af();
            }
            ret.Copies += baa.bgt.aDF() + activeRecipe.GetDataDict(true)[baa.bgt.acy()].Value1;

            ret.P = new PrintDocument();
            printerDialog.AllowSomePages = true;
            printerDialog.ShowHelp = true;
            printerDialog.Document = ret.P;
            if (LastPrinterName != baa.bgt.E())
                printerDialog.PrinterSettings.PrinterName = LastPrinterName;
            if (printerDialog.ShowDialog() == DialogResult.OK)
            {
                LastPrinterName = printerDialog.PrinterSettings.PrinterName;
                ret.P.PrintPage +=
                    new PrintPageEventHandler(ret.CreateDocument_PrintPage);
                try
                {
                    ret.Print();
                }
                catch (Exception ex)
                {
                    throw new Exception(baa.bgt.qv(), ex);
                }
            }
        }

        private void toolStripButtonBrowser_Click(object sender, EventArgs e)
        {
            toolStripButtonBrowserWork();
        }
        private void toolStripButtonBrowserWork()
        {
            recipeButtonsPanel.Focus();
            try
            {
                WebBrowserForm.Apply(CreateHtmlFromRecipe(activeRecipe));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void toolStripButtonBrowserD_Click(object sender, EventArgs e)
        {
            recipeButtonsPanel.Focus();
            if (DesignPrintForm.Apply())
                WebBrowserForm.Apply(CreateHtmlFromRecipe(activeRecipe));
        }
#if false // built from ICCForm.Files.cs
        public static string TxtToHtml(string txt)
        {
            txt = HttpUtility.HtmlEncode(txt).Replace(baa.bgt.af(), baa.bgt.QO());
            return System.Text.RegularExpressions.Regex.Replace(txt, baa.bgt.Qo(), baa.bgt.QP());
        }

#endif
        public static string HTMLStart() =>
            baa.bgt.Qp() +
            baa.bgt.QQ() +
            baa.bgt.Qq() +
            baa.bgt.QR() +
            baa.bgt.Qr() +
            baa.bgt.QS() +
            baa.bgt.Qs() +
            baa.bgt.QT() +
            baa.bgt.Qt() +
            baa.bgt.QU() +
            baa.bgt.Qu() +
            baa.bgt.QV() +
            baa.bgt.Qv() +
            baa.bgt.QW() +
            baa.bgt.Qw() +
            baa.bgt.QX() +
            baa.bgt.Qx() +
            baa.bgt.QY() +
            baa.bgt.Qy();

#if false // built from ICCForm.Files.cs
        public static string RtfToText(string rtf)
        {
            using (RichTextBox rtfBox = new RichTextBox())
            {
                rtfBox.Rtf = rtf;
                return rtfBox.Text;
            }
        }
        public static string HTMLEnd() =>
            baa.bgt.QZ();

#endif
        public static string HTMLRecipe(Recipe standard, DataGridView dataGridView1,
            int defidx = -1, bool printdata = true)
        {
            string text = baa.bgt.E();

            List<string> elems = DesignPrintForm.GetPrint(out var iidx,
                out var doRecipe, out var doBaseRecipe, out var bakersWater,
                out var bakersMF, out var bakersOther, out var doBarcode,
                out var doMemo, out var doQR);
            if (!printdata)
                elems.Clear();
            if (defidx >= 0)
                iidx = defidx;
            text += baa.bgt.Qz() + standard.Name + baa.bgt.qA();

            if (doBarcode && standard.Barcode != baa.bgt.E())
            {
                var img = ICEAPI.CreateBarcodeImage(standard.Barcode, 40);

                string barType = baa.bgt.qa();

                string base64String = Convert.ToBase64String(
#pragma warning disable CS0618 // Type or member is obsolete
                    global::a.ImageHelpers.PngBytes(img));
#pragma warning restore CS0618 // Type or member is obsolete

                string imgTxt2 = baa.bgt.qB() + barType.ToLower() + baa.bgt.qb() + base64String + baa.bgt.qC();

                text += imgTxt2;
            }

            if (doBaseRecipe && standard.Rtf != baa.bgt.E())
                text += baa.bgt.qd() + TxtToHtml(RtfToText(standard.Rtf)) + baa.bgt.qE();

            text += baa.bgt.qe();

            if (iidx == 0)
            {
                text += baa.bgt.qF() + LTF.Ingredient + baa.bgt.qf() +
                    LTF.Weight + baa.bgt.qG() +
                    LTF.Amount + baa.bgt.qg();
            }
            else if (iidx == 1)
            {
                text += baa.bgt.qF() + LTF.Ingredient + baa.bgt.qf() +
                    LTF.Weight + baa.bgt.qG() +
                LTF.Amount + baa.bgt.qH() +
                    LTF.Cost + baa.bgt.qh();

            }
            else if (iidx == 2)
            {
                text += baa.bgt.qF() + LTF.Ingredient + baa.bgt.qf() +
                    LTF.Weight + baa.bgt.qG() +
                LTF.Cost + baa.bgt.qh();
            }
            else if (iidx == 3)
            {
                text += baa.bgt.qF() + LTF.Ingredient + baa.bgt.qf() +
                    LTF.Weight + baa.bgt.qI();
            }
            else if (iidx == 4)
            {
                text += baa.bgt.qi();
                foreach (DataGridViewColumn dgw in dataGridView1.Columns)
                    if (dgw.Visible)
                        text += baa.bgt.qJ() + dgw.HeaderText + baa.bgt.qj();
                text += baa.bgt.qK();
            }
            else if (iidx == 5)
            {
                text += baa.bgt.qF() + LTF.Ingredient + baa.bgt.qf() +
                    bakersWater.ToString(baa.bgt.Dx()) + baa.bgt.qk();
            }
            else if (iidx == 6)
            {
                text += baa.bgt.qF() + LTF.Ingredient + baa.bgt.qf() +
                    bakersWater.ToString(baa.bgt.Dx()) + baa.bgt.qL() + 
                    bakersMF.ToString(baa.bgt.Dx()) + baa.bgt.qk();
            }
             else if (iidx == 7)
            {
                text += baa.bgt.qF() + LTF.Ingredient + baa.bgt.qf() +
                    bakersWater.ToString(baa.bgt.Dx()) + baa.bgt.qL() + 
                    bakersMF.ToString(baa.bgt.Dx()) + baa.bgt.qL() + bakersOther.ToString
                    (baa.bgt.Dx()) + baa.bgt.qk();
            }

            int counter = 0;
            double totalWeight = standard.Weight();
            double bakersW = bakersWater / totalWeight;
            double bakersM = bakersMF / totalWeight;
            double bakersO = bakersOther / totalWeight;

            if (iidx == 5 || iidx == 6 || iidx == 7)
            {
                foreach (var ii in standard.Ingredients)
                {
                    // they must be floating point
                    // because of localization we need to force it
                    string w1, w2, w3;
                    w1 = (ii.Weight * bakersW).ToString(baa.bgt.ax(),
                        System.Globalization.CultureInfo.InvariantCulture);
                    w2 = (ii.Weight * bakersM).ToString(baa.bgt.ax(),
                        System.Globalization.CultureInfo.InvariantCulture);
                    w3 = (ii.Weight * bakersO).ToString(baa.bgt.ax(),
                        System.Globalization.CultureInfo.InvariantCulture);
                    if (iidx == 5)
                        text += baa.bgt.ql() + ii.Name + baa.bgt.qM() + w1 + baa.bgt.qm();
                    else if (iidx == 6)
                        text += baa.bgt.ql() + ii.Name + baa.bgt.qM() + w1 + baa.bgt.qM() + w2 + baa.bgt.qm();
                    else if (iidx == 7)
                        text += baa.bgt.ql() + ii.Name + baa.bgt.qM() + w1 + baa.bgt.qM() + w2 + baa.bgt.qM() + 
                            w3 + baa.bgt.qm();
                }

            }
            else
            {
                foreach (var rec in standard.GetIngredients())
                {
                    if (iidx == 0)
                        text += baa.bgt.ql() + rec.Name + baa.bgt.qM() + rec.Value1 + baa.bgt.qM()
                            + rec.Value2 + baa.bgt.qm();
                    else if (iidx == 1)
                        text += baa.bgt.ql() + rec.Name + baa.bgt.qM() + rec.Value1 + baa.bgt.qM()
                            + rec.Value2 + baa.bgt.qM() + rec.Cost + baa.bgt.qm();
                    else if (iidx == 2)
                        text += baa.bgt.ql() + rec.Name + baa.bgt.qM() + rec.Value1 + baa.bgt.qM()
                            + rec.Cost + baa.bgt.qm();
                    else if (iidx == 3)
                        text += baa.bgt.ql() + rec.Name + baa.bgt.qM() + rec.Value1 + baa.bgt.qm();
                    else if (iidx == 4)
                    {
                        text += baa.bgt.qN();
                        for (int i1 = 0; i1 < dataGridView1.Columns.Count; i1++)
                            if (dataGridView1.Columns[i1].Visible)
                                text += baa.bgt.qn() + dataGridView1.Rows[counter].Cells[i1].Value
                                    .ToString() + baa.bgt.qO();
                        text += baa.bgt.qK();
                        ++counter;
                    }
                }
            }
            text += baa.bgt.qo();


            if (doRecipe && standard.AddIns.Count > 0)
            {
                text += baa.bgt.qF() + LTF.AddIns + baa.bgt.qf() +
                    LTF.Weight + baa.bgt.qP();
                foreach (var rec in standard.AddIns)
                    text += baa.bgt.ql() + rec.Name + baa.bgt.qM() +
                        rec.WeightStr + baa.bgt.qM() + rec.Info + baa.bgt.qm();
                text += baa.bgt.qo();
            }

            if (elems.Count > 0)
            {
                text += baa.bgt.qF() + LTF.Name + baa.bgt.qf() +
                    LTF.Amount + baa.bgt.qh();

                var lst = standard.GetData(true);
                foreach (var elem in elems)
                {
                    foreach (var dat in lst)
                    {
                        string name = Translator.GetString(dat.Name);
                        if (name == elem)
                        {
                            text += baa.bgt.ql() + name + baa.bgt.qM() + dat.Value1 + baa.bgt.qm();
                            break;
                        }
                    }
                }
            }
            text += baa.bgt.qp();

            if (doMemo)
            {
                QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator();
                QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(standard.QR,
                    QRCoder.QRCodeGenerator.ECCLevel.Q);
                

                QRCoder.Base64QRCode.ImageType barType = QRCoder.Base64QRCode.ImageType.Jpeg;

                var qrCode = new QRCoder.Base64QRCode(qrCodeData).
                    GetGraphic(20, Color.Black, Color.White, true, barType);


                string imgTxt2 = baa.bgt.qB() + barType.ToString().ToLower() + baa.bgt.qb() + qrCode + baa.bgt.qC();

                text += imgTxt2;


            }
            return text;
        }
        public string CreateHtmlFromRecipe(Recipe standard)
        {
            List<Recipe> la = standard.GetAllNestedRecipes(true);
            string text = HTMLStart() + HTMLRecipe(standard, recipeIngredientGrid) ;
            if (PrintNested)
                foreach (var lr in la)
                    text += HTMLRecipe(lr, recipeIngredientGrid);
            text += HTMLEnd();
            return text;
        }

        private void toolStripButtonExportHTML_Click(object sender, EventArgs e)
        {
            recipeButtonsPanel.Focus();
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = activeRecipe.Name + baa.bgt.RC();
            sfd.Filter = baa.bgt.Rc();
            if (activeRecipe.Name == baa.bgt.E())
                sfd.FileName = baa.bgt.RD();
            if (sfd.ShowDialog() == DialogResult.OK)
                ExportHTML(recipeIngredientGrid, sfd.FileName);
        }

        private void ExportHTML(DataGridView dataGridView1, string file1)
        {
            StringBuilder text = new StringBuilder();
            if (activeRecipe.Name == baa.bgt.E())
                text.AppendLine(baa.bgt.qW());
            else
                text.AppendLine(baa.bgt.qw() + activeRecipe.Name);
            text.AppendLine(baa.bgt.qX() + (100 * activeRecipe.IMix.Energy.Val)
                .ToString(baa.bgt.Dx()) + baa.bgt.qx());
            text.AppendLine(baa.bgt.qY() + activeRecipe.RateOverall.ToString());
            text.AppendLine(baa.bgt.qy());
            foreach (Ingredient i1 in activeRecipe.Ingredients)
                text.AppendLine(baa.bgt.ad() + i1.Weight.ToString(baa.bgt.ax())
                    + baa.bgt.qZ() + i1.Name);
            text.AppendLine(baa.bgt.qz());

            File.WriteAllText(file1, text.ToString(), Encoding.UTF8);
        }

        private void toolStripButtonExportCSV_Click(object sender, EventArgs e)
        {
            recipeButtonsPanel.Focus();
            SaveFileDialog sfd = new SaveFileDialog();
            if (activeRecipe.Name == baa.bgt.E())
                sfd.FileName = baa.bgt.Rd();
            else
                sfd.FileName = activeRecipe.Name + baa.bgt.RE();
            sfd.Filter = baa.bgt.Nz();
            if (sfd.ShowDialog() == DialogResult.OK)
                ICEAPI.ExportToCSV(recipeIngredientGrid, sfd.FileName);
        }


        private void toolStripButtonExportXLSX_Click(object sender, EventArgs e)
        {
            recipeButtonsPanel.Focus();
            string file1 = ICEAPI.ExcelFileName() + baa.bgt.by();
            if (ICEAPI.ExportToExcel(activeRecipe.Name, recipeIngredientGrid, file1))
                ICEAPI.ProcessStart(file1, baa.bgt.E());
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            WeightGridForm.Apply(activeRecipe);
        }

        void dataGridView1_CellMouseDown(object sender,
                        DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    recipeIngredientGrid.ClearSelection();
                    recipeIngredientGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
                }
                List<TableLayout> lt = new List<TableLayout>();
                foreach (TableLayout t in global::A.DataStore.TableLayoutsById.Values
                    .Where(l => l.Name != TableLayout.SIMPLE
                    && l.Name != TableLayout.DEFAULT).ToList())
                    lt.Add(t);
                ContextMenuStrip cm;
                cm = new ContextMenuStrip();
                cm.ShowCheckMargin = false;
                cm.ShowImageMargin = false;
                if (e.RowIndex >= 0 && e.ColumnIndex == 0 &&
                    e.RowIndex < recipeIngredientGrid.Rows.Count - 2)
                {
                    Ingredient ing = recipeIngredientGrid.Rows[e.RowIndex].Tag as Ingredient;
                    if (ing != null && ing.RecipeID >= 0)
                    {
                        ToolStripMenuItem tsi = new ToolStripMenuItem(LTF.Open, null, OpenSubRecipe_Click);
                        tsi.Tag = ing;
                        cm.Items.Add(tsi);
                        tsi = new ToolStripMenuItem(LTF.OpenScaled, null, OpenSubRecipeScaled_Click);
                        tsi.Tag = ing;
                        cm.Items.Add(tsi);
                        cm.Items.Add(new ToolStripSeparator());
                    }
                    else if(ing != null )
                    {
                        cm.Items.Add(new ToolStripMenuItem(LTF.Edit, null, editI));
                        cm.Items.Add(new ToolStripSeparator());
                    }
                }
                cm.Items.Add(new ToolStripMenuItem(LTF.VisibleColumns, null, SelectGridColumns_Click));

                cm.Items.Add(new ToolStripMenuItem(LTF.SelectFont, null, fontcell_Click));
                cm.Items.Add(new ToolStripMenuItem(LTF.SaveTable, null, SaveGridLayoutAs_Click));
                cm.Items.Add(new ToolStripMenuItem(LTF.RestoreDefault, null, resettables_Click));
                if (lt.Count > 0)
                {
                    ToolStripMenuItem t1 = new ToolStripMenuItem(LTF.Delete);
                    foreach (TableLayout t in lt)
                    {
                        var t2 = new ToolStripMenuItem(t.Name, null, delTable_Click);
                        t2.Tag = t;
                        if (GridName == t.Name)
                            t2.ForeColor = Color.Red;
                        t1.DropDownItems.Add(t2);
                    }
                    cm.Items.Add(t1);
                }

                if (lt.Count > 0)
                {
                    cm.Items.Add(new ToolStripSeparator());
                    foreach (TableLayout t in lt)
                    {
                        var t2 = new ToolStripMenuItem(t.Name, null, LoadGridLayout_Click);
                        t2.Tag = t;
                        if (GridName == t.Name)
                            t2.ForeColor = Color.Red;
                        cm.Items.Add(t2);
                    }
                }
                cm.Show(Cursor.Position);
            }
            else if (e.Button == MouseButtons.Left &&
                e.RowIndex >= 0 && e.ColumnIndex == 0 &&
                e.RowIndex<recipeIngredientGrid.Rows.Count - 2)
            {
                Ingredient ing = recipeIngredientGrid.Rows[e.RowIndex].Tag as Ingredient;
                if(ing != null )
                {
                    int w1 = recipeIngredientGrid.Rows[e.RowIndex].Cells[0].Size.Width;
                    if (e.X > w1 - 17)
                    {
                        ing.Locked = !ing.Locked;
                        recipeIngredientGrid.Refresh();
                    }
                }
            }
        }
        private void resettables_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(LTF.AreYouSureQ, LTF.RestoreDefault, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            ResetDDs();
        }

        void ResetDDs()
        {
            var list1 = global::A.DataStore.TableLayoutsById.Values.Where(l => l.Name != TableLayout.SIMPLE
               && l.Name != TableLayout.DEFAULT).ToList();
            foreach (var l in list1)
                l.DeleteSQL();
            TableLayout.DefaultTable().Save();


            var list2 = global::A.DataStore.TableLayoutsById.Values.Where(l => l.Name != TableLayout.DEFAULT && l.Name != TableLayout.SIMPLE).ToList();
            foreach (var l in list2)
                l.DeleteSQL();
            TableLayout.SimpleTable().Save();

            ApplyGridLayout(baa.bgt.gR());
        }

        private void editI(object sender, EventArgs e)
        {
            editIng();
        }

        private void delTable_Click(object sender, EventArgs e)
        {
            if (!(sender is ToolStripMenuItem t3))
                return;
            TableLayout t = t3.Tag as TableLayout;
            if (t != null)
            {
                SaveCurrentGrid();
                t.DeleteSQL();
                if (GridName == t.Name)
                    ApplyGridLayout(baa.bgt.gR());
            }
        }
    }
}
