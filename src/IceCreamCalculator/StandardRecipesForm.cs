/*
 * Shows a dialog for choosing a starting recipe. Index 0 is a blank placeholder, followed by the
 * recipes flagged as standard in the InputRecipes table and found in ICCForm.Recipes. Recipes can
 * be added from the recipe database, removed, or pasted from the clipboard. Closing the form by
 * any button rewrites the standard flags from the list. Apply returns a copy of the chosen recipe,
 * or null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using System.ComponentModel;
using Recipe = IceCreamCalculator.Recipe;

namespace IceCreamCalculator
{
    public class StandardRecipesForm : Form
    {
        Recipe rs;

        private System.ComponentModel.IContainer components = null;
        private ListBox listBox;
        private Panel panel1;
        private Button btCancel;
        private Button btOk;
        private Button btRemove;
        private Button btCopy;
        private Button btPaste;

        public StandardRecipesForm()
        {
            InitializeComponent();
            Translator.TranslateControl(this);
        }

        /// <summary>
        /// The returned copy gets ID -1 and NeedSave false. The result is null on Cancel, or when
        /// no recipe was chosen.
        /// </summary>
        public static Recipe Apply()
        {
            using (StandardRecipesForm srf = new StandardRecipesForm())
            {
                if (srf.ShowDialog() == DialogResult.OK)
                {
                    if (srf.rs != null)
                    {
                        return new Recipe(srf.rs) { ID = -1,
                            NeedSave = false};
                    }
                }
            }
            return null;
        }

        private void StandardRecipesForm_Load(object sender, EventArgs e)
        {
            // The placeholder is always inserted first and selected, so pressing OK without a
            // choice yields a new blank recipe.
            listBox.Items.Clear();
            Recipe r = new Recipe();
            r.Name = LTF.Empty;
            listBox.Items.Add(r);
            foreach (Recipe rr in standardRecipes)
            {
                listBox.Items.Add(rr);
            }
            listBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Queries the database on every read. The standard IDs are read in ID order, and only IDs
        /// present in ICCForm.Recipes are returned, each as a copy.
        /// </summary>
        List<Recipe> standardRecipes
        {
            get
            {
                List<Recipe> res = new List<Recipe>();
                string connectionString = ICEAPI.ConnectionString();
                using (var connection = new SQLiteConnection("Data Source=" + connectionString))
                {
                    try
                    {
                        connection.Open();
#pragma warning disable IDE1006 // Naming Styles
                        string sql = "select * from InputRecipes where isStandard=1 order by ID";
#pragma warning restore IDE1006 // Naming Styles
                        SQLiteCommand cmd = connection.CreateCommand();
                        cmd.CommandText = sql;
                        SQLiteDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            int recipeId = Convert.ToInt32(reader["ID"]);
                            if (ICCForm.Recipes.ContainsKey(recipeId))
                            {
                                res.Add(new Recipe(ICCForm.Recipes[recipeId]));
                            }
                        }
                    }
                    finally
                    {
                        connection.Close();
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Runs before the dialog closes through btOk's DialogResult. The chosen recipe is copied
        /// under the Noname name, and the placeholder at index 0 is replaced by a new blank recipe.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            rs = new Recipe(listBox.SelectedItem as Recipe);
            rs.Name = LTF.Noname;
            if (rs == null || listBox.SelectedIndex == 0)
            {
                rs = new Recipe();
            }
        }

        /// <summary>
        /// Same choice as btOk_Click, but also sets DialogResult so the double-click closes the
        /// dialog.
        /// </summary>
        private void listBox_DoubleClick(object sender, EventArgs e)
        {
            rs = new Recipe(listBox.SelectedItem as Recipe);
            rs.Name = LTF.Noname;
            if (rs == null || listBox.SelectedIndex == 0)
            {
                rs = new Recipe();
            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Appends every recipe picked in RecipeDBForm and selects the first one added.
        /// </summary>
        private void btCopy_Click(object sender, EventArgs e)
        {
            List<Recipe> rl = RecipeDBForm.Apply(true);
            if ((rl != null) && (rl.Count > 0))
            {
                int add = -1;
                foreach (Recipe r in rl)
                {
                    int num = listBox.Items.Add(r);
                    if (add < 0)
                    {
                        add = num;
                    }
                }
                if (add >= 0)
                {
                    listBox.SelectedIndex = add;
                }
            }
        }

        private void btRemove_Click(object sender, EventArgs e)
        {
            // Also returns on -1 (nothing selected), and keeps the placeholder at index 0 from
            // being removed.
            if (listBox.SelectedIndex <= 0)
            {
                return;
            }
            int old = listBox.SelectedIndex;
            listBox.Items.RemoveAt(old);
            // After removing the last entry the selection moves up. With 4 items, removing index 3
            // leaves 3 items and selects index 2.
            if (old >= listBox.Items.Count) old--;
            listBox.SelectedIndex = old;
        }

        private void StandardRecipesForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            ICEAPI.ProcessStart(STR.standardRecipes, STR.empty);
        }

        /// <summary>
        /// Clears every standard flag first, then sets it again for each listed recipe with a
        /// non-negative ID. This makes the list the full set of standard recipes, and it runs
        /// whether the dialog closed with OK or Cancel.
        /// </summary>
        private void StandardRecipesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            string connectionString = ICEAPI.ConnectionString();
            using (var connection = new SQLiteConnection("Data Source=" + connectionString))
            {
                try
                {
                    connection.Open();
#pragma warning disable IDE1006 // Naming Styles
                    string sql = "update InputRecipes set isStandard=0 " + 
                        "where isStandard=1";
#pragma warning restore IDE1006 // Naming Styles
                    SQLiteCommand cmd = connection.CreateCommand();
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    // Starts at 1 to skip the placeholder.
                    for (int i = 1; i < listBox.Items.Count; i++)
                    {
                        Recipe r = listBox.Items[i] as Recipe;
                        if ((r != null) && (r.ID >= 0))
                        {
                            cmd.CommandText =
                                "update InputRecipes set isStandard=1 " +
                                "where ID = @id";
                            // The one command object is reused, so the previous @id parameter must
                            // be cleared first.
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(new SQLiteParameter("@id", r.ID));
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// A decoded recipe becomes the result as is, without the Noname rename. It closes the
        /// dialog with OK, and Apply still copies it with ID -1. An empty clipboard or an
        /// undecodable text only shows a message.
        /// </summary>
        private void btPaste_Click(object sender, EventArgs e)
        {
            string clipText = Clipboard.GetText();
            if (string.IsNullOrEmpty(clipText))
            {
                MessageBox.Show(STR.needToCopyIngredients);
            }
            else
            {
                Recipe r = base64.DecodeRecipe(clipText);
                if (r != null)
                {
                    rs = r;
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(STR.needToCopyIngredients2);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StandardRecipesForm));
            listBox = new ListBox();
            panel1 = new Panel();
            btPaste = new Button();
            btRemove = new Button();
            btCancel = new Button();
            btCopy = new Button();
            btOk = new Button();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // listBox
            // 
            resources.ApplyResources(listBox, STR.listBox);
            listBox.FormattingEnabled = true;
            listBox.Name = STR.listBox;
            listBox.DoubleClick += new EventHandler(listBox_DoubleClick);
            // 
            // panel1
            // 
            panel1.Controls.Add(btPaste);
            panel1.Controls.Add(btRemove);
            panel1.Controls.Add(btCancel);
            panel1.Controls.Add(btCopy);
            panel1.Controls.Add(btOk);
            resources.ApplyResources(panel1, STR.panel1);
            panel1.Name = STR.panel1;
            // 
            // btPaste
            // 
            resources.ApplyResources(btPaste, STR.btPaste);
            btPaste.Name = STR.btPaste;
            btPaste.UseVisualStyleBackColor = true;
            btPaste.Click += new EventHandler(btPaste_Click);
            // 
            // btRemove
            // 
            btRemove.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(btRemove, STR.btRemove);
            btRemove.Name = STR.btRemove;
            btRemove.UseVisualStyleBackColor = true;
            btRemove.Click += new EventHandler(btRemove_Click);
            // 
            // btCancel
            // 
            resources.ApplyResources(btCancel, STR.btCancel);
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Name = STR.btCancel;
            btCancel.UseVisualStyleBackColor = true;
            // 
            // btCopy
            // 
            btCopy.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(btCopy, STR.btCopy);
            btCopy.Name = STR.btCopy;
            btCopy.UseVisualStyleBackColor = true;
            btCopy.Click += new EventHandler(btCopy_Click);
            // 
            // btOk
            // 
            resources.ApplyResources(btOk, STR.btOk);
            btOk.DialogResult = DialogResult.OK;
            btOk.Name = STR.btOk;
            btOk.UseVisualStyleBackColor = true;
            btOk.Click += new EventHandler(btOk_Click);
            // 
            // StandardRecipesForm
            // 
            AcceptButton = btOk;
            resources.ApplyResources(this, STR.dollarThis);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btCancel;
            Controls.Add(listBox);
            Controls.Add(panel1);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = STR.StandardRecipesForm;
            HelpButtonClicked += new CancelEventHandler(StandardRecipesForm_HelpButtonClicked);
            FormClosing += new FormClosingEventHandler(StandardRecipesForm_FormClosing);
            Load += new EventHandler(StandardRecipesForm_Load);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
