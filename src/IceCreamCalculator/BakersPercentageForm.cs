/*
 * Shows each ingredient's weight as a percentage of the first ingredient's weight in a read-only
 * grid. The constructor builds a normalized copy in which the first ingredient stays first and the
 * rest are sorted heaviest first. The checkbox switches the grid between the original recipe and
 * that copy, and ShowPercents rebuilds all rows each time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using static IceCreamCalculator.ICEAPI;

namespace IceCreamCalculator
{
    public partial class BakersPercentageForm : Form
    {
        Recipe orig;
        Recipe copy = null!;

        public BakersPercentageForm(Recipe r)
        {
            InitializeComponent();
            Translator.TranslateControl(this);
            this.orig = r;
            this.copy = new Recipe(r);
            this.copy.Normalize();
            var ings = new List<Ingredient>();
            // Needs at least one ingredient; index 0 is the reference weight.
            double normalize_weight = copy.Ingredients[0].Weight;
            for (int i = 1; i < copy.Ingredients.Count; i++)
                ings.Add(copy.Ingredients[i]);
            // Every ratio shares the same divisor, so with a positive reference this orders by
            // weight, largest first.
            ings.Sort(delegate (Ingredient a, Ingredient b)
            {
                double r1 = 100f * a.Weight / normalize_weight;
                double r2 = 100f * b.Weight / normalize_weight;
                return r2.CompareTo(r1);
            });
            ings.Insert(0, copy.Ingredients[0]);
            copy.Ingredients = ings;
        }

        [Obsolete]
        public static void Apply(Recipe2 r)
        {
        }

        public static void Apply(Recipe r)
        {
            using (var baker = new BakersPercentageForm(r))
                baker.ShowDialog();
        }

        private void BakersPercentageForm_Load(object? sender, EventArgs e)
        {
            ShowPercents();
        }

        private void ShowPercents()
        {
            var r = orig;
            if (checkBoxNormalize.Checked) r = copy;
            dataGridView.Rows.Clear();
            double normalize_weight = r.Ingredients[0].Weight;
            foreach (var i in r.Ingredients)
            {
                // Example: a reference of 500 g and an ingredient of 125 g give 25.00%; the
                // reference row shows 100.00% whenever its weight is nonzero.
                double value = 100f * i.Weight / normalize_weight;
                dataGridView.Rows.Add(new[] { i.Name, i.WeightStr + NonEditableMenuString, value.ToString("0.00", CultureInfo.InvariantCulture) + "%" });
            }
        }

        private void checkBoxNormalize_CheckedChanged(object? sender, EventArgs e)
        {
            ShowPercents();
        }

        private void BakersPercentageForm_HelpButtonClicked(object? sender, CancelEventArgs e)
        {
            e.Cancel = true;
            ICEAPI.ProcessStart(BakersPercentageForm_HelpURL, "");
        }
    }
}
