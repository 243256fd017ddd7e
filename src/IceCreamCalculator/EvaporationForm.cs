/*
 * Works out a recipe's evaporation from the weight it has after cooking. The share lost is 1 minus
 * the final weight over the recipe's weight. It is shown live as the box changes and stored into
 * the recipe's Evaporation only on OK.
 */
using System.Globalization;

namespace IceCreamCalculator
{
    // the evaporation calculator: the weight of the mix after cooking gives the share of it that evaporated
    public class EvaporationForm : Form
    {
        readonly Recipe recipe;
        readonly TextBox finalWeightBox = new TextBox { Location = new Point(200, 40), Width = 80 };
        readonly Label evaporationLabel = new Label { Location = new Point(12, 72), AutoSize = true };

        public EvaporationForm(Recipe r)
        {
            recipe = r;
            Text = LTF.EvaporationCalculator;
            ClientSize = new Size(300, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK, Location = new Point(124, 104) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(208, 104) };
            Controls.AddRange(new Control[]
            {
                new Label { Text = LTF.Weight + ": " + r.Weight().ToString("0.##", CultureInfo.InvariantCulture) + " g", Location = new Point(12, 14), AutoSize = true },
                new Label { Text = "Final weight after evaporation (g)", Location = new Point(12, 43), AutoSize = true },
                finalWeightBox, evaporationLabel, ok, cancel
            });
            AcceptButton = ok;
            CancelButton = cancel;
            // Starts from the current value: 1000 g with an evaporation of 0.05 shows 950.
            finalWeightBox.Text = (r.Weight() * (1 - r.Evaporation)).ToString("0.##", CultureInfo.InvariantCulture);
            // The final weight may range from 0 to the recipe's weight, that is, evaporation from
            // 100 % down to 0 %.
            finalWeightBox.Validating += (s, e) => ICEAPI.ValidateNumber(s, e, 0, recipe.Weight());
            finalWeightBox.TextChanged += (s, e) => evaporationLabel.Text = LTF.Evaporation + ": " + (100 * Evaporation).ToString("0.##", CultureInfo.InvariantCulture) + " %";
            // Set once here as well, since the text above was set before the TextChanged handler
            // was added.
            evaporationLabel.Text = LTF.Evaporation + ": " + (100 * Evaporation).ToString("0.##", CultureInfo.InvariantCulture) + " %";
            Translator.TranslateControl(this);
        }

        /// <summary>
        /// Read from the box each time: 1000 g with 900 typed gives 1 - 0.9 = 0.1, shown as 10 %.
        /// </summary>
        double Evaporation => 1 - ICEAPI.GetWeight(finalWeightBox.Text) / recipe.Weight();

        public static bool Apply(Recipe r)
        {
            using (var f = new EvaporationForm(r))
            {
                if (f.ShowDialog() != DialogResult.OK)
                    return false;
                // Stored as a share, not a percent.
                r.Evaporation = f.Evaporation;
                return true;
            }
        }
    }
}
