/*
 * Shows a base recipe beside other recipes on two tabs of a modal dialog. The constructor puts the
 * base at index 0 of the caller's list, and Form_Load relies on that order. The first grid gets a
 * column for every recipe, the base included, with one row per distinct ingredient ID and a
 * closing total-weight row. The second grid skips index 0, applies the base to a new Recipe built
 * from each other recipe, and shows the resulting weights and the first ingredient's percentage
 * share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public partial class CreateBaseForm : Form
    {
        /// <summary>
        /// This is the caller's own list object, so the insertion in the constructor is visible
        /// outside the form too.
        /// </summary>
        List<Recipe> recipes;
        Recipe baseRecipe;

        #region Public methods

        public CreateBaseForm(List<Recipe> recipes, Recipe rec)
        {
            InitializeComponent();

            this.recipes = recipes;
            this.baseRecipe = rec;
            // Index 0 now holds the base, which is why the second grid's loop in Form_Load starts
            // at 1.
            this.recipes.Insert(0, rec);
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK, which cmdOk sets through its
        /// DialogResult.
        /// </summary>
        public static bool Apply(List<Recipe> recipes, Recipe rec)
        {
            if (new CreateBaseForm(recipes, rec).ShowDialog() == DialogResult.OK)
                return true;

            return false;
        }

        #endregion

        #region Private methods

        private void Form_Load(object sender, EventArgs e)
        {
            foreach (Recipe rec in recipes)
                dgvMix.Columns.Add(rec.Name, rec.Name);

            // Maps ingredient ID to display name; when an ID appears in several recipes, the name
            // from the first recipe in list order, the base, is kept.
            Dictionary<int, string> d = [];

            foreach (Recipe rec in recipes)

                foreach (Ingredient si in rec.Ingredients)

                    if (!d.ContainsKey(si.ID))
                        d.Add(si.ID, si.Name);

            // Maps ingredient ID to its row index in dgvMix; the second grid reuses these indices
            // shifted by one.
            Dictionary<int, int> d1 = [];

            foreach (var v in d)
            {
                var index = dgvMix.Rows.Add([v.Value]);
                d1.Add(v.Key, index);
            }

            // Added after every ingredient row so it is the last row, which the total-weight loop
            // addresses as Rows.Count - 1.
            dgvMix.Rows.Add([Translator.TotalMix()]);

            foreach (Recipe rec in recipes)
                foreach (Ingredient si in rec.Ingredients)
                    dgvMix.Rows[d1[si.ID]].Cells[rec.Name].Value = si.WeightStr;

            // total weight

            foreach (Recipe rec in recipes)
                dgvMix.Rows[dgvMix.Rows.Count - 1].Cells[rec.Name].Value =
                    rec.WeightStr(1);

            List<Recipe> fatRecipes = [];

            // ApplyBase runs on a new Recipe built from each entry rather than on the list entry
            // itself.
            for (int i = 1; i < recipes.Count; i++)
            {
                dgvFat.Columns.Add(recipes[i].Name, recipes[i].Name);
                Recipe recipe = new(recipes[i]);
                recipe.ApplyBase(baseRecipe, out var th);
                fatRecipes.Add(recipe);
            }

            dgvFat.Rows.Add(Translator.SfTitle());

            foreach (var v in d)
            {
                dgvFat.Rows.Add([v.Value]);
            }

            dgvFat.Rows.Add(Translator.WeightAndPercent());

            foreach (Recipe rec in fatRecipes)
            {
                // The first ingredient goes in the title row, not an ingredient row; wf keeps its
                // weight while w sums all weights. Example: 200, then 300 and 500, gives w 1000
                // and 20 percent in the last row.
                var w = rec.Ingredients[0].Weight;
                var wf = w;

                dgvFat.Rows[0].Cells[rec.Name].Value =
                    rec.Ingredients[0].WeightStr;

                for (int i = 1; i < rec.Ingredients.Count; i++)
                {
                    Ingredient si = rec.Ingredients[i];
                    w += si.Weight;

                    // Shifted by one because row 0 of this grid is the title row, which dgvMix
                    // lacks.
                    dgvFat.Rows[d1[si.ID] + 1].
                        Cells[rec.Name].Value = si.WeightStr;
                }

                dgvFat.Rows[dgvFat.Rows.Count - 1].
                    Cells[rec.Name].Value = ((100 * wf) / w).
                    ToString(Translator.Perc()) + Translator.Percent();
            }

            dgvMix.AutoResizeColumns();
            dgvFat.AutoResizeColumns();
        }

        private void Form_HelpButtonClicked(object? sender,
            CancelEventArgs e)
        {
            e.Cancel = true;
            ICEAPI.ProcessStart(Misc.helpCreateMixBase, Translator.Empty());
        }

        #endregion
    }
}
