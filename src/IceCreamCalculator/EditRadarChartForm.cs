/*
 * Shows a dialog that edits a radar chart's name and its axes, one grid row each with a data name,
 * caption, min and max. The constructor fills the data column's choices from the recalculated
 * recipe's data names and then loads the chart's rows. Apply shows the dialog modally. Only on OK
 * does it rewrite the RadarChartData in place, rebuilding its Data list from the grid.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // a radar chart combination: its name and its axes (a recipe value each, with caption and range)
  public class EditRadarChartForm : Form
  {
    TextBox nameBox = new TextBox { Location = new Point(80, 12), Width = 380, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
    DataGridView grid = new DataGridView { Location = new Point(12, 42), Size = new Size(448, 270), RowHeadersVisible = false,
      AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom };

    public EditRadarChartForm(Recipe recipe, RadarChartData r)
    {
      Text = LTF.Edit;
      MinimizeBox = ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(472, 358);
      nameBox.Text = r.Name;
      recipe.Calc();
      var names = new DataGridViewComboBoxColumn { Name = "data", HeaderText = LTF.Data };
      names.Items.AddRange(recipe.GetData(true).Select(d => d.Name).Distinct().ToArray<object>());
      // Names the chart holds that the recipe doesn't list are added too, since a combo box cell
      // whose value is not among its column's items raises a DataError when drawn.
      foreach (RadarData d in r.Data)
        if (!names.Items.Contains(d.DataName)) names.Items.Add(d.DataName);
      grid.Columns.Add(names);
      grid.Columns.Add("caption", LTF.Name);
      grid.Columns.Add("min", LTF.Min);
      grid.Columns.Add("max", LTF.Max);
      foreach (RadarData d in r.Data)
        grid.Rows.Add(d.DataName, d.Caption, d.Min.ToString(CultureInfo.InvariantCulture), d.Max.ToString(CultureInfo.InvariantCulture));
      Button ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK, Location = new Point(304, 324), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
      Button cancel = new Button { Text = Translator._("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(385, 324), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
      Controls.AddRange(new Control[] { new Label { Text = LTF.Name, Location = new Point(12, 15), AutoSize = true }, nameBox, grid, ok, cancel });
      AcceptButton = ok;
      CancelButton = cancel;
    }

    public static bool Apply(Recipe recipe, RadarChartData r)
    {
      using (var f = new EditRadarChartForm(recipe, r))
      {
        if (f.ShowDialog() != DialogResult.OK) return false;
        r.Name = f.nameBox.Text;
        // Clearing and refilling removes the axes of deleted rows and gives the remaining axes the
        // grid's row order.
        r.Data.Clear();
        foreach (DataGridViewRow row in f.grid.Rows)
        {
          string name = row.Cells[0].Value as string;
          // Skips the grid's empty new-entry row and any row with no data chosen; the as cast
          // yields null for an empty cell.
          if (row.IsNewRow || string.IsNullOrEmpty(name)) continue;
          string caption = row.Cells[1].Value?.ToString();
          // A blank caption falls back to the data name, so an axis on TotalFat with no caption is
          // captioned TotalFat; empty min or max cells reach GetWeight as null.
          r.Data.Add(new RadarData(name, string.IsNullOrEmpty(caption) ? name : caption,
            ICEAPI.GetWeight(row.Cells[2].Value?.ToString()), ICEAPI.GetWeight(row.Cells[3].Value?.ToString())));
        }
        return true;
      }
    }
  }
}
