/*
 * Shows one read-only grid row per recipe figure, with its name and info passed through
 * Translator, and returns the data names the user picks. Each row keeps the untranslated name in
 * its Tag. When the dialog closes with OK, FormClosing collects the Tags of the selected rows into
 * a list, and Apply returns that list. The Recipe and Recipe2 overloads compute the recipe first
 * and pass its figure dictionary to the dictionary overload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // the recipe's figures (data name, value, info) to choose the ones a chart, panel or map shows
  public class SelectDataForm2 : Form
  {
    readonly DataGridView grid = new DataGridView();
    readonly List<string> selected = new List<string>();

    public SelectDataForm2(Dictionary<string, RecipeData> data, bool showNotEditableWarning)
    {
      Text = "Select data";
      ClientSize = new Size(560, 480);
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = false;
      ShowIcon = false;
      ShowInTaskbar = false;
      grid.SetBounds(12, 12, 536, 418);
      grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      grid.ReadOnly = true;
      grid.AllowUserToAddRows = false;
      grid.AllowUserToDeleteRows = false;
      grid.RowHeadersVisible = false;
      grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      grid.Columns.Add("Data", "Data");
      grid.Columns.Add("Value", "Value");
      grid.Columns.Add("Info", "Info");
      foreach (RecipeData d in data.Values)
      {
        int i = grid.Rows.Add(Translator.GetString(d.Name), d.Value1, Translator.GetString(d.Info));
        // Callers get back this untranslated name, so the result does not depend on the display
        // language.
        grid.Rows[i].Tag = d.Name;
      }
      // A double-click on a data row accepts the dialog the same way as OK; the header row (index
      // -1) is ignored.
      grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) DialogResult = DialogResult.OK; };
      Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
      ok.SetBounds(392, 442, 75, 26);
      Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
      cancel.SetBounds(473, 442, 75, 26);
      Controls.AddRange(new Control[] { grid, ok, cancel });
      if (showNotEditableWarning)
      {
        Label warning = new Label { Text = "The values are computed from the recipe and can't be edited here.", AutoSize = true, ForeColor = Color.DarkRed, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
        warning.Location = new Point(12, 447);
        Controls.Add(warning);
      }
      AcceptButton = ok;
      CancelButton = cancel;
      Translator.TranslateControl(this);
      // The selection is read when the form closes, so OK and double-click both collect it; Cancel
      // or the close box leaves the list empty.
      FormClosing += (s, e) =>
      {
        if (DialogResult == DialogResult.OK)
          selected.AddRange(grid.Rows.Cast<DataGridViewRow>().Where(r => r.Selected).Select(r => (string)r.Tag));
      };
    }

    // the data names chosen (none when cancelled)
    public static List<string> Apply(Dictionary<string, RecipeData> data, bool showNotEditableWarning)
    {
      using (SelectDataForm2 f = new SelectDataForm2(data, showNotEditableWarning))
      {
        f.ShowDialog();
        // The list is a field, so it stays usable after the using block disposes the form.
        return f.selected;
      }
    }

    public static List<string> Apply(Recipe recipe, bool useBase, bool showNotEditableWarning, bool onlySelfVolume)
    {
      // Calc runs first so the dictionary holds current values.
      recipe.Calc();
      return Apply(recipe.GetDataDict(), showNotEditableWarning);
    }

    public static List<string> Apply(Recipe2 recipe, bool useBase, bool showNotEditableWarning, bool onlySelfVolume)
    {
      return Apply(recipe.Calc(useBase, 4).GetDataDict(), showNotEditableWarning);
    }
  }
}
