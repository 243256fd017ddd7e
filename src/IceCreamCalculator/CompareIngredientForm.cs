/*
 * Both ingredients' nutrient arrays are listed row by row in a read-only grid, paired by position,
 * and rows whose value texts differ are tinted. Apply only reports whether the Update button
 * closed the dialog; the dialog itself changes neither ingredient.
 */
namespace IceCreamCalculator
{
  // the values of an ingredient beside those of the ingredient database; OK takes the database's
  public class CompareIngredientForm : Form
  {
    CompareIngredientForm(Ingredient local, Ingredient online)
    {
      Text = LTF.Compare + " - " + local.Name;
      ClientSize = new Size(440, 520);
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = ShowInTaskbar = false;
      var grid = new DataGridView
      {
        Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
      };
      grid.Columns.Add("Name", LTF.Name);
      grid.Columns.Add("Local", local.Name);
      grid.Columns.Add("Online", online.Name);
      IngredientItem[] a = local.Nutrients, b = online.Nutrients;
      // The loop runs over the local array's length and indexes the other array with the same k,
      // so both must list the same nutrients in the same order.
      for (int k = 0; k < a.Length; k++)
      {
        int r = grid.Rows.Add(a[k].HeaderName, a[k].ValStr, b[k].ValStr);
        // Values are compared as display text, so two numbers that format alike count as equal.
        if (a[k].ValStr != b[k].ValStr) grid.Rows[r].DefaultCellStyle.BackColor = Color.FromArgb(255, 192, 192);
      }
      var ok = new Button { Text = LTF.Update, DialogResult = DialogResult.OK, AutoSize = true };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
      buttons.Controls.AddRange(new Control[] { cancel, ok });
      Controls.Add(grid);
      Controls.Add(buttons);
      CancelButton = cancel;
      Translator.TranslateControl(this);
    }

    public static bool Apply(Ingredient local, Ingredient online)
    {
      using (var f = new CompareIngredientForm(local, online))
        return f.ShowDialog() == DialogResult.OK;
    }
  }
}
