/*
 * Shows a dialog that edits a recipe's name, note and the weights of its ingredients and add-ins,
 * listed in one grid with ingredients first. Each row's Tag holds the recipe's own Ingredient
 * object. On OK only, Apply writes the name and note back and sets each row's parsed weight
 * straight onto that object. A weight text for which GetWeight returns false leaves that
 * ingredient's weight as it was.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // a recipe's name, note and the weights of its ingredients and add-ins
  public class EditRecipeForm : Form
  {
    TextBox nameBox = new TextBox { Location = new Point(80, 12), Width = 380, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
    TextBox infoBox = new TextBox { Location = new Point(80, 40), Width = 380, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
    /// <summary>
    /// Rows can't be added or deleted, so row k always matches items[k], which Apply's loop depends
    /// on.
    /// </summary>
    DataGridView grid = new DataGridView { Location = new Point(12, 70), Size = new Size(448, 250), AllowUserToAddRows = false, AllowUserToDeleteRows = false,
      RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom };
    List<Ingredient> items;

    public EditRecipeForm(Recipe r)
    {
      Text = LTF.Edit + ": " + r.Name;
      MinimizeBox = ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(472, 366);
      nameBox.Text = r.Name;
      infoBox.Text = r.Info;
      grid.Columns.Add("name", LTF.Ingredient);
      grid.Columns.Add("weight", LTF.Weight);
      grid.Columns[0].ReadOnly = true;
      // A new list over the same Ingredient objects, so changing a tagged object changes the
      // recipe.
      items = r.Ingredients.Concat(r.AddIns).ToList();
      // Weights are written with ICEAPI.DoubleToStrFormat in the invariant culture.
      foreach (Ingredient i in items) grid.Rows[grid.Rows.Add(i.Name, i.Weight.ToString(ICEAPI.DoubleToStrFormat, CultureInfo.InvariantCulture))].Tag = i;
      Button ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK, Location = new Point(304, 332), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
      Button cancel = new Button { Text = Translator._("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(385, 332), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
      Controls.AddRange(new Control[] { new Label { Text = LTF.Name, Location = new Point(12, 15), AutoSize = true }, nameBox,
        new Label { Text = LTF.Info, Location = new Point(12, 43), AutoSize = true }, infoBox, grid, ok, cancel });
      AcceptButton = ok;
      CancelButton = cancel;
    }

    public static bool Apply(Recipe r)
    {
      using (var f = new EditRecipeForm(r))
      {
        if (f.ShowDialog() != DialogResult.OK) return false;
        r.Name = f.nameBox.Text;
        r.Info = f.infoBox.Text;
        for (int k = 0; k < f.items.Count; k++)
          if (ICEAPI.GetWeight(f.grid.Rows[k].Cells[1].Value?.ToString(), out double w)) ((Ingredient)f.grid.Rows[k].Tag).Weight = w;
        return true;
      }
    }
  }
}
