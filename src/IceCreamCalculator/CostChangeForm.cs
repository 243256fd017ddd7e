/*
 * The dialog shows one grid row per ingredient, with its name and current cost text, and each row
 * is tagged with its ingredient. After OK, Apply goes through the rows and compares each edited
 * text with the ingredient's own cost text. When the text differs and parses as a number, Apply
 * sets the new cost and saves the ingredient. In read-only mode the cost column cannot be edited,
 * and Apply returns false whichever button closed the dialog.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // the cost per kg of the given ingredients; changed ones are saved to the database
  public class CostChangeForm : Form
  {
    DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
      AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

    public CostChangeForm(List<Ingredient> ingredients, bool readOnly)
    {
      Text = LTF.Cost;
      MinimizeBox = ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(460, 360);
      grid.Columns.Add("name", LTF.Ingredient);
      grid.Columns.Add("cost", LTF.CostKg);
      grid.Columns[0].ReadOnly = true;
      grid.Columns[1].ReadOnly = readOnly;
      // The Tag carries the ingredient, so each row stays tied to it even if rows are reordered.
      foreach (Ingredient i in ingredients) grid.Rows[grid.Rows.Add(i.Name, i.CostPerKgStr)].Tag = i;
      FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
      Button ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK };
      Button cancel = new Button { Text = Translator._("Cancel"), DialogResult = DialogResult.Cancel };
      buttons.Controls.AddRange(new Control[] { cancel, ok });
      Controls.Add(grid);
      Controls.Add(buttons);
      CancelButton = cancel;
    }

    public static bool Apply(List<Ingredient> ingredients, bool readOnly)
    {
      using (var f = new CostChangeForm(ingredients, readOnly))
      {
        if (f.ShowDialog() != DialogResult.OK || readOnly) return false;
        foreach (DataGridViewRow row in f.grid.Rows)
        {
          Ingredient i = (Ingredient)row.Tag;
          // Unchanged text skips the save. Text that fails to parse is dropped without a message,
          // and the old cost is kept.
          if (row.Cells[1].Value?.ToString() != i.CostPerKgStr && ICEAPI.GetWeight(row.Cells[1].Value?.ToString(), out double c))
          {
            i.CostPerKg = c;
            i.Save();
          }
        }
        // True means OK was pressed while editing was allowed, even when no cost changed.
        return true;
      }
    }
  }
}
