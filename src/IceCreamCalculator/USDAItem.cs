namespace IceCreamCalculator
{
  // a food of the USDA FoodData Central: g per 100 g (KCAL: kcal per 100 g)
  public class USDAItem
  {
    public string Name;
    /// <summary>
    /// Starts empty rather than null, so ToString shows the name alone until a brand is set.
    /// </summary>
    public string Brand = "";
    public long fdcId;
    public string Ingredients = "";
    public double Protein, TotalFat, Carbs, KCAL, Water, TotalSugars, AddedSugar, Alcohol, Lactose, Fiber, Starch, Sucrose, Glucose, Fructose,
      Galactose, Maltose, VitaminD, Calcium, Iron, Potassium, Cholesterol, SaturatedFat, TransFat, Sodium, Salt;

    public USDAItem(string name)
    {
      Name = name;
    }

    /// <summary>
    /// An empty Brand shows the name alone; otherwise "Name (Brand)".
    /// </summary>
    public override string ToString() => Brand == "" ? Name : Name + " (" + Brand + ")";
  }
}
