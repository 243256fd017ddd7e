/*
 * Shows, for each non-add-in ingredient of a wizard recipe, a drop-down of all known ingredients
 * sorted by name, preset to the one whose ID equals its current id. On OK, Apply writes the chosen
 * ingredient's ID into each WizIngredient. The form's height grows with the number of rows.
 */
namespace IceCreamCalculator
{
    // the recipe wizard's ingredients mapped onto the user's ingredients: sets each WizIngredient.id
    public class MapIngredients : Form
    {
        readonly List<WizIngredient> items;
        readonly List<ComboBox> boxes = new List<ComboBox>();

        public MapIngredients(WizRecipe r)
        {
            // Add-ins get no row and keep their id; boxes[k] always belongs to items[k].
            items = r.Ingredients.Where(i => !i.AddIn).ToList();
            var all = global::A.DataStore.IngredientsById.Values.OrderBy(i => i.Name).ToList();
            Text = LTF.Ingredients + (r.Name == "" ? "" : ": " + r.Name);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            for (int k = 0; k < items.Count; k++)
            {
                var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(220, 12 + 30 * k), Width = 260 };
                box.Items.AddRange(all.ToArray());
                // FindIndex returns -1 when no ingredient has that ID, which leaves the box
                // without a selection.
                box.SelectedIndex = all.FindIndex(i => i.ID == items[k].id);
                boxes.Add(box);
                Controls.Add(new Label { Text = items[k].Name, Location = new Point(12, 15 + 30 * k), AutoSize = true });
                Controls.Add(box);
            }
            // Rows are 30 units apart, so three rows put the buttons at y 110 and make the client
            // area 144 high.
            int y = 20 + 30 * items.Count;
            var ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK, Location = new Point(324, y) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(405, y) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(492, y + 34);
            Translator.TranslateControl(this);
        }

        public static bool Apply(WizRecipe r)
        {
            using (var f = new MapIngredients(r))
            {
                if (f.ShowDialog() != DialogResult.OK)
                    return false;
                for (int k = 0; k < f.items.Count; k++)
                    if (f.boxes[k].SelectedItem is Ingredient i)
                        f.items[k].id = i.ID;
                return true;
            }
        }
    }
}
