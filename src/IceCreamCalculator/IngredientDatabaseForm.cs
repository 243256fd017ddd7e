/*
 * Shows a modal, filterable list of ingredients or recipes and returns what the user picked. Pick
 * builds the form over a list, shows it, and casts the selected items to the wanted type; without
 * OK it returns an empty list. Apply and Apply2 each pick either recipes, which they append to the
 * given list, or ingredients, which they return and can also pass to the main window.
 */
using System.Collections;

namespace IceCreamCalculator
{
  // picks ingredients from the ingredient database (Apply: the store A.DataStore.IngredientsById, Apply2: the older list ICCForm.database);
  // given a recipe list, it picks recipes into that list instead; add: the picked ingredients go into the main window's recipe
  public class IngredientDatabaseForm : Form
  {
    readonly TextBox filter = new TextBox { Dock = DockStyle.Top };
    readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
    readonly Button newButton = new Button { Text = LTF.New, Width = 90 };
    /// <summary>
    /// The full list that the filter is applied to; NewIngredient appends to it.
    /// </summary>
    readonly IList all;

    IngredientDatabaseForm(IList items, bool multi, string caption, bool canCreate)
    {
      all = items;
      Text = caption == "" ? LTF.Ingredients : caption;
      ClientSize = new Size(380, 480);
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = MaximizeBox = ShowInTaskbar = false;
      list.SelectionMode = multi ? SelectionMode.MultiExtended : SelectionMode.One;
      // Formatting shows the name of any of the four item types, so the list can hold any of them.
      list.Format += (s, e) => e.Value = NameOf(e.ListItem);
      list.DoubleClick += (s, e) => { if (list.SelectedItem != null) DialogResult = DialogResult.OK; };
      filter.TextChanged += (s, e) => Fill();
      var ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK, Width = 90 };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 90 };
      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
      buttons.Controls.AddRange(new Control[] { cancel, ok });
      if (canCreate)
      {
        newButton.Click += NewIngredient;
        buttons.Controls.Add(newButton);
      }
      // The Fill-docked list is added before the docked filter and buttons, so it takes only the
      // space they leave.
      Controls.Add(list);
      Controls.Add(filter);
      Controls.Add(buttons);
      AcceptButton = ok;
      CancelButton = cancel;
      ActiveControl = filter;
      Translator.TranslateControl(this);
      Fill();
    }

    /// <summary>
    /// Types other than the four named give an empty name, which only an empty filter matches.
    /// </summary>
    static string NameOf(object o) =>
      o is Ingredient i ? i.Name : o is Ingredient2 i2 ? i2.Name : o is Recipe r ? r.Name : o is Recipe2 r2 ? r2.Name : "";

    void Fill()
    {
      // Matching is a case-insensitive substring test on upper-cased text. An empty filter keeps
      // every item, and the first match is selected.
      string f = filter.Text.Trim().ToUpperInvariant();
      list.BeginUpdate();
      list.Items.Clear();
      foreach (object o in all)
        if (NameOf(o).ToUpperInvariant().Contains(f))
          list.Items.Add(o);
      list.EndUpdate();
      if (list.Items.Count > 0) list.SelectedIndex = 0;
    }

    // a new ingredient, named as the filter, into the database
    void NewIngredient(object sender, EventArgs e)
    {
      // The new ingredient takes the filter text as its name and is added only if the edit dialog
      // returns true. The filter is then set to its final name and the selection cleared, so only
      // the new item ends up selected, even in multi-select mode.
      var i = new Ingredient { Name = filter.Text.Trim() };
      if (!EditIngredientForm.Apply(i)) return;
      all.Add(i);
      filter.Text = i.Name;
      Fill();
      list.ClearSelected();
      list.SelectedItem = i;
    }

    static List<T> Pick<T>(IList items, bool multi, string caption, bool canCreate)
    {
      using (var f = new IngredientDatabaseForm(items, multi, caption, canCreate))
        return f.ShowDialog() == DialogResult.OK ? f.list.SelectedItems.Cast<T>().ToList() : new List<T>();
    }

    public static List<Ingredient> Apply(bool multi, string caption = "", List<Recipe> recipes = null, bool add = false)
    {
      if (recipes != null)
      {
        // Recipes are picked without a New button and appended to the caller's list as new Recipe
        // objects; no ingredients are returned.
        recipes.AddRange(Pick<Recipe>(global::A.DataStore.RecipesById.Values.OrderBy(r => r.Name).ToList(), multi, caption, false).Select(r => new Recipe(r)));
        return new List<Ingredient>();
      }
      var res = Pick<Ingredient>(global::A.DataStore.IngredientsById.Values.OrderBy(i => i.Name).ToList(), multi, caption, true).Select(i => new Ingredient(i)).ToList();
      if (add && res.Count > 0) ICCForm.MainForm.AddIngredients(res);
      return res;
    }

    public static List<Ingredient2> Apply2(bool multi, string caption, List<Recipe2> recipes, bool add)
    {
      if (recipes != null)
      {
        recipes.AddRange(Pick<Recipe2>(RecipeDBTable.All().OrderBy(r => r.Name).ToList(), multi, caption, false).Select(r => new Recipe2(r)));
        return new List<Ingredient2>();
      }
      // Apply2 never offers New. Both methods sort by name and pass each picked item to a new
      // object before returning it.
      var res = Pick<Ingredient2>(ICCForm.database.OrderBy(i => i.Name).ToList(), multi, caption, false).Select(i => new Ingredient2(i)).ToList();
      if (add && res.Count > 0) ICCForm.MainForm.AddIngredients(res);
      return res;
    }
  }
}
