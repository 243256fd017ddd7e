namespace IceCreamCalculator
{
    // an ingredient of a wizard flavour: id = the user's ingredient (A.DataStore.IngredientsById key, -1 = not mapped yet),
    // oldid = the standard ingredient it stands for; min/max = its share of the mix, or an add-in with its weight
    public class WizIngredient
    {
        public string Name;
        public int id;
        public int oldid;
        public double min;
        public double max;
        public bool AddIn;
        public double Weight;
        public string Info;

        /// <summary>
        /// share ingredient: AddIn stays false, Weight stays 0 and Info stays null
        /// </summary>
        public WizIngredient(string name, int id, int oldid, double min, double max)
        {
            Name = name;
            this.id = id;
            this.oldid = oldid;
            this.min = min;
            this.max = max;
        }

        /// <summary>
        /// add-in: min and max stay 0, so only Weight and Info describe it
        /// </summary>
        public WizIngredient(string name, int id, int oldid, bool addIn, double weight, string info)
        {
            Name = name;
            this.id = id;
            this.oldid = oldid;
            AddIn = addIn;
            Weight = weight;
            Info = info;
        }
    }
}
