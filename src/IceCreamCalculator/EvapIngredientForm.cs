/*
 * Asks how many percent of an ingredient's weight boil off and turns the answer into a new
 * ingredient. Evaporate works on 1 g: it sets the weight after cooking and the water left, then
 * lets ScaleWithFinal scale the rest to that. It then reuses a stored ingredient of the same name
 * or saves the result. Apply returns null on Cancel and reports the check box through NeedProd.
 */
using System.Globalization;

namespace IceCreamCalculator
{
    // "Evaporate ingredient": the ingredient boiled down by a share of its weight (water only), kept as a new ingredient
    public class EvapIngredientForm : Form
    {
        readonly Ingredient ingredient;
        readonly TextBox evaporationBox = new TextBox { Location = new Point(200, 40), Width = 80, Text = "10" };
        readonly CheckBox producedWeightBox = new CheckBox { Text = "Use the weight after evaporation", Location = new Point(12, 72), AutoSize = true };

        public EvapIngredientForm(Ingredient ing)
        {
            ingredient = ing;
            Text = LTF.EvaporateIngredient;
            ClientSize = new Size(300, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK, Location = new Point(124, 104) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(208, 104) };
            Controls.AddRange(new Control[]
            {
                new Label { Text = ing.Name + ", " + LTF.Water + " " + ing.Water.ValStr + " %", Location = new Point(12, 14), AutoSize = true },
                new Label { Text = LTF.Evaporation + " (% of the weight)", Location = new Point(12, 43), AutoSize = true },
                evaporationBox, producedWeightBox, ok, cancel
            });
            AcceptButton = ok;
            CancelButton = cancel;
            // no more than its water can evaporate
            evaporationBox.Validating += (s, e) => ICEAPI.ValidateNumber(s, e, 0, 100 * ingredient.Water.Val);
            Translator.TranslateControl(this);
        }

        // the ingredient after the share e of its weight evaporated: per gram richer in all but water
        public static Ingredient Evaporate(Ingredient ing, double e)
        {
            var n = new Ingredient(ing);
            // The share goes into the name as a percent with up to two decimals, so e = 0.125
            // shows as 12.5%.
            n.Name = n.NameUntranslated = ing.Name + " (" + LTF.Evaporation + " " + (100 * e).ToString("0.##", CultureInfo.InvariantCulture) + "%)";
            // For e = 0.1 and 87 % water, 1 g becomes 0.9 g holding 0.77 g of water.
            n.Weight = 1;
            n.FinalWeight = 1 - e;
            n.FinalWater = ing.Water.Val - e;
            n.ScaleWithFinal();
            // A stored ingredient of that name is taken as stored, not recomputed, so evaporating
            // by the same share again adds no duplicate.
            var stored = global::A.DataStore.IngredientsById.Values.FirstOrDefault(x => x.Name == n.Name);
            if (stored != null)
                n = new Ingredient(stored);
            else
            {
                // The copy carries ing's ID; it is set to -1 before saving.
                n.ID = -1;
                n.Save();
            }
            // The result is scaled back to the amount used: 200 g at e = 0.1 gives 180 g.
            n.Weight = ing.Weight * (1 - e);
            return n;
        }

        public static Ingredient Apply(Ingredient ing, out bool NeedProd)
        {
            NeedProd = false;
            using (var f = new EvapIngredientForm(ing))
            {
                if (f.ShowDialog() != DialogResult.OK)
                    return null;
                NeedProd = f.producedWeightBox.Checked;
                return Evaporate(ing, ICEAPI.GetWeight(f.evaporationBox.Text) / 100);
            }
        }
    }
}
