/*
 * A plain record of one allergen's three flags and its name in two forms; the second constructor
 * copies every field of another instance.
 */
namespace IceCreamCalculator
{
  // one allergen of a legacy Ingredient2
  public class AllergyInfo
  {
    public string Name = "";
    public string NameUntranslated = "";
    public bool Contains;
    public bool Trace;
    public bool Other;

    public AllergyInfo() { }
    public AllergyInfo(AllergyInfo a)
    {
      Name = a.Name;
      NameUntranslated = a.NameUntranslated;
      Contains = a.Contains;
      Trace = a.Trace;
      Other = a.Other;
    }
  }
}
