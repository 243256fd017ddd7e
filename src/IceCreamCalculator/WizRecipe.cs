/*
 * Holds one wizard flavour: a name, nut-or-chocolate and fruit flags, and its own list of
 * ingredients copied from the array passed in.
 */
using System.Collections.Generic;
using System.Linq;

namespace IceCreamCalculator
{
    // a flavour of the recipe wizard: its ingredients (shares of the mix) and add-ins
    public class WizRecipe
    {
        public string Name;
        public bool NutOrChocolate;
        public bool Fruit;
        public List<WizIngredient> Ingredients;

        public WizRecipe(string name, string info, bool nutOrChocolate, bool fruit, WizIngredient[] ingredients)
        {
            Name = name;
            NutOrChocolate = nutOrChocolate;
            Fruit = fruit;
            Ingredients = new List<WizIngredient>(ingredients);
        }

        public int Count => Ingredients.Count;

        /// <summary>
        /// Builds a new list on each read, holding the same WizIngredient objects.
        /// </summary>
        public List<WizIngredient> GetAddIns => Ingredients.Where(i => i.AddIn).ToList();

        public override string ToString() => Name;
    }
}
