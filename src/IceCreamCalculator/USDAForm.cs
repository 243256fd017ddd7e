/*
 * Searches a food database by name and turns the food the user picks into an Ingredient. Apply
 * opens the dialog. Shown or the Search button runs Search, which downloads the answer and hands
 * its JSON to Parse; Parse builds one USDAItem per food, with nutrients in grams per 100 g. On OK
 * with a selected item, ToIngredient converts that item to fractions of weight and derives solids,
 * water, energy and the POD and PAC values from them.
 */
using System.Text.Json;

namespace IceCreamCalculator
{
  // finds a food in the USDA FoodData Central (api.nal.usda.gov) and makes an ingredient of its nutrients
  public class USDAForm : Form
  {
    /// <summary>
    /// Search appends the trimmed, URL-escaped query text to this; pageSize caps one answer at 50
    /// foods.
    /// </summary>
    const string SearchURL = "https://api.nal.usda.gov/fdc/v1/foods/search?api_key=DEMO_KEY&pageSize=50&query=";

    readonly TextBox query = new TextBox { Dock = DockStyle.Fill };
    readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

    USDAForm(string name)
    {
      Text = "USDA";
      ClientSize = new Size(520, 420);
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = ShowInTaskbar = false;
      query.Text = name;
      var search = new Button { Text = "Search", Dock = DockStyle.Right };
      search.Click += async (s, e) => await Search();
      var top = new Panel { Dock = DockStyle.Top, Height = 26 };
      top.Controls.Add(query);
      top.Controls.Add(search);
      var ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
      buttons.Controls.AddRange(new Control[] { cancel, ok });
      // Double-clicking closes the dialog as OK only when an item is selected.
      list.DoubleClick += (s, e) => { if (list.SelectedItem != null) DialogResult = DialogResult.OK; };
      Controls.Add(list);
      Controls.Add(top);
      Controls.Add(buttons);
      AcceptButton = search;
      CancelButton = cancel;
      Translator.TranslateControl(this);
      // A name passed in is searched as soon as the dialog appears; a blank one waits for the
      // user.
      Shown += async (s, e) => { if (query.Text.Trim() != "") await Search(); };
    }

    /// <summary>
    /// Clears the list first, so a failed or empty search leaves it empty; any failure of the
    /// download or of Parse is caught and shown in a message box.
    /// </summary>
    async Task Search()
    {
      list.Items.Clear();
      Cursor = Cursors.WaitCursor;
      try
      {
        using (var http = new HttpClient())
          list.Items.AddRange(Parse(await http.GetStringAsync(SearchURL + Uri.EscapeDataString(query.Text.Trim()))).ToArray());
        if (list.Items.Count > 0) list.SelectedIndex = 0;
        else MessageBox.Show(LTF.NotFound, Text);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, LTF.Error);
      }
      Cursor = Cursors.Default;
    }

    // the foods of a search answer, by FDC nutrient number
    public static List<USDAItem> Parse(string json)
    {
      var res = new List<USDAItem>();
      // GetProperty throws when the answer has no foods array, and GetInt64 throws when a food
      // lacks fdcId; Search catches both.
      using (var doc = JsonDocument.Parse(json))
        foreach (JsonElement f in doc.RootElement.GetProperty("foods").EnumerateArray())
        {
          var u = new USDAItem(Str(f, "description"))
          {
            Brand = Str(f, "brandOwner") != "" ? Str(f, "brandOwner") : Str(f, "brandName"),
            fdcId = f.GetProperty("fdcId").GetInt64(),
            Ingredients = Str(f, "ingredients")
          };
          if (f.TryGetProperty("foodNutrients", out JsonElement ns))
            foreach (JsonElement n in ns.EnumerateArray())
            {
              // Nutrients without a numeric value are skipped, so their fields stay 0.
              if (!n.TryGetProperty("value", out JsonElement v) || v.ValueKind != JsonValueKind.Number) continue;
              string unit = Str(n, "unitName").ToUpperInvariant();
              // Milligrams and micrograms become grams, e.g. 120 MG gives 0.12; any other unit
              // passes through unchanged, which keeps energy (208) in its reported unit.
              double g = v.GetDouble() * (unit == "MG" ? 0.001 : unit == "UG" ? 0.000001 : 1);
              // A nutrient number not listed here is ignored; one listed twice keeps its last
              // value.
              switch (Str(n, "nutrientNumber"))
              {
                case "203": u.Protein = g; break;
                case "204": u.TotalFat = g; break;
                case "205": u.Carbs = g; break;
                case "208": u.KCAL = g; break;
                case "255": u.Water = g; break;
                case "269": u.TotalSugars = g; break;
                case "539": u.AddedSugar = g; break;
                case "221": u.Alcohol = g; break;
                case "213": u.Lactose = g; break;
                case "291": u.Fiber = g; break;
                case "209": u.Starch = g; break;
                case "210": u.Sucrose = g; break;
                case "211": u.Glucose = g; break;
                case "212": u.Fructose = g; break;
                case "287": u.Galactose = g; break;
                case "214": u.Maltose = g; break;
                case "328": u.VitaminD = g; break;
                case "301": u.Calcium = g; break;
                case "303": u.Iron = g; break;
                case "306": u.Potassium = g; break;
                case "601": u.Cholesterol = g; break;
                case "606": u.SaturatedFat = g; break;
                case "605": u.TransFat = g; break;
                // Salt is sodium times 2.54, e.g. 0.4 g sodium gives 1.016 g salt.
                case "307": u.Sodium = g; u.Salt = g * 2.54; break;
              }
            }
          res.Add(u);
        }
      return res;
    }

    /// <summary>
    /// Returns an empty string when the property is missing or is not a string, so callers compare
    /// with "" rather than null.
    /// </summary>
    static string Str(JsonElement e, string name) =>
      e.TryGetProperty(name, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";

    public static Ingredient ToIngredient(USDAItem u)
    {
      var i = new Ingredient { Name = u.Name, NameUntranslated = u.Name };
      i.Info = u.ToString() + Environment.NewLine + "FDC " + u.fdcId + (u.Ingredients == "" ? "" : Environment.NewLine + u.Ingredients);
      // Grams per 100 g become fractions of the weight: 3.2 g protein gives Val 0.032.
      i.Protein.Val = u.Protein * 0.01;
      i.TotalFat.Val = u.TotalFat * 0.01;
      i.SaturatedFat.Val = u.SaturatedFat * 0.01;
      i.TransFat.Val = u.TransFat * 0.01;
      i.Carbohydrates.Val = u.Carbs * 0.01;
      i.Fiber.Val = u.Fiber * 0.01;
      i.TotalSugars.Val = u.TotalSugars * 0.01;
      i.AddedSugars.Val = u.AddedSugar * 0.01;
      i.Lactose.Val = u.Lactose * 0.01;
      i.Alcohol.Val = u.Alcohol * 0.01;
      i.Cholesterol.Val = u.Cholesterol * 0.01;
      i.Sodium.Val = u.Sodium * 0.01;
      i.Salt.Val = u.Salt * 0.01;
      i.VitaminD.Val = u.VitaminD * 0.01;
      i.Calcium.Val = u.Calcium * 0.01;
      i.Iron.Val = u.Iron * 0.01;
      i.Potassium.Val = u.Potassium * 0.01;
      i.Water.Val = u.Water * 0.01;
      i.CalcTotalSolids();
      // With a water figure, solids are whatever is not water or alcohol (water 60 g and alcohol 0
      // give 0.4); without one, the solids from CalcTotalSolids stay and water is the rest, never
      // below 0.
      if (u.Water > 0) i.TotalSolids.Val = 1 - i.Water.Val - i.Alcohol.Val;
      else i.Water.Val = Math.Max(0, 1 - i.TotalSolids.Val - i.Alcohol.Val);
      i.CalcOtherSolids();
      if (i.OtherSolids.Val < 0) i.OtherSolids.Val = 0;
      // sugars not split: all but lactose as sucrose
      double sucrose = u.Sucrose + u.Glucose + u.Fructose + u.Galactose + u.Maltose > 0 ? u.Sucrose : Math.Max(0, u.TotalSugars - u.Lactose);
      i.POD.Val = ICEAPI.CalcPOD(sucrose, u.Lactose, u.Glucose, u.Fructose, 0, u.Galactose, u.Maltose, u.Alcohol) * 0.01;
      i.PAC.Val = ICEAPI.CalcPAC(sucrose, u.Lactose, u.Glucose, u.Fructose, 0, u.Galactose, u.Maltose, u.Alcohol) * 0.01;
      i.Energy.Val = u.KCAL > 0 ? u.KCAL * 0.01 : i.CalcKCAL();
      return i;
    }

    // wasData: the food came with its ingredient list (put in the info)
    public static Ingredient Apply(string name, out bool wasData)
    {
      wasData = false;
      using (var f = new USDAForm(name))
      {
        // Returns null when the dialog is cancelled or closed with nothing selected; wasData then
        // stays false.
        if (f.ShowDialog() != DialogResult.OK || !(f.list.SelectedItem is USDAItem u)) return null;
        wasData = u.Ingredients != "";
        return ToIngredient(u);
      }
    }
  }
}
