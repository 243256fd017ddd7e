using System;

namespace IceCreamCalculator
{
    /// <summary>
    /// One item under consideration including its weight. The weight for items that contribute to the dry extract or to water content and thus contribute to solids or to fat in the ice cream is gradually adjusted as the master schedule and the item calculate in further detail.
    /// </summary>
    public class IngredientItem2
    {
        String _Name = "";

        /// <summary>
        /// The name, will be used to find the column in the table of at least one column where Row[x] == Name.
        /// </summary>
        public string Name { get => _Name; set => _Name = value; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public IngredientItem2() { }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="unit">The final unit and the unit in which val is supplied.</param>
        /// <param name="gtou">Multiplier for the value to convert it to the final unit.</param>
        /// <param name="format">Format settings.</param>
        /// <param name="v"></param>
        public IngredientItem2(string name, string unit = "g", double gtou = 1, string format = "F2", double v = 0)
        {
            Name = name;
            Unit = unit;
            GramToUnit = gtou;
            Format = format;
            Val = v;
        }


        /// <summary>
        /// Constructor from another IngredientItem2.
        /// </summary>
        /// <param name="i"></param>
        public IngredientItem2(IngredientItem2 i)
        {
            // Copies every stored value, including the weights, so the copy's derived values match
            // the source's until either one changes.
            Name = i.Name;
            Unit = i.Unit;
            GramToUnit = i.GramToUnit;
            Format = i.Format;
            Val = i.Val;
            Weight = i.Weight;
            FinalWeight = i.FinalWeight;
            FinalWater = i.FinalWater;
        }

        /// <summary>
        /// Returns only Name, so lists and combo boxes display the item by its name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Sets ingredient weight.
        /// </summary>
        /// <param name="w"></param>
        /// <param name="fw"></param>
        /// <param name="water"></param>
        public void SetWeights(double w, double fw, double water)  
        {
            // All three values are set together because PW, PFWater and Concentration each read a
            // different one of them.
            Weight = w;
            FinalWeight = fw;
            FinalWater = water;
        }

        /// <summary>
        /// Derived values build on Val. WVal = Val * Weight, PW = 100 * WVal / FinalWeight, and
        /// PWVal is the same ratio without the 100. With Val 0.05, Weight 100 and FinalWeight 200:
        /// WVal 5, PW 2.5, PWVal 0.025. Concentration divides WVal by water plus itself, so WVal 10
        /// with FinalWater 90 gives 10.
        /// </summary>
        double _Val = 0;

        /// <summary>
        /// The photochemical value, like mass concentration in weight per weight.
        /// </summary>
        public double Val { get => _Val; set => _Val = value; }

        /// <summary>
        /// Value in text representation.
        /// </summary>
        public string ValStr { get => (100 * Val * GramToUnit).ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>
        /// Weighted value.
        /// </summary>
        public double WVal { get => Val * Weight; }

        /// <summary>
        /// Weighted value in text representation.
        /// </summary>
        public string Str { get => WVal.ToString(Format, System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>
        /// Percent weight.
        /// </summary>
        public double PW { get => 100 * WVal / FinalWeight; }

        /// <summary>
        /// Final percent weight.
        /// </summary>
        public double PWVal { get => WVal / FinalWeight; }

        /// <summary>
        /// Percent weight text representation.
        /// </summary>
        public string PWStr { get => PW.ToString(Format, System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>
        /// Percent of the final weight in water.
        /// </summary>
        public double PFWater { get => 100 * WVal / FinalWater; }

        /// <summary>
        /// Percent of the final weight of the product in water in text representation.
        /// </summary>
        public string PFWaterStr { get => PFWater.ToString(Format, System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>
        /// Mass concentration weighted.
        /// </summary>
        public double Concentration { get => 100 * this.WVal / (this.FinalWater + this.WVal); }

        /// <summary>
        /// Mass concentration weighted in text representation.
        /// </summary>
        public string ConcentrationStr { get => Concentration.ToString(Format, System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>
        /// All arithmetic is double, so a zero FinalWeight or FinalWater makes PW, PWVal, PFWater
        /// and the MC family yield infinity or NaN instead of throwing.
        /// </summary>
        double _Weight = 0;

        /// <summary>
        /// Component weight, final ingredient contribution that together with all other ingredients makes a FinalWeight.
        /// </summary>
        public double Weight { get => _Weight; set => _Weight = value; }

        double _FinalWeight = 0;

        /// <summary>
        /// Total weight of the product.
        /// </summary>
        public double FinalWeight { get => _FinalWeight; set => _FinalWeight = value; }

        double _FinalWater = 0;

        /// <summary>
        /// Total weight of water added to the product.
        /// </summary>
        public double FinalWater { get => _FinalWater; set => _FinalWater = value; }

        /// <summary>
        /// Unit gram/kg or percent.
        /// </summary>
        String _Unit = "";

        /// <summary>
        /// Unit.
        /// </summary>

        public string Unit { get => _Unit; set => _Unit = value; }

        /// <summary>
        /// With the default of 1, ValStr and FromHex reduce to plain percent scaling.
        /// </summary>
        double _GramToUnit = 1;

        /// <summary>
        /// Multiplier to convert value to and from a final unit.
        /// </summary>
        public double GramToUnit { get => _GramToUnit; set => _GramToUnit = value; }

        /// <summary>
        /// Format applies to Str, PWStr, PFWaterStr and ConcentrationStr. ValStr always uses F2
        /// regardless of this setting.
        /// </summary>
        String _Format = "F2";

        /// <summary>
        /// Format in which the weight is represented.
        /// </summary>
        public string Format { get => _Format; set => _Format = value; }

        /// <summary>
        /// Merges two items.
        /// </summary>
        /// <param name="w1">The weight of this item.</param>
        /// <param name="w2">The weight of the supplied item.</param>
        /// <param name="i">The dries to merge with.</param>
        public void Merge(double w1, double w2, IngredientItem2 i)  
        {
            // Weighted average of the two values. With w1 2, Val 0.1, w2 3 and i.Val 0.2 the
            // result is 0.16. When the weights sum to zero or less, Val stays unchanged.
            if (w1 + w2 > 0)
                Val = (w1 * Val + w2 * i.Val) / (w1 + w2);
        }

        /// <summary>
        /// Merges two constituents.
        /// </summary>
        /// <param name="w1">weight of val1</param>
        /// <param name="w2">weight of val2</param>
        /// <param name="val1">value1</param>
        /// <param name="val2">value2</param>
        public static double Merge(double w1, double w2, double val1, double val2)  
        {
            if (w1 + w2 > 0)
                return (w1 * val1 + w2 * val2) / (w1 + w2);
            // Falls back to val1 when the weights do not sum to a positive number, so the division
            // never runs on zero.
            return val1;
        }


        /// <summary>
        /// Returns a text repesentation of: weight percent * val.
        /// Used for nonfat milk-solid nonfat (msnf), lactose, 
        /// and items that dont expect ultra-high precision.
        /// </summary>
        /// <param name="wpercent"></param>
        /// <param name="val"></param>
        /// <param name="afterPoint"></param>
        /// <returns></returns>
        internal string MC(double wpercent, double val, int afterPoint)  
        {
            // Plain ratio with no percent factor. mc multiplies this by 1000 and mmc by 1000000;
            // only the scale differs.
            return (val * wpercent * Weight / FinalWeight).ToString("F" + afterPoint.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a text repesentation of: weight percent * val.
        /// Used for nonfat milk-solid nonfat (msnf), lactose, 
        /// and items that dont expect ultra-high precision.
        /// </summary>
        /// <param name="wpercent"></param>
        /// <param name="val"></param>
        /// <param name="afterPoint"></param>
        /// <returns></returns>
        internal string mc(double wpercent, double val, int afterPoint)  
        {
            return (val * wpercent * Weight / FinalWeight * 1000).ToString("F" + afterPoint.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        internal string mmc(double wpercent, double val, int afterPoint)  //milligram mass concentration
        {
            return (val * wpercent * Weight / FinalWeight * 1000000).ToString("F" + afterPoint.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a text repesentation of % weight/per * 100 * wpercent * Weight / FinalWeight / per.
        /// Used for calculation of sugars eq and items that expect a higher precision.
        /// </summary>
        /// <param name="wpercent"></param>
        /// <param name="per"></param>
        /// <param name="val"></param>
        /// <param name="afterPoint"></param>
        /// <returns></returns>
        internal string MC(double wpercent, int per, double val, int afterPoint)
        {
            // The factor 100 turns the ratio into a percent before dividing by per. mg uses 100000
            // (100 * 1000) and mmg uses 100000000 (100 * 1000000) on the same expression.
            return (100 * val * wpercent * Weight / FinalWeight / per).ToString("F" + afterPoint.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a text repesentation of % weight/per * 100 * wpercent * Weight / FinalWeight / per * 1000.
        /// Used for calculation of sugars eq and items that expect a higher precision.
        /// </summary>
        /// <param name="wpercent"></param>
        /// <param name="per"></param>
        /// <param name="val"></param>
        /// <param name="afterPoint"></param>
        /// <returns></returns>
        internal string mg(double wpercent, int per, double val, int afterPoint)
        {
            return (100000 * val * wpercent * Weight / FinalWeight / per).ToString("F" + afterPoint.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a text repesentation of % weight/per * 100 * wpercent * Weight / FinalWeight / per * 1000000.
        /// Used for calculation of micro mass concentration.
        /// </summary>
        /// <param name="wpercent"></param>
        /// <param name="per"></param>
        /// <param name="val"></param>
        /// <param name="afterPoint"></param>
        /// <returns></returns>
        internal string mmg(double wpercent, int per, double val, int afterPoint)
        {
            return (100000000 * val * wpercent * Weight / FinalWeight / per).ToString("F" + afterPoint.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        internal void FromHex(string hex)
        {
            // Scales by 0.01 and divides by GramToUnit, the inverse of ValStr's 100 * Val *
            // GramToUnit, so ValStr afterwards shows the number GetWeight returned. GramToUnit
            // must therefore be set before this is called.
            Val = ICEAPI.GetWeight(hex) * 0.01 / GramToUnit;
        }
    }
}
