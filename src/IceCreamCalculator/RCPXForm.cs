/*
 * Dialog that edits one production list. Each grid row keeps a Recipe2 in its Tag, a target weight
 * in column 1 and a base scale in column 2. RCPXForm_Load copies the list into the controls and
 * rows, and Save, run from OK, copies them back. Most edits end in RecalcTotalWeight, which
 * refreshes the mix total box, and a validated change to that box rescales every weight. A
 * right-click stores its row in contextmenu_row, which the menu handlers later read. The open
 * buttons copy the selected recipes into OpenRecipes and open each one in the main window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public partial class RCPXForm : Form
    {
        /// <summary>
        /// Only Save writes to this object, and Save runs only from the OK button, so Cancel leaves
        /// the list unchanged.
        /// </summary>
        private RCPX rcx;
        /// <summary>
        /// Row of the last right-click on the name column; -1 until then. SetRevision and bAdd_PM
        /// use it as the index of the row they change.
        /// </summary>
        int contextmenu_row = -1;

        public RCPXForm(RCPX rx, bool hideopen)
        {
            InitializeComponent();
            Translator.TranslateControl(this);

            rcx = rx;
            // Sets a non-public instance property of the grid to true through reflection, because
            // it cannot be reached directly. The property's name comes from baa.bgt.ds().
            dg.GetType().GetProperty(baa.bgt.ds(), 
                System.Reflection.BindingFlags.Instance | 
                System.Reflection.BindingFlags.NonPublic).SetValue(dg, true, null);

        }


        /// <summary>
        /// Shows the dialog modally and returns true only on OK. A null list hides nothing from the
        /// caller's side; it only skips handing back the opened recipes. When a list is given, it
        /// gets the recipes from the last open action, because both open buttons clear OpenRecipes
        /// first.
        /// </summary>
        public static bool Apply(RCPX rx, List < Recipe2 > ? openrecipes)
        {
            using (var fm = new RCPXForm(rx, openrecipes == null))
            {
                if (fm.ShowDialog() == DialogResult.OK)
                {
                    if (openrecipes != null)
                    {
                        openrecipes.AddRange(fm.OpenRecipes);
                    }
                    return true;
                }

            }
            return false;
        }

        private void LTFbAdd_Click(object sender, EventArgs e)
        {
            backup();
            RecalcTotalWeight();
        }

        private void bAdd_Click(object sender, EventArgs e)
        {
            // Moves focus off the grid so that a cell still being edited is validated and
            // committed before rows are added.
            panel1.Focus();
            AddIngredients();
            RecalcTotalWeight();
        }

        /// <summary>
        /// Each chosen ingredient becomes its own single-ingredient Recipe2 row, with weight 100
        /// and scale 1. An empty choice changes nothing.
        /// </summary>
        private void AddIngredients()
        {
            var selected_ingredients = IngredientDatabaseForm.Apply2(true, "", null, false);
            if (selected_ingredients.Count <= 0)
            {
                return;
            }

            foreach (var ing in selected_ingredients)
            {

                Recipe2 recipe = new Recipe2();
                ing.Weight = 100;

                recipe.Name = ing.Name;
                recipe.ingredients.Add(ing);

                int index = dg.Rows.Add(new object[] { NameRevision(recipe),
                    100.ToString(baa.bgt.IQ(), CultureInfo.InvariantCulture),
                     1.0.ToString("F8", CultureInfo.InstalledUICulture) });

                // The Tag is the row's recipe. Save, the open buttons and the menu handlers all
                // read it back from here.
                dg.Rows[index].Tag = recipe;
            }
            dg.ClearSelection();
        }

        /// <summary>
        /// Returns the plain name when SQLITEID equals RevisionSQLITEID. Otherwise it adds the
        /// separator from baa.bgt.pz() and the revision number. For example, a recipe with ID 7,
        /// RevisionSQLITEID 3 and Revision 2 shows its name, then the separator, then "2".
        /// </summary>
        private string NameRevision(Recipe2 recipe)
        {
            if (recipe.SQLITEID == recipe.RevisionSQLITEID)
            {
                return recipe.Name;
            }
            return recipe.Name + baa.bgt.pz() + recipe.Revision.ToString();
        }


        private void backup()
        {
        }

        private void RCPXForm_Load(object sender, EventArgs e)
        {
            TBName.Text = rcx.Name;
            tUserId.Text = rcx.UserId;
            TBNotes.Text = rcx.Notes;
            tbMould1.Text = rcx.Moulds.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);
            tbMould2.Text = rcx.CavitiesPerMould.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);

            // Tag edits are made on recipeTags and reach rcx only in Save.
            this.recipeTags = new Tags(rcx.Tag);


            // Reads index l from the three parallel lists, so weights and scale must be at least
            // as long as recipes.
            for (int l = 0; l < rcx.recipes.Count; l++)
            {
                int index = dg.Rows.Add(new object[] { NameRevision(rcx.recipes[l]),
                    rcx.weights[l].ToString(baa.bgt.IQ(), CultureInfo.InvariantCulture),
                        rcx.scale[l].ToString("F8", CultureInfo.InstalledUICulture) });

                dg.Rows[index].Tag = rcx.recipes[l];

                // Stored recipes (non-negative ID) show the prefix from baa.bgt.EU() followed by
                // their ID. All others show their file name.
                if (rcx.recipes[l].SQLITEID >= 0 )
                {
                    dg.Rows[index].Cells[0].ToolTipText = baa.bgt.EU() + rcx.recipes[l].SQLITEID.ToString();
                }
                else
                {
                    dg.Rows[index].Cells[0].ToolTipText = rcx.recipes[l].Filename;
                }

                // Red marks a recipe that has no ingredients.
                if (rcx.recipes[l].ingredients.Count <= 0)
                {
                    dg.Rows[index].Cells[0].Style.ForeColor = Color.Red;
                }
            }

            RecalcTotalWeight();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Changes only the in-memory list and does not call RCPX.Save. The four lists are cleared
        /// and then refilled in grid-row order, so index i in each one describes row i.
        /// </summary>
        private void Save()
        {
            rcx.Name = TBName.Text;
            rcx.UserId = tUserId.Text;
            rcx.Notes = TBNotes.Text;
            rcx.Moulds = ICEAPI.GetWeight(tbMould1.Text);
            rcx.CavitiesPerMould = ICEAPI.GetWeight(tbMould2.Text);

            rcx.Tag = new Tags(this.recipeTags);

            rcx.recipes.Clear();
            rcx.info.Clear();
            rcx.weights.Clear();
            rcx.scale.Clear();

            for (int i = 0; i < dg.Rows.Count; i++)
            {
                Recipe2 ing = dg.Rows[i].Tag as Recipe2;

                rcx.recipes.Add(ing);
                rcx.info.Add(ing.Calc(true, 4));
                rcx.weights.Add(ICEAPI.GetWeight(dg.Rows[i].Cells[1].Value.ToString()));
                rcx.scale.Add(ICEAPI.GetWeight(dg.Rows[i].Cells[2].Value.ToString()));
            }
        }

        private void bDel_Click(object sender, EventArgs e)
        {
            panel1.Focus();
            if (dg.SelectedCells.Count <= 0)
            {
                return;
            }

            // The first selected cell's row is kept so that, after deletion, the selection can
            // move to a nearby row.
            int ri = dg.SelectedCells[0].RowIndex;

            List<Ingredient2> sel = new List<Ingredient2>();
            List <DataGridViewRow> todelete = new List<DataGridViewRow>();

            foreach (DataGridViewRow i in dg.Rows)
            {
                if (i.Cells[0].Selected)
                {
                    sel.Add(i.Tag as Ingredient2);
                    todelete.Add(i);
                }
            }

            // Rows are removed after the loop because removing them while enumerating dg.Rows
            // would change the collection during the foreach. i.Index is the row's current index
            // after the earlier removals.
            foreach ( var i in todelete )
            {
                dg.Rows.RemoveAt(i.Index);
            }

            // For example, with 5 rows and the selection on row 4 deleted, ri becomes 3 and that
            // row is selected.
            if (ri >= dg.Rows.Count)
            {
                ri--;
            }

            if (ri >= 0)
            {
                dg.ClearSelection();
                if (ri >= dg.Rows.Count)
                {
                    ri = dg.Rows.Count - 1;
                }
                if (ri >= 0)
                {
                    dg.Rows[ri].Cells[0].Selected = true;
                }
            }

            RecalcTotalWeight();
        }

        /// <summary>
        /// Columns 1 and 2 must parse as numbers through GetWeight. Setting Cancel keeps the user
        /// in the cell until the value parses. Column 0 is read-only.
        /// </summary>
        private void dg_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex > 0)
            {
                if (e.FormattedValue != null)
                {
                    double value;
                    e.Cancel = !ICEAPI.GetWeight(e.FormattedValue.ToString(), out value);
                }
            }
        }

        private void RCPXForm_Shown(object sender, EventArgs e)
        {
        }

        private void dg_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Only the weight column affects the total.
            if (e.ColumnIndex == 1)
            {
                RecalcTotalWeight();
            }
        }

        /// <summary>
        /// Sums column 1 over all rows into the mix total box; with no rows the total is 0.
        /// </summary>
        private void RecalcTotalWeight()
        {
            double total = 0;
            for (int i = 0; i < dg.Rows.Count; i++)
            {
                total += ICEAPI.GetWeight(dg.Rows[i].Cells[1].Value.ToString());
            }
            this.tbMixTotal.Text = total.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);
        }

        private void bOpen_Click(object sender, EventArgs e)
        {

            panel1.Focus();
            if (dg.SelectedCells.Count <= 0)
            {
                return;
            }

            // Cleared each time, so OpenRecipes holds only the recipes from this click.
            OpenRecipes.Clear();

            foreach (DataGridViewRow ing in dg.Rows)
            {
                if (ing.Cells[0].Selected)
                {
                    // Each row's recipe is copied through the Recipe2 constructor before it is
                    // opened.
                    var rec = new Recipe2(ing.Tag as Recipe2);
                    OpenRecipes.Add(rec);
                }
            }
            foreach (var x in OpenRecipes)
            {
                ICCForm.MainForm.OpenRecipe(x.ToRecipe()); // a tab each (the Recipe2 overload replaces the current tab when IDs are -1)
            }
        }

        /// <summary>
        /// Right-click on a name cell selects that row and builds a menu. The menu has a disabled
        /// header naming the row, items to replace it with an ingredient or a recipe, and a
        /// revision submenu when there is more than one revision. A header cell gives a negative
        /// row and returns.
        /// </summary>
        private void dg_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.Button == MouseButtons.Right)
            {
                contextmenu_row = e.RowIndex;


                if (contextmenu_row < 0 || contextmenu_row >= dg.Rows.Count)
                {
                    return;
                }

                dg.ClearSelection();
                dg.Rows[contextmenu_row].Selected = true;
                var recipe = dg.Rows[e.RowIndex].Tag as Recipe2;
                string orgname = NameRevision(recipe);

                var menu = new ContextMenuStrip();
                menu.ShowCheckMargin = false;
                menu.ShowImageMargin = false;

                menu.Items.Add(new ToolStripMenuItem(LTF.Replace + baa.bgt.ad() + orgname));
                menu.Items[0].Enabled = false;
                menu.Items.Add(new ToolStripSeparator());

                menu.Items.Add(new ToolStripMenuItem(LTF.Ingredient, null, bAdd_PM));
                menu.Items.Add(new ToolStripMenuItem(LTF.Recipe, null, bOpenPM));

                if (recipe != null)
                {
                    List<Recipe2> recs = Recipe2.GetRevisions(recipe.RevisionSQLITEID);
                    if (recs.Count > 1)
                    {
                        // Descending by Revision, so the newest comes first; revisions 1, 3, 2
                        // appear as 3, 2, 1.
                        recs.Sort((x, y) => y.Revision.CompareTo(x.Revision));
                        var t = new ToolStripMenuItem(LTF.Revision);

                        foreach (var x in recs)
                        {
                            var mitem = new ToolStripMenuItem(x.Name + baa.bgt.pz() + x.Revision, null, SetRevision);
                            if (x.SQLITEID == recipe.SQLITEID)
                            {
                                // Red marks the revision the row holds now.
                                mitem.ForeColor = Color.Red;
                            }
                            t.DropDownItems.Add(mitem);
                            // The Tag carries the revision that SetRevision reads back.
                            mitem.Tag = x;
                        }
                        menu.Items.Add(t);
                    }
                }


            menu.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Puts the chosen revision into the right-clicked row and updates its name and tooltip.
        /// The row's weight is read first and written back after.
        /// </summary>
        private void SetRevision(object sender, EventArgs e)
        {
            var x = sender as ToolStripMenuItem;
            if (x is null)
            {
                return;
            }
            Recipe2? rec = x.Tag as Recipe2;
            if ( rec == null )
            {
                return;
            }

            string oldweight = dg.Rows[contextmenu_row].Cells[1].Value.ToString();
            dg.Rows[contextmenu_row].Tag = rec;
            dg.Rows[contextmenu_row].Cells[0].Value = NameRevision(rec);
            dg.Rows[contextmenu_row].Cells[0].ToolTipText = baa.bgt.EU() + rec.SQLITEID.ToString();

            dg.Rows[contextmenu_row].Cells[1].Value = oldweight;
            RecalcTotalWeight();
        }

        private void bOpenPM(object? sender, EventArgs e)
        {
        }

        /// <summary>
        /// Replaces the right-clicked row's recipe with a new single-ingredient recipe and keeps
        /// the row's weight. If several ingredients are chosen, each overwrites the last, so only
        /// the final one remains.
        /// </summary>
        private void bAdd_PM(object? sender, EventArgs e)
        {
            var selected_ingredients = IngredientDatabaseForm.Apply2(true, "", null, false);
            if (selected_ingredients.Count <= 0)
            {
                return;
            }

            string oldweight = dg.Rows[contextmenu_row].Cells[1].Value.ToString();

            foreach (var ing in selected_ingredients)
            {
                Recipe2 recipe = new Recipe2();

                recipe.Name = ing.Name;
                recipe.ingredients.Add(ing);

                dg.Rows[contextmenu_row].Tag = recipe;
                dg.Rows[contextmenu_row].Cells[0].Value = NameRevision(recipe);
                dg.Rows[contextmenu_row].Cells[1].Value = oldweight;
            }
            RecalcTotalWeight();
        }

        private void LTFbRevertOldReferences_Click(object sender, EventArgs e)
        {
            panel1.Focus();
            backup();
            RecalcTotalWeight();
        }

        /// <summary>
        /// Gathers the tags of every row's recipe and passes them, with the list's own recipeTags,
        /// to HashTagForm.Apply.
        /// </summary>
        private void LTFbEditTags_Click(object sender, EventArgs e)
        {
            panel1.Focus();
            Tags alltags = new Tags();

            for (int i = 0; i < dg.Rows.Count; i++)
            {
                var ing = dg.Rows[i].Tag as Recipe2;

                alltags.Add(ing.Tag);
            }
            HashTagForm.Apply(recipeTags, alltags);
        }

        private void LTFbFixAll_Click(object sender, EventArgs e)
        {
            panel1.Focus();
            // The question defaults to No (Button2), so pressing Enter changes nothing.
            if (System.Windows.Forms.MessageBox.Show(baa.bgt.asZ(), LTF.Update, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                for (int i = 0; i < dg.Rows.Count; i++)
                {
                    string oldweight = dg.Rows[i].Cells[1].Value.ToString();
                    var ing = dg.Rows[i].Tag as Recipe2;
                    if (ing != null)
                    {
                        // Only rows whose recipe's SQLITEID differs from its RevisionSQLITEID are
                        // changed. In those rows, the first revision whose SQLITEID equals its
                        // RevisionSQLITEID replaces the recipe, and the weight is kept. A row with
                        // no such revision stays as it is.
                        if (ing.SQLITEID != ing.RevisionSQLITEID)
                        {
                            var revs = Recipe2.GetRevisions(ing.RevisionSQLITEID);
                            foreach (var x in revs)
                            {
                                if (x.SQLITEID == x.RevisionSQLITEID)
                                {
                                    dg.Rows[i].Tag = x;
                                    dg.Rows[i].Cells[0].Value = NameRevision(x);
                                    dg.Rows[i].Cells[1].Value = oldweight;
                                    break;
                                }
                            }
                        }
                    }
                    RecalcTotalWeight();
                }
            }
        }

        /// <summary>
        /// Double-clicking edits the ingredient directly, but only for an unsaved recipe (negative
        /// SQLITEID) with exactly one ingredient found in ICCForm.DB by guid. On OK the new name is
        /// copied to the DB entry and to the recipe.
        /// </summary>
        private void dg_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            var ing = dg.Rows[e.RowIndex].Tag as Recipe2;
            if (ing != null)
            {
                if (ing.SQLITEID < 0)
                {
                    if (ing.ingredients.Count == 1)
                    {
                        Ingredient2 i = ing.ingredients[0];
                        if (ICCForm.DB.ContainsKey(i.guid))
                        {
                            if (EditIngredientForm.Apply(i, false))
                            {
                                // Checked again after the dialog, before the DB is indexed.
                                if (ICCForm.DB.ContainsKey(i.guid))
                                {
                                    ICCForm.DB[i.guid].Name = i.Name;
                                }
                                ing.Name = i.Name;

                                RecalcTotalWeight();
                            }
                        }
                    }

                }
            }
        }

        private void LTFbReset_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows a translated tooltip text. The handler is detached while the text is replaced and
        /// attached again after, so the change cannot call this handler again.
        /// </summary>
        private void tt_Popup(object sender, PopupEventArgs e)
        {
            tt.Popup -= tt_Popup;

            tt.SetToolTip(e.AssociatedControl, Translator.GetString(tt.GetToolTip(e.AssociatedControl)));

            tt.Popup += tt_Popup;
        }

        private void RCPXForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancel stops the form from entering its help-cursor mode; help is opened through
            // ProcessStart instead.
            e.Cancel = true;
            ICEAPI.ProcessStart(baa.bgt.asz(), "");
        }

        private void tbMixTotal_Validating(object sender, CancelEventArgs e)
        {
            // If this check passes, the box's Validated event runs LTFbAdjust_Click, which
            // rescales the weights.
            ICEAPI.CheckIsNumeric(sender, e, null, null);
        }

        /// <summary>
        /// Multiplies every weight by the target total divided by the current sum. For example,
        /// rows of 200 and 300 with a target of 1000 give a factor of 2, so the weights become 400
        /// and 600. The scale column is not changed.
        /// </summary>
        private void LTFbAdjust_Click(object sender, EventArgs e)
        {
            double subtotal = ICEAPI.GetWeight(tbMixTotal.Text);
            double total = 0;

            for (int i = 0; i < dg.Rows.Count; i++)
            {
                total += ICEAPI.GetWeight(dg.Rows[i].Cells[1].Value.ToString());
            }
            double target = subtotal / total;

            for (int i = 0; i < dg.Rows.Count; i++)
            {
                double weight = ICEAPI.GetWeight(dg.Rows[i].Cells[1].Value.ToString());
                weight *= target;
                dg.Rows[i].Cells[1].Value = weight.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);
            }
        }

        private void LTFlCavitiesPerMould_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Takes the first selected row's weight and base scale, plus the mould and cavity counts,
        /// and lets MouldScaleForm change all four by ref. The results are written back only when
        /// that dialog returns true.
        /// </summary>
        private void bAdjust_Click(object sender, EventArgs e)
        {
            panel1.Focus();
            if (dg.SelectedCells.Count <= 0)
            {
                return;
            }

            int ri = dg.SelectedCells[0].RowIndex;

            if (ri < 0 )
            {
                return;
            }

            double scale = ICEAPI.GetWeight(dg.Rows[ri].Cells[1].Value.ToString());
            double base_scale = ICEAPI.GetWeight(dg.Rows[ri].Cells[2].Value.ToString());

            double moulds = ICEAPI.GetWeight(tbMould1.Text);
            double cavities = ICEAPI.GetWeight(tbMould2.Text);

            if (MouldScaleForm.Apply(ref moulds, ref cavities, ref scale, ref base_scale))
            {
                tbMould1.Text = moulds.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);
                tbMould2.Text = cavities.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);

                dg.Rows[ri].Cells[1].Value = scale.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);
                dg.Rows[ri].Cells[2].Value = base_scale.ToString("F8", CultureInfo.InvariantCulture);
            }
        }

        private void tbMould_Validating(object sender, CancelEventArgs e)
        {
            // Both mould boxes share this handler.
            ICEAPI.CheckIsNumeric(sender, e, null, null);
        }

        private void LTFbOpenMix_Click(object sender, EventArgs e)
        {
            panel1.Focus();
            if (dg.SelectedCells.Count <= 0)
            {
                return;
            }

            double moulds = ICEAPI.GetWeight(tbMould1.Text);
            double cavities = ICEAPI.GetWeight(tbMould2.Text);

            OpenRecipes.Clear();

            foreach (DataGridViewRow ing in dg.Rows)
            {
                if (ing.Cells[0].Selected)
                {
                    var rec = new Recipe2(ing.Tag as Recipe2);
                    double scale = ICEAPI.GetWeight(ing.Cells[1].Value.ToString());
                    double base_scale = ICEAPI.GetWeight(ing.Cells[2].Value.ToString());

                    // The batch size is moulds × cavities × weight × scale. For example, 2 moulds,
                    // 12 cavities, weight 100 and scale 0.5 give 1200, which the copied recipe is
                    // balanced to before it opens.
                    double total = moulds * cavities * scale * base_scale;
                    rec.BalanceWeight(total, -1);

                    OpenRecipes.Add(rec);
                }
            }
            foreach (var x in OpenRecipes)
            {
                ICCForm.MainForm.OpenRecipe(x.ToRecipe()); // a tab each (the Recipe2 overload replaces the current tab when IDs are -1)
            }
        }
    }
}
