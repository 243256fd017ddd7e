using System;

namespace IceCreamCalculator
{
    /// <summary>
    /// Contains the data a user entered for an individual Ingredient in either the recipe box or the base mix box
    /// Name: the ingredient name
    /// Amount: the amount of that ingredient in 100 g
    /// Highlight: give a little bit of distinction between things like sweeteners, stabilizer, ect
    /// </summary>
    [Serializable]
    public class IngredientData
    {
        public IngredientData() { }
        public IngredientData(IngredientData i)
        {
            Name = i.Name;
            Amount = i.Amount;
            Highlight = i.Highlight;
            Category = i.Category;
        }
        /// <summary>
        /// The category default matches the field's initial value, so every constructor gives the
        /// same default category.
        /// </summary>
        public IngredientData(string name, double amount, bool highlight, string category = "INGREDIENTS")
        {
            Name = name;
            Amount = amount;
            Highlight = highlight;
            Category = category;
        }

        /// <summary>
        /// Because the class is [Serializable], these private fields rather than the properties are
        /// what gets stored, so renaming them changes the serialized form. The strings start empty,
        /// not null.
        /// </summary>
        string _nameUntranslated = string.Empty, _name = string.Empty, _category = "INGREDIENTS";
        double _amount;
        bool _highlight;
        
        public string Name { get { return _name; } set { _name = value; } }               
        public string NameUntranslated { get { return _nameUntranslated; } set { _nameUntranslated = value; } }
        public double Amount { get { return _amount; } set { _amount = value; } }
        public bool Highlight { get { return _highlight; } set { _highlight = value; } }
        public string Category { get { return _category; } set { _category = value; } }
    }
}
