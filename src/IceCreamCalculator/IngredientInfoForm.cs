/*
 * Edits an ingredient's sub-ingredient list and allergen list in a modal dialog with two tabs. The
 * constructor fills one grid per list, Store rebuilds both lists from the grids, and Apply calls
 * Store only after OK, so cancelling leaves the caller's lists untouched.
 */
namespace IceCreamCalculator
{
  // what an ingredient is made of (name, % of it, shown bold, category) and its allergens (contains, traces, other);
  // the lists are changed in place on OK; ingredients: start on the ingredients page, else on the allergens page
  public class IngredientInfoForm : Form
  {
    readonly DataGridView subGrid = Grid(), allergyGrid = Grid();

    static DataGridView Grid() => new DataGridView { Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, RowHeadersVisible = false };

    IngredientInfoForm(string name, List<AllergenItem> allergens, List<SubIngredientItem> subs, bool ingredients)
    {
      Text = name;
      ClientSize = new Size(520, 400);
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = ShowInTaskbar = false;
      subGrid.Columns.Add("Name", LTF.Name);
      subGrid.Columns.Add("Amount", LTF.Amount + " (%)");
      subGrid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Highlight", HeaderText = "Bold", FillWeight = 40 });
      subGrid.Columns.Add("Category", LTF.Category);
      // The Amount column is typed as double, yet Store still reads the cell as text and parses
      // it.
      subGrid.Columns[1].ValueType = typeof(double);
      // Entries with an ID of -2 or less are not shown. Each row's Tag keeps its original item so
      // Store can update that item in place.
      foreach (var s in subs.Where(s => s.ID > -2))
        subGrid.Rows[subGrid.Rows.Add(s.Name, s.Amount, s.Highlight, s.Category)].Tag = s;
      allergyGrid.Columns.Add("Name", LTF.Name);
      foreach (string c in new[] { LTF.Contains, LTF.Traces, LTF.Other })
        allergyGrid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = c, FillWeight = 40 });
      foreach (var a in allergens)
        allergyGrid.Rows.Add(a.Name, a.Contains, a.Trace, a.Other);
      // the allergens other ingredients name, to tick
      foreach (string n in global::A.DataStore.IngredientsById.Values.SelectMany(i => i.Allergens).Select(a => a.Name).Distinct().OrderBy(n => n))
        if (!allergens.Any(a => a.Name == n)) allergyGrid.Rows.Add(n, false, false, false);
      var tabs = new TabControl { Dock = DockStyle.Fill };
      tabs.TabPages.Add(LTF.Ingredients);
      tabs.TabPages.Add("Allergens");
      tabs.TabPages[0].Controls.Add(subGrid);
      tabs.TabPages[1].Controls.Add(allergyGrid);
      tabs.SelectedIndex = ingredients ? 0 : 1;
      var ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
      buttons.Controls.AddRange(new Control[] { cancel, ok });
      Controls.Add(tabs);
      Controls.Add(buttons);
      AcceptButton = ok;
      CancelButton = cancel;
      Translator.TranslateControl(this);
    }

    static string Str(DataGridViewRow r, int c) => r.Cells[c].Value?.ToString().Trim() ?? "";

    void Store(List<AllergenItem> allergens, List<SubIngredientItem> subs)
    {
      // Both lists are cleared and rebuilt in grid order; rows with a blank name are skipped.
      subs.Clear();
      foreach (DataGridViewRow r in subGrid.Rows)
      {
        if (r.IsNewRow || Str(r, 0) == "") continue;
        // Rows typed in by the user have no Tag and become new items.
        var s = r.Tag as SubIngredientItem ?? new SubIngredientItem();
        // The typed name is used both as the shown name and as the untranslated name.
        s.Name = s.NameUntranslated = Str(r, 0);
        s.Amount = ICEAPI.GetWeight(Str(r, 1));
        // An unset checkbox cell holds no bool and counts as false.
        s.Highlight = r.Cells[2].Value is bool b && b;
        // A blank category falls back to INGREDIENTS.
        s.Category = Str(r, 3) == "" ? "INGREDIENTS" : Str(r, 3);
        subs.Add(s);
      }
      allergens.Clear();
      foreach (DataGridViewRow r in allergyGrid.Rows)
      {
        if (r.IsNewRow || Str(r, 0) == "") continue;
        var a = new AllergenItem { Name = Str(r, 0), Contains = r.Cells[1].Value is bool c && c, Trace = r.Cells[2].Value is bool t && t, Other = r.Cells[3].Value is bool o && o };
        // An allergen row with no ticked box is dropped, so only marked allergens are kept.
        if (a.Contains || a.Trace || a.Other) allergens.Add(a);
      }
    }

    public static bool Apply(string name, List<AllergenItem> allergens, List<SubIngredientItem> subs, bool ingredients)
    {
      using (var f = new IngredientInfoForm(name, allergens, subs, ingredients))
      {
        if (f.ShowDialog() != DialogResult.OK) return false;
        f.Store(allergens, subs);
        return true;
      }
    }
  }
}
