/*
 * Lists every production in AppData.prods as a vertical scrolling stack of ProdPanel controls,
 * grouped under bold date headings and ordered by date and then pos. Fill rebuilds the whole list,
 * and it runs again after an edit dialog reports a change, so the list follows the stored
 * productions.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // the planned and done productions by date, each a ProdPanel; a click edits or closes it (EditProdPanel)
  public class ProductionForm : Form
  {
    FlowLayoutPanel panels = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };

    public ProductionForm()
    {
      Text = LTF.Produce;
      MinimizeBox = ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(560, 400);
      Controls.Add(panels);
      Fill();
    }

    void Fill()
    {
      panels.Controls.Clear();
      foreach (var day in AppData.prods.Values.OrderBy(p => p.date).ThenBy(p => p.pos).GroupBy(p => p.date.Date))
      {
        panels.Controls.Add(new Label { Text = day.Key.ToShortDateString(), AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
        foreach (Production p in day)
        {
          ProdPanel pp = new ProdPanel(p) { Width = 520, Height = 30 };
          // The lambda captures this iteration's p; only a true result from EditProdPanel.Apply
          // rebuilds the list from AppData.prods.
          pp.Click += (s, e) => { if (EditProdPanel.Apply(p, Control.MousePosition, out bool deleted, false)) Fill(); };
          panels.Controls.Add(pp);
        }
      }
    }

    // shows the productions
    public static void ShowProductions()
    {
      using (var f = new ProductionForm()) f.ShowDialog();
    }
  }
}
