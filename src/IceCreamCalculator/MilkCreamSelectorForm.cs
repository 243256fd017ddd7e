/*
 * Lets the user pick two different ingredients of a recipe, one as milk and one as cream, with
 * both lists preselected by the IsMilk and IsCream tests below. Apply returns them through out
 * parameters. Both stay null and the result is false when the dialog is cancelled, either list has
 * no selection, or the same ingredient is chosen twice.
 */
namespace IceCreamCalculator
{
    // which of the recipe's ingredients are the milk and the cream that the Pearson square rebalances
    public class MilkCreamSelectorForm : Form
    {
        readonly ComboBox milkBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 12), Width = 250 };
        readonly ComboBox creamBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 44), Width = 250 };

        public MilkCreamSelectorForm(Recipe r)
        {
            Text = LTF.Milk + " / " + LTF.Cream;
            ClientSize = new Size(352, 112);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK, Location = new Point(184, 78) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(265, 78) };
            Controls.AddRange(new Control[]
            {
                new Label { Text = LTF.Milk, Location = new Point(12, 15), AutoSize = true }, milkBox,
                new Label { Text = LTF.Cream, Location = new Point(12, 47), AutoSize = true }, creamBox, ok, cancel
            });
            AcceptButton = ok;
            CancelButton = cancel;
            foreach (var i in r.Ingredients)
            {
                milkBox.Items.Add(i);
                creamBox.Items.Add(i);
            }
            // Both lists hold the recipe's ingredients in order, so a list index is also an index
            // into r.Ingredients; FindIndex takes the first match, or -1 for none.
            milkBox.SelectedIndex = r.Ingredients.FindIndex(i => i.IsMilk());
            creamBox.SelectedIndex = r.Ingredients.FindIndex(i => i.IsCream());
            Translator.TranslateControl(this);
        }

        public static bool Apply(Recipe r, out Ingredient milk, out Ingredient cream)
        {
            milk = cream = null;
            using (var f = new MilkCreamSelectorForm(r))
            {
                if (f.ShowDialog() != DialogResult.OK || f.milkBox.SelectedIndex < 0 || f.creamBox.SelectedIndex < 0 || f.milkBox.SelectedIndex == f.creamBox.SelectedIndex)
                    return false;
                milk = r.Ingredients[f.milkBox.SelectedIndex];
                cream = r.Ingredients[f.creamBox.SelectedIndex];
                return true;
            }
        }
    }

    // liquid milk (up to 10% milk fat) and cream (10% milk fat or more, not butter), as the Pearson square offers them
    public static class MilkCream
    {
        /// <summary>
        /// Values are fractions: MSNF 0.09, milk fat 0.035 and water 0.87 pass as milk; milk fat
        /// 0.35 with water 0.58 passes as cream, and water at or below 0.3 never counts as cream.
        /// </summary>
        public static bool IsMilk(this Ingredient i) => i.MSNF.Val > 0 && i.MilkFat.Val < 0.1 && i.Water.Val > 0.8;
        public static bool IsCream(this Ingredient i) => i.MilkFat.Val >= 0.1 && i.Water.Val > 0.3;
    }
}
