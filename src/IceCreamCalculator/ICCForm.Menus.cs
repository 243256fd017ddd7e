/*
 * Handles the main form's menus and mouse actions for three areas: the recipe tabs, the chart
 * context menu with its export commands, and the movable result panels. Each recipe tab carries
 * its Recipe in Tag, and the last tab is the new-tab tab, which tab lookups and inserts skip. The
 * mouse handlers store the clicked tab or panel in fields that the menu handlers read once an item
 * is chosen. Panels are kept in both panelControls and panelsArea.Controls. panelChildOwners maps
 * every panel and its registered child controls to the owning panel, so dragging any part moves
 * the whole panel. UpdatePanelState then marks the layout as modified or saved.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

namespace IceCreamCalculator
{

    public partial class ICCForm : Form
    {
        // [DllImport("user32.dll", EntryPoint = "SendMessage")]
        // private static extern int SendMessage(IntPtr hWnd, int msg, bool wParam, int lParam);

        void RenameTab_Click(object sender, EventArgs e)
        {
            // clickedTab is set by the mouse handlers from the click location, and a click outside
            // every recipe tab leaves it null.
            if (clickedTab == null)
            {
                return;
            }
            // The tab's Tag holds the Recipe it shows, so the name is edited on the recipe and
            // then copied to the tab caption.
            Recipe recipe = clickedTab.Tag as Recipe;
            string name = recipe.Name;
            // The name is passed by ref, and the edited value is used only when Apply returns
            // true.
            if (InputStringForm.Apply(LTF.Name, ref name, false))
            {
                name = name.Trim();
                // A trimmed name equal to baa.bgt.E() is rejected, leaving both the recipe name
                // and the caption unchanged.
                if (name == baa.bgt.E())
                {
                    return;
                }
                // The caption is not bound to the recipe, so both have to be set; NeedSave makes
                // CloseTab ask about saving.
                recipe.Name = name;
                clickedTab.Text = name;
                recipe.NeedSave = true;
            }
        }
        void DuplicateTab_Click(object sender, EventArgs e)
        {
            if (clickedTab == null)
            {
                return;
            }
            Recipe recipe = clickedTab.Tag as Recipe;
            // The copy constructor gives the duplicate its own Recipe, so later edits do not touch
            // the original tab's recipe.
            recipe = new Recipe(recipe);
            // The LTF.Copy suffix is appended only when the name differs from baa.bgt.E().
            if (recipe.Name != baa.bgt.E())
            {
                recipe.Name = recipe.Name + baa.bgt.bE() + LTF.Copy;
            }
            // An ID of -1 makes RecipeTabs_MouseClick treat the copy as unsaved, which disables
            // Reload, NewRevision, Renumber and Delete revision on it.
            recipe.ID = -1;
            // Count - 1 is the new-tab tab's position, so inserting there puts the copy just
            // before it. Example: three recipes plus the new-tab tab give Count 4, the copy goes
            // to index 3 and the new-tab tab moves to 4.
            int index = recipeTabs.TabPages.Count - 1;
            recipe.NeedSave = true;
            TabPage page = new TabPage(recipe.Name);
            page.Tag = recipe;
            this.recipeTabs.TabPages.Insert(index, page);
            // Selecting the copy raises SelectedIndexChanged, and Tabs_SelectedIndexChanged then
            // recalculates for it.
            recipeTabs.SelectedIndex = index;
        }
        /// <summary>
        /// Closes a recipe tab, first offering to save a recipe with NeedSave set. Cancel aborts
        /// the whole close, and No closes without saving.
        /// </summary>
        void CloseTab(TabPage page)
        {
            Recipe recipe = page.Tag as Recipe;
            if (recipe != null && recipe.NeedSave)
            {
                DialogResult result = MessageBox.Show(LTF.SaveChangesQ, recipe.Name, MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                if (result == DialogResult.Yes)
                {
                    recipe.Save();
                }
            }
            // The index, the selection state and the last-recipe test are all read before Remove,
            // because removing the page changes each of them.
            int index = recipeTabs.TabPages.IndexOf(page);
            bool notSelected = recipeTabs.SelectedTab != page;
            // While the control moves its selection during Remove, suppressChanges makes
            // Tabs_SelectedIndexChanged skip Recalculate; one Recalculate runs at the end instead.
            suppressChanges = true;
            // True when the closed tab is the only recipe tab, that is, it sits at index 0 with
            // only the new-tab tab after it.
            bool lastRecipe = recipeTabs.TabPages.Count == 2 && index == 0;
            recipeTabs.TabPages.Remove(page);
            suppressChanges = false;
            // If the closed tab was not the selected one, the control's current selection is kept.
            if (!notSelected)
            {
                if (lastRecipe)
                {
                    if (recipeTabs.SelectedTab == newTabTab)
                    {
                        AddRecipeTab(); // Mono selects the new-tab tab without raising SelectedIndexChanged
                    }
                    // After the only recipe is closed, the form continues with a fresh Recipe2.
                    legacyRecipe = new Recipe2();
                    // ((Control)recipeTabs.SelectedTab).Tag = legacyRecipe; (setting legacyRecipe puts it into the tab as a Recipe)
                }
                else
                {
                    // After removal, Count - 1 is the new-tab tab, so an index that reaches it
                    // steps back one. Example: closing B in A,B,+ leaves Count 2, 1 <= 1 holds,
                    // and A at 0 is selected. Closing A in A,B,+ gives 1 <= 0 false, so B at 0 is
                    // selected.
                    if (recipeTabs.TabPages.Count - 1 <= index)
                    {
                        index--;
                    }
                    recipeTabs.SelectedIndex = index;
                }
            }
            // Runs whichever tab is selected now, because the selection changes above were made
            // with recalculation suppressed or without triggering it.
            Recalculate();
        }
        // the recipe tabs: a right click opens the clicked tab's menu, a double click renames the tab
        void RecipeTabs_MouseClick(object sender, MouseEventArgs e)
        {
            // clickedTab is stored for every button, so the rename and menu handlers that run
            // later read the tab under this click.
            clickedTab = TabAt(e.Location);
            if (e.Button != MouseButtons.Right || clickedTab == null)
            {
                return;
            }
            // Only a recipe with an ID of 0 or more counts as saved, and the revision commands
            // below are enabled just for it.
            bool saved = (clickedTab.Tag as Recipe).ID >= 0;
            // A new menu is built on every right click, so the enabled states always match the
            // clicked tab.
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.ShowImageMargin = false;
            menu.Items.Add(LTF.Rename, null, RenameTab_Click);
            menu.Items.Add(LTF.Copy, null, DuplicateTab_Click);
            menu.Items.Add(baa.bgt.rY(), null, SaveTabAs_Click);
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(LTF.Reload, null, ReloadRecipe_Click).Enabled = saved;
            menu.Items.Add(LTF.NewRevision, null, NewRevision_Click).Enabled = saved;
            menu.Items.Add("Renumber revisions", null, RenumberRevisions_Click).Enabled = saved;
            menu.Items.Add(LTF.DeleteRevision, null, DeleteRecipe_Click).Enabled = saved;
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(LTF.CloseTab, null, CloseTab_Click);
            menu.Items.Add(LTF.CloseAllButThis, null, CloseOtherTabs_Click);
            menu.Items.Add(LTF.CloseAll, null, CloseAllTabs_Click);
            menu.Show(recipeTabs, e.Location);
        }
        void RecipeTabs_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // When the double click misses every recipe tab, clickedTab becomes null and
            // RenameTab_Click returns without asking.
            clickedTab = TabAt(e.Location);
            RenameTab_Click(sender, e);
        }
        // the recipe tab at a point of the tab strip (not the new-tab tab)
        TabPage TabAt(Point p)
        {
            // The loop stops before the last tab, so the new-tab tab is never returned; a point on
            // no recipe tab gives null.
            for (int i = 0; i < recipeTabs.TabCount - 1; i++)
            {
                if (recipeTabs.GetTabRect(i).Contains(p))
                {
                    return recipeTabs.TabPages[i];
                }
            }
            return null;
        }
        // a tab's caption when the tabs are drawn by the window
        void RecipeTabs_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Draws only the caption text, using the bounds, font and colour that the event
            // supplies.
            TextRenderer.DrawText(e.Graphics, recipeTabs.TabPages[e.Index].Text, e.Font, e.Bounds, e.ForeColor);
        }
        void Ingredients_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteIngredient();
            }
        }
        void MergeDuplicates_Click(object sender, EventArgs e)
        {
            // Focus goes to the toolbar before the dialog, as it does in most of the toolbar
            // handlers here.
            recipeToolbar.Focus();
            if (MessageBox.Show(LTF.MergeDuplicateIngredientsQ, activeRecipe.Name, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The merge runs first, then the recipe is flagged for saving, then AddUndo, and
                // only then the recalculation.
                activeRecipe.Combine();
                activeRecipe.NeedSave = true;
                activeRecipe.AddUndo();
                Recalculate();
            }
        }
        void Chart_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.ShowCheckMargin = false;
                menu.ShowImageMargin = false;
                menu.Items.Add(new ToolStripMenuItem(LTF.Add, null, AddChartData_Click));
                menu.Items.Add(new ToolStripMenuItem(LTF.Edit, null, DesignChart_Click));

                ToolStripMenuItem deleteItem = new ToolStripMenuItem(LTF.Delete);
                // The Delete submenu lists the data items of the chart selected in chartComboBox.
                // Each entry's Tag holds its DataItem for DeleteChartData_Click.
                foreach (DataItem dataItem in (chartComboBox.SelectedItem as ICCChart).Data)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(dataItem.Caption, null, DeleteChartData_Click);
                    item.Tag = dataItem;
                    deleteItem.DropDownItems.Add(item);
                }
                menu.Items.Add(deleteItem);

                menu.Items.Add(new ToolStripSeparator());
                // Each chart in the combo box becomes a menu entry tagged with the chart, with its
                // Description as tooltip, for SelectChart_Click.
                foreach (ICCChart chart in chartComboBox.Items)
                {
                    menu.Items.Add(new ToolStripMenuItem(chart.ToString(), null, SelectChart_Click));
                    menu.Items[menu.Items.Count - 1].ToolTipText = chart.Description;
                    menu.Items[menu.Items.Count - 1].Tag = chart;
                }

                menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(new ToolStripMenuItem(LTF.CopyToClipboard, null, CopyChartToClipboard_Click));
                menu.Show(barChart, e.Location, ToolStripDropDownDirection.Default);
            }
        }
        void DesignChart_Click(object sender, EventArgs e)
        {
            DesignChartForm.Apply((chartComboBox.SelectedItem as ICCChart), activeRecipe);
            // Results are redrawn whatever the design form returned.
            ShowResults();
        }
        void DeleteChartData_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            // The Tag was set to the DataItem when Chart_MouseClick built the Delete submenu.
            DataItem dataItem = item.Tag as DataItem;
            if (dataItem == null)
            {
                return;
            }

            ICCChart chart = chartComboBox.SelectedItem as ICCChart;
            chart.Data.Remove(dataItem);

            // The chart is written back only when its file already exists; otherwise the removal
            // stays in memory only.
            if (File.Exists(chart.FileName)) chart.SaveToFile(chart.FileName);
            ShowResults();
        }
        void AddChartData_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Renders the chart at its current size into a new bitmap that the caller keeps.
        /// </summary>
        Image CaptureChartImage()
        {
            Bitmap bitmap = new Bitmap(barChart.Width, barChart.Height);
            barChart.DrawToBitmap(bitmap, new Rectangle(new Point(0, 0), barChart.Size));
            return bitmap;
        }
        void CopyChartToClipboard_Click(object sender, EventArgs e)
        {
            // The bitmap is disposed after it has been put on the clipboard.
            using (Bitmap bitmap = new Bitmap(barChart.Width, barChart.Height))
            {
                barChart.DrawToBitmap(bitmap, new Rectangle(new Point(0, 0), barChart.Size));
                Clipboard.SetImage(bitmap);
                // The confirmation form is shown, the UI thread then blocks for 400 ms, and the
                // form is disposed.
                Form infoForm = ICEAPI.ShowInfoMessage(LTF.Image + baa.bgt.ad() + LTF.CopiedToClipoard, true);
                Thread.Sleep(400);
                infoForm.Dispose();
            }
        }
        void SelectChart_Click(object sender, EventArgs e)
        {
            // The chart is chosen through ChartName using the tagged chart's Name, and ShowResults
            // then redraws.
            ChartName = ((sender as ToolStripMenuItem).Tag as ICCChart).Name;
            ShowResults();
        }
        void Tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set by CloseTab while it removes a page, so selection changes caused by the removal
            // do not recalculate.
            if (suppressChanges)
            {
                return;
            }
            Recalculate();
        }
        void PrintLabel_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            // The chart image is captured before the label form opens, so it reflects the chart as
            // shown at that moment.
            CurChartBitmap = CaptureChartImage();
            List<Recipe2> recipes = new List<Recipe2>();
            // LabelForm.Apply can fill the list; each returned recipe is then opened in its own
            // tab, and an empty list opens nothing.
            LabelForm.Apply(activeRecipe, recipes);
            if (recipes.Count > 0)
            {
                foreach (Recipe2 recipe in recipes)
                {
                    OpenRecipe(recipe);
                }
            }
        }
        void MenuItem1_Click(object sender, EventArgs e)
        {

        }
        void MenuItem2_Click(object sender, EventArgs e)
        {

        }
        void ClearIngredients_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            // Removes every ingredient of the active recipe and recalculates.
            activeRecipe.Ingredients.Clear();
            Recalculate();
        }
        void MenuItem3_Click(object sender, EventArgs e)
        {

        }
        void ExportGrid_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            SaveFileDialog dialog = new SaveFileDialog();
            // The file name starts from the legacy recipe's name and is replaced below when that
            // name equals baa.bgt.E().
            dialog.FileName = legacyRecipe.Name + baa.bgt.RC();
            dialog.Filter = baa.bgt.Rc();
            if (legacyRecipe.Name == baa.bgt.E())
            {
                dialog.FileName = baa.bgt.RD();
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Writes the ingredient grid as shown, not the recipe data, to the chosen file.
                ExportHTML(ingredientGrid, dialog.FileName);
            }
        }
        void ExportCsv_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            SaveFileDialog dialog = new SaveFileDialog();
            // Same choice of default file name as ExportGrid_Click, written as if/else.
            if (legacyRecipe.Name == baa.bgt.E())
            {
                dialog.FileName = baa.bgt.Rd();
            }
            else
            {
                dialog.FileName = legacyRecipe.Name + baa.bgt.RE();
            }
            dialog.Filter = baa.bgt.Nz();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ICEAPI.ExportToCSV(ingredientGrid,
                    dialog.FileName);
            }
        }
        void ExportExcel_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            string fileName = ICEAPI.ExcelFileName() + baa.bgt.by();
            // The file is opened only when ExportToExcel returns true.
            if (ICEAPI.ExportToExcel(legacyRecipe.Name, ingredientGrid, fileName))
            {
                ICEAPI.ProcessStart(fileName, baa.bgt.E());
            }
        }
        void Print_Click(object sender, EventArgs e)
        {
            PrintRecipe();
        }
        void PrintRecipe()
        {
            recipeToolbar.Focus();
            // The HTML is built from legacyRecipe and shown only when DesignPrintForm.Apply
            // returns true.
            if (DesignPrintForm.Apply())
            {
                WebBrowserForm.Apply(CreateHtmlFromRecipe(legacyRecipe));
            }
        }


        private void Control_MouseClick(object sender, MouseEventArgs e)
        {

        }
        void RemoveSelectedData_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid has no rows.
            if (dataStringsGrid.CurrentRow == null)
            {
                return;
            }

            int index = dataStringsGrid.CurrentRow.Index;
            if (index < 0)
            {
                return;
            }

            // The key and the row are removed at the same index, which keeps row i of
            // dataStringsGrid showing dataStringKeys[i].
            dataStringKeys.RemoveAt(index);
            dataStringsGrid.Rows.RemoveAt(index);
        }
        void AddData_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            var selected = SelectDataForm2.Apply(activeRecipe, true, true, true);
            // Only a selection of exactly one item is added; none or several selections leave the
            // list unchanged.
            if (selected.Count != 1)
            {
                return;
            }
            dataStringKeys.Add(selected[0]);
            ShowResults();
        }
        void Reload_Click(object sender, EventArgs e)
        {
            // The balance items are reset before the results are shown again.
            ResetBalanceItems();
            ShowResults();
        }
        void Overrun_Click(object sender, EventArgs e)
        {
            recipeToolbar.Focus();
            // The overrun form edits legacyRecipe, and the values are then recalculated.
            OverrunForm.Apply(legacyRecipe);
            Recalculate();
        }
        void Panel_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ShowPanelMenu(sender);
            }
        }
        void ShowPanelMenu(object sender)
        {
            // The sender may be the panel itself or a control inside it; only one parent level is
            // checked.
            DataPanel dataPanel = sender as DataPanel;
            if (dataPanel == null)
            {
                Control control = sender as Control;
                if (control != null && control.Parent != null)
                {
                    dataPanel = control.Parent as DataPanel;
                }
            }

            // Checked separately, so the same click can resolve to a chart panel instead of a data
            // panel.
            ChartPanel chartPanel = sender as ChartPanel;
            if (chartPanel == null)
            {
                Control control = sender as Control;
                if (control != null && control.Parent != null)
                {
                    chartPanel = control.Parent as ChartPanel;
                }
            }

            ContextMenuStrip menu = new ContextMenuStrip();
            // This list drives the Insert and Delete submenus and the load entries further down.
            List<string> panelFiles = ICEAPI.GetPanelFiles();

            menu.ShowCheckMargin = true;
            menu.ShowImageMargin = false;
            menu.Items.Add(new ToolStripMenuItem(LTF.AddPanel, null, AddPanel_Click));
            menu.Items.Add(new ToolStripMenuItem(LTF.AddChart, null, AddChart_Click));
            if (dataPanel != null)
            {
                // Stored so that EditPanel_Click and RemovePanel_Click, which run after the menu
                // closes, know which panel was clicked.
                clickedDataPanel = dataPanel;
                menu.Items.Add(new ToolStripMenuItem(LTF.EditPanel, null, EditPanel_Click));
                menu.Items.Add(new ToolStripMenuItem(LTF.RemovePanel, null, RemovePanel_Click));
            }
            if (chartPanel != null)
            {
                // Stored for EditChartPanel_Click and RemoveChart_Click.
                clickedChartPanel = chartPanel;
                menu.Items.Add(new ToolStripMenuItem(LTF.EditChart, null, EditChartPanel_Click));
                menu.Items.Add(new ToolStripMenuItem(LTF.RemoveChart, null, RemoveChart_Click));
            }

            if (panelFiles.Count > 0)
            {
                menu.Items.Add(new ToolStripSeparator());
            }
            if (panelFiles.Count > 0)
            {
                ToolStripMenuItem insertItem = new ToolStripMenuItem(LTF.Insert);
                foreach (string panelFile in panelFiles)
                {
                    var item = new ToolStripMenuItem(panelFile, null, InsertPanelFile_Click);
                    // In every list the layout now in use, PanelName, is shown in red.
                    if (panelFile == PanelName)
                    {
                        item.ForeColor = Color.Red;
                    }
                    insertItem.DropDownItems.Add(item);
                }
                menu.Items.Add(insertItem);
            }
            if (panelFiles.Count > 0)
            {
                ToolStripMenuItem deleteItem = new ToolStripMenuItem(LTF.Delete);
                foreach (string panelFile in panelFiles)
                {
                    var item = new ToolStripMenuItem(panelFile, null, DeletePanelFile_Click);
                    if (panelFile == PanelName)
                    {
                        item.ForeColor = Color.Red;
                    }
                    deleteItem.DropDownItems.Add(item);
                }
                menu.Items.Add(deleteItem);
            }

            menu.Items.Add(new ToolStripSeparator());
            var defaultItem = new ToolStripMenuItem(LTF.Default, null, DefaultPanel_Click);
            // This is the same test UpdatePanelState uses to show LTF.Default as the layout name.
            if (PanelName == baa.bgt.E())
            {
                defaultItem.ForeColor = Color.Red;
            }
            menu.Items.Add(defaultItem);

            if (panelFiles.Count > 0)
            {
                // Load entries go straight into the top menu, one per layout file.
                foreach (string panelFile in panelFiles)
                {
                    var item = new ToolStripMenuItem(panelFile, null, LoadPanelFile_Click);
                    if (panelFile == PanelName)
                    {
                        item.ForeColor = Color.Red;
                    }
                    menu.Items.Add(item);
                }
            }

            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(new ToolStripMenuItem(LTF.Clear, null, ClearPanels_Click));
            ToolStripMenuItem autoArrangeItem = new ToolStripMenuItem(LTF.AutoArrange, null, AutoArrange_Click);
            // The check margin enabled above shows whether auto arrange is on.
            autoArrangeItem.Checked = AutoArrangePanels;
            menu.Items.Add(autoArrangeItem);
            // Shown at the cursor because the sender can be the layout menu button as well as a
            // panel.
            menu.Show(Cursor.Position);
        }

        void AutoArrange_Click(object sender, EventArgs e)
        {
            // Switching auto arrange on also rearranges at once; switching it off leaves panels
            // where they are.
            AutoArrangePanels = !AutoArrangePanels;
            if (AutoArrangePanels)
            {
                ArrangePanels(sender, e);
            }
        }
        void DeletePanelFile_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // The file path is built from the data folder and the entry's text, so the caption
            // must match the layout's file name.
            string fileName = ICEAPI.DataFolder + baa.bgt.Ng() + item.Text + baa.bgt.Re();
            if (!File.Exists(fileName))
            {
                return;
            }
            File.Delete(fileName);
            // After the file is deleted, the standard panels are loaded and arranged, and the
            // layout is marked as saved.
            AddStandardPanels();
            ShowResults();
            ArrangePanels(null, null);
            UpdatePanelState(false);
        }
        void InsertPanelFile_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            string fileName = ICEAPI.DataFolder + baa.bgt.Ng() + item.Text + baa.bgt.Re();
            if (!File.Exists(fileName))
            {
                return;
            }
            // Adds the file's panels to the current ones without clearing them and without
            // changing PanelName, so the layout is marked modified.
            LoadPanelsFromFile(fileName);
            ShowResults();
            ArrangePanels(null, null);
            UpdatePanelState(true);
        }
        void RemoveChart_Click(object sender, EventArgs e)
        {
            // The chart panel is removed from both the list and the area, keeping the two in step.
            panelControls.Remove(clickedChartPanel);
            panelsArea.Controls.Remove(clickedChartPanel);
            UpdatePanelState(true);
        }
        void EditChartPanel_Click(object sender, EventArgs e) => ChartPanel_EditRequested(clickedChartPanel, e);
        void AddChart_Click(object sender, EventArgs e)
        {
            ChartPanel chartPanel = new ChartPanel();
            // The new panel's Pos is one past the number of panels already present.
            chartPanel.Pos = this.panelControls.Count + 1;
            chartPanel.PanelSize = 0;
            // The panel is added only when the edit form is accepted; on cancel it is dropped.
            if (EditChart(chartPanel))
            {
                AddPanelControl(chartPanel);
                ShowResults();
                UpdatePanelState(true);
            }
        }
        void PanelMenuItem1_Click(object sender, EventArgs e)
        {

        }
        void PanelMenuItem2_Click(object sender, EventArgs e)
        {

        }
        void LoadPanelFile_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            string fileName = ICEAPI.DataFolder + baa.bgt.Ng() + item.Text + baa.bgt.Re();
            if (!File.Exists(fileName))
            {
                return;
            }

            // The name is set and all three collections are cleared before loading, so the file's
            // panels replace the layout rather than join it.
            PanelName = item.Text;
            panelsArea.Controls.Clear();
            panelControls.Clear();
            panelChildOwners.Clear();
            LoadPanelsFromFile(fileName);
            ShowResults();
            UpdatePanelState(false);
        }
        void LoadPanelLayout(string name)
        {
            // These two names mean the standard panels; PanelName is left unchanged in that case.
            if (name == baa.bgt.E() || name == baa.bgt.gR())
            {
                AddStandardPanels();
                return;
            }
            string fileName = ICEAPI.DataFolder + baa.bgt.Ng() + name + baa.bgt.Re();
            // A missing file leaves the current panels and PanelName untouched.
            if (!File.Exists(fileName))
            {
                return;
            }

            PanelName = name;
            panelsArea.Controls.Clear();
            panelControls.Clear();
            panelChildOwners.Clear();
            LoadPanelsFromFile(fileName);
        }
        void ClearPanels_Click(object sender, EventArgs e)
        {
            // Clearing marks the layout as modified but keeps its name.
            panelControls.Clear();
            panelChildOwners.Clear();
            panelsArea.Controls.Clear();
            ShowResults();
            UpdatePanelState(true);
        }

        /// <summary>
        /// Lays panels out left to right in list order with 10 px gaps, wrapping when the right
        /// edge would pass the area's width. The row advance uses the height of the panel that
        /// wraps. Example: width 500 and panels 200×100 give lefts 10 and 220, then the third wraps
        /// to left 10, top 120.
        /// </summary>
        void LayoutPanels()
        {
            int left = 10;
            int top = 10;
            foreach (Control panel in panelControls)
            {
                if (left + panel.Width > panelsArea.Width)
                {
                    left = 10;
                    top = top + panel.Height + 10;
                }
                panel.Left = left;
                panel.Top = top;
                left = left + panel.Width + 10;
            }
        }
        void ArrangePanels(object sender, EventArgs e)
        {
            // Sorting by Top first keeps panels from upper rows ahead of lower ones before they
            // are placed again with the same wrapping rule as LayoutPanels.
            panelControls.Sort((x, y) => x.Top.CompareTo(y.Top));
            int left = 10;
            int top = 10;
            foreach (Control panel in panelControls)
            {
                if (left + panel.Width > panelsArea.Width)
                {
                    left = 10;
                    top = top + panel.Height + 10;
                }
                panel.Location = new Point(left, top);
                left = left + panel.Width + 10;
            }
        }
        void DefaultPanel_Click(object sender, EventArgs e)
        {
            // UpdatePanelState shows this name value as LTF.Default.
            PanelName = baa.bgt.E();
            AddStandardPanels();
            ShowResults();
            ArrangePanels(null, null);
            UpdatePanelState(false);
        }
        void RemovePanel_Click(object sender, EventArgs e)
        {
            panelControls.Remove(clickedDataPanel);
            panelsArea.Controls.Remove(clickedDataPanel);
            UpdatePanelState(true);
        }
        void EditPanel_Click(object sender, EventArgs e)
        {
            if (EditDataPanel(clickedDataPanel))
            {
                ShowResults();
                UpdatePanelState(true);
            }
        }

        /// <summary>
        /// Recurses through all descendants and maps each one to the owning panel, so a press on
        /// any child drags the whole panel.
        /// </summary>
        void AttachDragHandlers(Control owner, Control.ControlCollection controls)
        {
            foreach (Control child in controls)
            {
                child.MouseMove += new MouseEventHandler(Panel_MouseMove);
                child.MouseDown += new MouseEventHandler(Panel_MouseDown);
                child.MouseUp += new MouseEventHandler(Panel_MouseUp);
                panelChildOwners[child] = owner;
                AttachDragHandlers(owner, child.Controls);
            }
        }
        void Panel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // The point is in the sender's own coordinates, and MouseMove compares it with
                // later positions reported by the same control.
                dragStartPoint = e.Location;
                Control control = sender as Control;
                if (control == null)
                {
                    return;
                }
                // The map yields the owning panel; AddPanelControl maps each panel to itself, so
                // this also works when the panel is pressed directly.
                control = panelChildOwners[control];
                control.BringToFront();
            }
        }
        void Panel_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Control control = sender as Control;
                if (control == null)
                {
                    return;
                }
                control = panelChildOwners[control];

                if (AutoArrangePanels)
                {
                    // On release, auto arrange snaps panels back into rows.
                    ArrangePanels(null, null);
                }
            }
        }
        void Panel_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Control control = sender as Control;
                if (control == null)
                {
                    return;
                }
                control = panelChildOwners[control];

                // New position = current position + mouse movement since the press, rounded to a
                // 10 px grid. Example: Left 100, start X 15, e.X 42 give 127, then 12.7 rounds to
                // 13, so Left is 130. Math.Round sends a .5 to the even value, so 125 becomes 120.
                int left = e.X + control.Left - dragStartPoint.X;
                int top = e.Y + control.Top - dragStartPoint.Y;
                control.Left = (int)(Math.Round(left / 10d) * 10d);
                control.Top = (int)(Math.Round(top / 10d) * 10d);

                // Only the left and top edges are clamped at 0.
                if (control.Left < 0)
                {
                    control.Left = 0;
                }
                if (control.Top < 0)
                {
                    control.Top = 0;
                }

                // The layout is marked modified only once the mouse has moved away from the press
                // point.
                if (e.X != dragStartPoint.X || e.Y != dragStartPoint.Y)
                {
                    UpdatePanelState(true);
                }
            }
        }
        void AddPanel_Click(object sender, EventArgs e)
        {
            List<string> selected = SelectDataForm2.Apply(activeRecipe, true, false, true);
            if (selected.Count <= 0)
            {
                return;
            }

            // A single choice goes through the edit form and is dropped if the form is cancelled;
            // several choices are added directly with translated captions.
            if (selected.Count == 1)
            {
                DataPanel dataPanel = new DataPanel();
                dataPanel.Pos = panelControls.Count + 1;
                dataPanel.DataName = selected[0];
                dataPanel.Caption = Translator.GetString(selected[0]);
                dataPanel.DataValue = baa.bgt.E();
                if (EditDataPanel(dataPanel))
                {
                    AddPanelControl(dataPanel);
                    ShowResults();
                    UpdatePanelState(true);
                    return;
                }
            }
            else
            {
                foreach (string dataName in selected)
                {
                    DataPanel dataPanel = new DataPanel();
                    // Pos rises each time because AddPanelControl appends to panelControls on
                    // every pass.
                    dataPanel.Pos = panelControls.Count + 1;
                    dataPanel.DataName = dataName;
                    dataPanel.Caption = Translator.GetString(dataName);
                    dataPanel.DataValue = baa.bgt.E();
                    AddPanelControl(dataPanel);
                }
                ShowResults();
                UpdatePanelState(true);
            }
        }
        /// <summary>
        /// Hooks a panel's click, edit and drag handlers, registers it in panelChildOwners, and
        /// places it if Left is negative. Chart panel children get drag handlers through
        /// AttachDragHandlers. The panel is then added to both panelControls and
        /// panelsArea.Controls.
        /// </summary>
        void AddPanelControl(Control panel)
        {
            if (panel is DataPanel)
            {
                (panel as DataPanel).HookMouseDown(new MouseEventHandler(Panel_MouseClick));
                (panel as DataPanel).HookDoubleClick(new EventHandler(DataPanel_EditRequested));
            }
            else if (panel is ChartPanel)
            {
                (panel as ChartPanel).HookMouseDown(new MouseEventHandler(Panel_MouseClick));
                (panel as ChartPanel).HookDoubleClick(new EventHandler(ChartPanel_EditRequested));
                (panel as ChartPanel).HookGotFocus(new EventHandler(ChartPanel_Focus));
            }
            panel.MouseMove += new MouseEventHandler(Panel_MouseMove);
            panel.MouseDown += new MouseEventHandler(Panel_MouseDown);
            panel.MouseUp += new MouseEventHandler(Panel_MouseUp);
            panel.KeyDown += new KeyEventHandler(Panel_KeyDown);
            // Maps the panel to itself so the drag handlers work when the event comes from the
            // panel directly.
            panelChildOwners[panel] = panel;
            if (panel is ChartPanel)
            {
                AttachDragHandlers(panel, panel.Controls);
            }

            // Only a panel with a negative Left is placed here; other panels keep the position
            // they came with.
            if (panel.Left < 0)
            {
                if (panelsArea.Controls.Count <= 0)
                {
                    panel.Location = new Point(10, 10);
                }
                else
                {
                    // Goes after the last panel in row order, wrapping like LayoutPanels. Example:
                    // last at Left 220, Width 200, Top 10, new width 200, area 500: 430 + 200 >
                    // 500, so left 10 and top 10 + height + 10.
                    Control lastPanel = FindLastPanel();
                    int left = lastPanel.Left + lastPanel.Width + 10;
                    int top = lastPanel.Top;
                    if (left + panel.Width > panelsArea.Width)
                    {
                        left = 10;
                        top = top + panel.Height + 10;
                    }
                    panel.Left = left;
                    panel.Top = top;
                }
            }
            panelControls.Add(panel);
            panelsArea.Controls.Add(panel);
        }
        void Panel_KeyDown(object sender, KeyEventArgs e)
        {

        }
        void ChartPanel_Focus(object sender, EventArgs e)
        {
            // Focus moves to the toolbar whenever a chart panel gets it.
            recipeToolbar.Focus();
        }

        /// <summary>
        /// Returns the panel with the greatest Top, and on equal Top the greatest Left, which is
        /// the last one in reading order. It expects panelControls to hold at least one panel.
        /// </summary>
        Control FindLastPanel()
        {
            Control lastPanel = panelControls[0];
            for (int index = 1; index < panelControls.Count; index++)
            {
                Control panel = panelControls[index];
                if (panel.Top > lastPanel.Top)
                {
                    lastPanel = panel;
                }
                else if (panel.Top == lastPanel.Top && panel.Left > lastPanel.Left)
                {
                    lastPanel = panel;
                }
            }
            return lastPanel;
        }

        bool EditDataPanel(DataPanel panel)
        {
            return DataPanelEditForm.Apply(panel, activeRecipe);
        }

        void Panels_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts a move for any drag data; PanelsArea_DragDrop decides whether it names a
            // panel.
            e.Effect = DragDropEffects.Move;
        }
        // a chart panel dragged by its frame (ChartPanel_MouseDown hands on its name) lands where it is let go
        void PanelsArea_DragDrop(object sender, DragEventArgs e)
        {
            // The drag data is read as a string and matched against panel Names; no match ends the
            // drop.
            Control panel = panelControls.FirstOrDefault(p => p.Name == e.Data.GetData(typeof(string)) as string);
            if (panel == null)
            {
                return;
            }
            // DragEventArgs gives screen coordinates, so they are converted to panelsArea client
            // coordinates, and the panel's top-left lands at the drop point.
            panel.Location = panelsArea.PointToClient(new Point(e.X, e.Y));
            if (AutoArrangePanels)
            {
                ArrangePanels(null, null);
            }
            UpdatePanelState(true);
        }
        // a double click on the panels' area adds a panel; Edit panel layout opens the layouts' menu
        void PanelsArea_DoubleClick(object sender, EventArgs e) => AddPanel_Click(sender, e);
        void PanelMenuButton_Click(object sender, EventArgs e) => ShowPanelMenu(sender);
        void ChartPanel_EditRequested(object sender, EventArgs e)
        {
            // The panel is resolved from the sender as in ShowPanelMenu, so a double click on a
            // direct child also edits its panel.
            ChartPanel chartPanel = sender as ChartPanel;
            if (chartPanel == null)
            {
                Control control = sender as Control;
                if (control != null && control.Parent != null)
                {
                    chartPanel = control.Parent as ChartPanel;
                }
            }
            if (chartPanel == null)
            {
                return;
            }

            if (EditChart(chartPanel))
            {
                ShowResults();
                UpdatePanelState(true);
            }
        }
        bool EditChart(ChartPanel chartPanel)
        {
            // Returns whether the chart panel edit form was accepted.
            if (ChartPanelEditForm.EditPanel(chartPanel, activeRecipe))
            {
                return true;
            }
            return false;
        }
        void DataPanel_EditRequested(object sender, EventArgs e)
        {
            // A data panel or its direct child can raise the request; anything else is ignored.
            DataPanel dataPanel = sender as DataPanel;
            if (dataPanel == null)
            {
                Control control = sender as Control;
                if (control != null && control.Parent != null)
                {
                    dataPanel = control.Parent as DataPanel;
                }
            }

            if (dataPanel == null)
            {
                return;
            }

            if (EditDataPanel(dataPanel))
            {
                UpdatePanelState(true);
                ShowResults();
            }
        }

        void UpdatePanelState(bool modified)
        {
            if (modified)
            {
                // The button image shows whether the layout has unsaved changes.
                this.panelMenuButton.Image = global::a.ResourceTable.SaveNeededImage();
            }
            else
            {
                this.panelMenuButton.Image = global::a.ResourceTable.SavedImage();
            }
            // A PanelName equal to baa.bgt.E() is shown as the default layout.
            panelLayoutNameLabel.Text = PanelName == baa.bgt.E() ? LTF.Default : PanelName;
            Refresh();
        }
    }
}
