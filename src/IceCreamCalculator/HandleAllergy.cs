/*
 * Lists every allergen name or every sub-ingredient name used by the ingredients in the data
 * store, with how many ingredients use each, and lets the user rename, inspect or delete these
 * names. The constructor's flag picks the mode, and RefreshList rebuilds the dictionary and grid
 * rows from the store through the matching loader. Row tags and the dictionary keys both hold the
 * names, so the click and edit handlers can find the ingredient list behind a row. Renames and
 * deletions write straight into the Ingredient objects, and the grid is then rebuilt or patched to
 * match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class HandleAllergy : Form
    {
        /// <summary>
        /// Maps each displayed name to the ingredients that use it. It is cleared and refilled on
        /// every load, and its keys match the column 0 values and row tags.
        /// </summary>
        Dictionary<string, List<Ingredient>> dict = new Dictionary<string, List<Ingredient>>();
        /// <summary>
        /// True lists allergens and false lists sub-ingredients; every handler branches on this
        /// value.
        /// </summary>
        bool enableAllergy;
        DataGridView dataGridView1;

        public HandleAllergy(bool allergy)
        {
            this.InitializeComponent();
            Translator.TranslateControl(this);

            // The reflected property is found by a string from baa.bgt and set to true on the grid
            // instance.
            enableAllergy = allergy;
            this.dataGridView1.GetType().GetProperty(baa.bgt.ds(),
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic).
                SetValue(this.dataGridView1, true, null);

            if (!allergy)
            {
                this.Text = LTF.HandleIngredients;
            }

            (dataGridView1.Columns[2] as DataGridViewButtonColumn).Text = Translator.GetString(baa.bgt.rD());
            (dataGridView1.Columns[3] as DataGridViewButtonColumn).Text = Translator.GetString(baa.bgt.Vm());
            // Overrides the NotSortable mode InitializeComponent gave the name column, so only
            // that column sorts on header click.
            dataGridView1.Columns[0].SortMode = DataGridViewColumnSortMode.Automatic;
        }

        /// <summary>
        /// Shows the form modally and disposes it when it closes; the caller gets no result because
        /// every change is already written into the ingredients.
        /// </summary>
        public static void Apply(bool allergy)
        {
            using (HandleAllergy form = new HandleAllergy(allergy))
            {
                form.ShowDialog();
            }
        }

        void HandleAllergy_Load(object sender, EventArgs e)
        {
            this.RefreshList();
        }

        void RefreshList()
        {
            if (enableAllergy)
            {
                this.LoadAllergens();
            }
            else
            {
                this.LoadSubIngredients();
            }
        }

        /// <summary>
        /// Skips sub-ingredients whose ID is -2 or lower. An ingredient that lists the same name
        /// twice is added twice and counted twice.
        /// </summary>
        void LoadSubIngredients()
        {
            dict.Clear();
            dataGridView1.Rows.Clear();

            foreach (Ingredient i in global::A.DataStore.IngredientsById.Values)
            {
                foreach (SubIngredientItem si in i.SubIngredients)
                {
                    if (si.ID > -2)
                        AddEntry(si.Name, i);
                }
            }

            foreach (KeyValuePair<string, List<Ingredient>> p in dict)
            {
                // Example: two ingredients that both list "Milk" give the row "Milk" with count
                // "2". The row tag keeps "Milk" as the name before any edit.
                var ix = dataGridView1.Rows.Add(p.Key,
                    p.Value.Count.ToString());
                dataGridView1.Rows[ix].Tag = p.Key;
            }
        }

        /// <summary>
        /// An allergen counts only if at least one of its Contains, Trace or Other flags is set;
        /// allergens with all three cleared are left out.
        /// </summary>
        void LoadAllergens()
        {
            dict.Clear();
            dataGridView1.Rows.Clear();

            foreach (Ingredient i in global::A.DataStore.IngredientsById.Values)
            {
                foreach (AllergenItem s in i.Allergens)
                {
                    if (s.Contains || s.Trace || s.Other)
                        AddEntry(s.Name, i);
                }
            }

            foreach (KeyValuePair<string, List<Ingredient>> p in dict)
            {
                var ix = dataGridView1.Rows.Add(p.Key,
                    p.Value.Count.ToString());
                dataGridView1.Rows[ix].Tag = p.Key;
            }
        }

        /// <summary>
        /// With a null ingredient it only makes sure the key exists with an empty list.
        /// </summary>
        void AddEntry(string name, Ingredient i = null)
        {
            if (!dict.ContainsKey(name))
            {
                dict[name] = new List<Ingredient>();
            }

            if (i != null)
            {
                dict[name].Add(i);
            }
        }

        void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((sender as DataGridView).Columns[e.ColumnIndex]
                is DataGridViewButtonColumn)
            {
                if (e.RowIndex >= 0)
                {
                    // The column is looked up by the same value InitializeComponent gave
                    // columnShow as its Name, so this branch handles the show button.
                    if (e.ColumnIndex == dataGridView1.Columns[baa.bgt.rD()].Index)
                    {
                        string s = dataGridView1.Rows[e.RowIndex].Cells[0].
                            Value.ToString();
                        List<Ingredient> list = dict[s];
                        if (list.Count <= 0)
                        {
                            return;
                        }
                        // Builds a pop-up menu with one item per ingredient using this name and
                        // shows it at the mouse position. Each item carries its Ingredient in Tag
                        // for MenuItem_Click.
                        ContextMenuStrip menuStrip = new ContextMenuStrip();

                        menuStrip.ShowCheckMargin = false;
                        menuStrip.ShowImageMargin = false;
                        foreach (Ingredient i in list)
                        {
                            var item1 = new ToolStripMenuItem(
                                i.Name, null, this.MenuItem_Click);
                            item1.Tag = i;
                            menuStrip.Items.Add(item1);
                        }

                        menuStrip.Show(Cursor.Position);

                        return;
                    }

                    if (e.ColumnIndex ==
                        dataGridView1.Columns[baa.bgt.Vm()].Index)
                    {
                        string s = dataGridView1.Rows[e.RowIndex].Cells[0].
                            Value.ToString();
                        List<Ingredient> list = dict[s];
                        // In allergy mode a name that any ingredient still uses can't be deleted.
                        // In sub-ingredient mode the name is stripped from every ingredient
                        // instead.
                        if (enableAllergy && list.Count > 0)
                        {
                            MessageBox.Show(LTF.YouCanNotDeleteAnItemInUse);
                            return;
                        }

                        // Button2 makes No the default answer.
                        if (MessageBox.Show(LTF.AreYouSureQ, LTF.Delete,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            dataGridView1.Rows.RemoveAt(e.RowIndex);
                            foreach (Ingredient i in list)
                            {
                                // Matching entries are gathered first and removed afterwards, so
                                // SubIngredients isn't changed while it is being enumerated.
                                List<SubIngredientItem> result =
                                    new List<SubIngredientItem>();
                                foreach (SubIngredientItem si in i.SubIngredients)
                                {
                                    if (si.Name == s)
                                    {
                                        result.Add(si);
                                    }
                                }

                                foreach (SubIngredientItem si in result)
                                {
                                    i.SubIngredients.Remove(si);
                                }
                            }

                            // Rebuilds the dictionary and rows from the changed ingredients so
                            // counts and keys match again.
                            this.RefreshList();
                        }
                    }
                }
            }
        }

        void MenuItem_Click(object sender, EventArgs e)
        {
            if (!(sender is ToolStripMenuItem item1))
                return;
            Ingredient i = item1.Tag as Ingredient;
            // The last argument is true in sub-ingredient mode. When the dialog returns true, the
            // list is reloaded to show any edits.
            if (IngredientInfoForm.Apply(
                i.Name,
                i.Allergens,
                i.SubIngredients,
                !enableAllergy))
            {
                this.RefreshList();
            }
        }

        void HandleAllergy_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Runs on CellEndEdit. The row tag holds the name before the edit and the cell holds the
        /// new one. Every matching allergen or sub-ingredient in that name's ingredients is
        /// renamed. If the name didn't change, the same list is just put back under its key.
        /// </summary>
        void dataGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 0) return;

            string from = dataGridView1.Rows[e.RowIndex].Tag as string;
            string to = dataGridView1.Rows[e.RowIndex].Cells[0].Value.ToString();
            dataGridView1.Rows[e.RowIndex].Tag = to;

            List<Ingredient> list = dict[from];

            if (!enableAllergy)
            {
                foreach (Ingredient i in list)
                {
                    foreach (SubIngredientItem si in i.SubIngredients)
                    {
                        if (si.Name == from)
                        {
                            si.Name = to;
                        }
                    }
                }
            }
            else
            {
                foreach (Ingredient i in list)
                {
                    foreach (AllergenItem si in i.Allergens)
                    {
                        if (si.Name == from)
                        {
                            si.Name = to;
                        }
                    }
                }
            }

            // If the new name already exists, the two groups merge. Example: renaming "Nut" (1) to
            // "Nuts" (2) leaves dict["Nuts"] with 3 ingredients, and the edited row is dropped.
            dict.Remove(from);
            if (dict.ContainsKey(to))
            {
                dict[to].AddRange(list);
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    // The edited row also now reads the new name, so it gets the merged count too
                    // just before it is removed.
                    if (dataGridView1.Rows[i].Cells[0].Value.ToString() == to)
                    {
                        dataGridView1.Rows[i].Cells[1].Value =
                            dict[to].Count;
                    }
                }
                // BeginInvoke puts off the row removal until this CellEndEdit handler has
                // returned, so the row isn't removed while the grid is still ending the edit.
                BeginInvoke(new MethodInvoker(() =>
                {
                    dataGridView1.Rows.RemoveAt(e.RowIndex);
                }));
                return;
            }
            dict[to] = list;
        }

        void HandleAllergy_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling stops the default context-help cursor, and a help target from baa.bgt is
            // opened instead.
            e.Cancel = true;
            ICEAPI.ProcessStart(baa.bgt.VN(), baa.bgt.E());
        }

        IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four columns are added in the order name, count, show, delete, and the constructor's
        /// index lookups depend on that order. CellEndEdit is wired to dataGridView1_CellValidated.
        /// The only button is both accept and cancel button and closes the form with Cancel.
        /// </summary>
        void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 =
                new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(
                typeof(HandleAllergy));
            dataGridView1 = new DataGridView();
            this.columnName = new DataGridViewTextBoxColumn();
            this.columnCount = new DataGridViewTextBoxColumn();
            this.columnShow = new DataGridViewButtonColumn();
            this.columnDelete = new DataGridViewButtonColumn();
            this.panel1 = new Panel();
            this.button3 = new Button();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // dataGridView1
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.Azure;
            dataGridViewCellStyle2.Font = new Font(baa.bgt.Do(), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridView1, baa.bgt.gX());
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.columnName,
            this.columnCount,
            this.columnShow,
            this.columnDelete});
            this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = baa.bgt.gX();
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridView1_CellValidated);
            // columnName
            this.columnName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.columnName.Name = baa.bgt.Vn();
            this.columnName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // columnCount
            this.columnCount.Name = baa.bgt.VO();
            this.columnCount.ReadOnly = true;
            this.columnCount.SortMode = DataGridViewColumnSortMode.NotSortable;
            // columnShow
            this.columnShow.Name = baa.bgt.rD();
            this.columnShow.Text = baa.bgt.rD();
            this.columnShow.UseColumnTextForButtonValue = true;
            // columnDelete
            this.columnDelete.Name = baa.bgt.Vm();
            this.columnDelete.Text = baa.bgt.Vm();
            this.columnDelete.UseColumnTextForButtonValue = true;
            // panel1
            this.panel1.Controls.Add(this.button3);
            resources.ApplyResources(this.panel1, baa.bgt.T());
            this.panel1.Name = baa.bgt.T();
            // button3
            resources.ApplyResources(this.button3, baa.bgt.cb());
            this.button3.DialogResult = DialogResult.Cancel;
            this.button3.Name = baa.bgt.cb();
            this.button3.UseVisualStyleBackColor = true;
            // HandleAllergy
            this.AcceptButton = this.button3;
            resources.ApplyResources(this, baa.bgt.u());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button3;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = baa.bgt.Vo();
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new CancelEventHandler(this.HandleAllergy_HelpButtonClicked);
            this.FormClosing += new FormClosingEventHandler(this.HandleAllergy_FormClosing);
            this.Load += new EventHandler(this.HandleAllergy_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// These are the designer-created controls that InitializeComponent assigns.
        /// </summary>
        DataGridViewTextBoxColumn columnName;
        DataGridViewTextBoxColumn columnCount;
        DataGridViewButtonColumn columnShow;
        DataGridViewButtonColumn columnDelete;
        Panel panel1;
        Button button3;
    }
}
