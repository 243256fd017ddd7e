/*
 * Edits the ratio of a set of recipe ingredients in a grid while keeping their summed weight
 * fixed. Only the part column is editable. Each accepted edit rescales all weights to the new
 * parts, writes them back to the grid and passes the list to the apply callback at once, so OK and
 * Cancel differ only in Apply's return value.
 */
using System.Globalization;

namespace IceCreamCalculator
{
  // sets the ratio of the selected ingredients, keeping their total weight; each change is applied (apply) so the recipe shows it;
  // percent: the parts start as % of the total, else as the weights
  public class RatioForm : Form
  {
    readonly List<Ingredient2> ings;
    readonly Action<List<Ingredient2>> apply;
    /// <summary>
    /// The weight sum at opening, which every rescale keeps.
    /// </summary>
    readonly double total;
    readonly DataGridView grid = new DataGridView
    {
      Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
      AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
    };

    RatioForm(List<Ingredient2> ingredients, Action<List<Ingredient2>> apply, bool percent)
    {
      ings = ingredients;
      this.apply = apply;
      total = ings.Sum(i => i.Weight);
      Text = "Ratio";
      // Height grows by 24 per row up to 14 ingredients; past that the grid scrolls.
      ClientSize = new Size(420, 60 + 24 * Math.Min(ings.Count + 2, 16));
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = ShowInTaskbar = false;
      grid.Columns.Add("Name", LTF.Ingredient);
      grid.Columns.Add("Part", percent ? "%" : "Part");
      grid.Columns.Add("Weight", LTF.Weight);
      grid.Columns[0].ReadOnly = grid.Columns[2].ReadOnly = true;
      foreach (var i in ings)
      {
        // With percent, weights 100 and 300 of a 400 total show as 25 and 75; with a zero total
        // the raw weights show.
        double part = percent && total > 0 ? 100 * i.Weight / total : i.Weight;
        grid.Rows.Add(i.Name, part.ToString("0.##", CultureInfo.InvariantCulture), i.Weight.ToString("0.##", CultureInfo.InvariantCulture));
      }
      // A part that does not parse or is negative is refused, and the cell stays in edit.
      grid.CellValidating += (s, e) => { if (e.ColumnIndex == 1) e.Cancel = !ICEAPI.GetWeight(e.FormattedValue.ToString(), out double v) || v < 0; };
      grid.CellValueChanged += (s, e) => { if (e.ColumnIndex == 1) SetWeights(); };
      var ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
      buttons.Controls.AddRange(new Control[] { cancel, ok });
      Controls.Add(grid);
      Controls.Add(buttons);
      AcceptButton = ok;
      CancelButton = cancel;
      Translator.TranslateControl(this);
    }

    void SetWeights()
    {
      // Example: total 300 and parts 1 and 2 give sum 3, so the weights become 100 and 200; parts
      // need not add up to 100 even in percent mode. All-zero parts leave the weights and the
      // recipe untouched.
      double[] parts = grid.Rows.Cast<DataGridViewRow>().Select(r => ICEAPI.GetWeight(r.Cells[1].Value?.ToString())).ToArray();
      double sum = parts.Sum();
      if (sum <= 0) return;
      for (int k = 0; k < ings.Count; k++)
      {
        ings[k].Weight = total * parts[k] / sum;
        // Writing to the weight column does not re-enter SetWeights, since the handler reacts to
        // column 1 only.
        grid.Rows[k].Cells[2].Value = ings[k].Weight.ToString("0.##", CultureInfo.InvariantCulture);
      }
      apply(ings);
    }

    // false when cancelled: the caller restores the recipe
    public static bool Apply(List<Ingredient2> ingredients, Action<List<Ingredient2>> apply, bool percent)
    {
      using (var f = new RatioForm(ingredients, apply, percent))
        return f.ShowDialog() == DialogResult.OK;
    }
  }
}
