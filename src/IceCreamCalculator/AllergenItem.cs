namespace IceCreamCalculator
{
  // one allergen of an Ingredient: contained, in traces or other
  public class AllergenItem
  {
    public string Name = "";
    public bool Contains;
    public bool Trace;
    public bool Other;

    public AllergenItem() { }
    /// <summary>
    /// Copies every field, so a field added to the class must be copied here too.
    /// </summary>
    public AllergenItem(AllergenItem a)
    {
      Name = a.Name;
      Contains = a.Contains;
      Trace = a.Trace;
      Other = a.Other;
    }
  }
}
