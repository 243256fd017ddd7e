using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // the planned and done productions by date
  public class ProductionForm : Form
  {
    public ProductionForm()
    {
      Text = LTF.Produce;
      MinimizeBox = ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(560, 400);
      DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
      grid.Columns.Add("date", LTF.Date);
      grid.Columns.Add("name", LTF.Recipe);
      grid.Columns.Add("weight", LTF.Weight);
      grid.Columns.Add("produced", LTF.Produced);
      foreach (Production p in AppData.prods.Values.OrderBy(p => p.date).ThenBy(p => p.pos))
        grid.Rows.Add(p.date.ToShortDateString(), p.Name, p.weight.ToString(ICEAPI.DoubleToStrFormat, CultureInfo.InvariantCulture), p.produced > 0 ? LTF.Produced : "");
      Controls.Add(grid);
    }

    // shows the productions
    public static void a()
    {
      using (var f = new ProductionForm()) f.ShowDialog();
    }
  }
}
