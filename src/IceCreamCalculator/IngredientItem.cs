using System;

namespace IceCreamCalculator
{
    /// <summary>
    /// One item under consideration including its weight. The weight for items that contribute to the dry extract or to water content and thus contribute to solids or to fat in the ice cream is gradually adjusted as the master schedule and the item calculate in further detail.
    /// </summary>
    public class IngredientItem
    {
        String _Name = "";
        String _Description = "";
        String _HeaderName = "";
        int _ColumnWidth = 70;
        /// <summary>
        /// The name, will be used to find the column in the table of at least one column where Row[x] == Name.
        /// </summary>
        public string Name { get => _Name; set => _Name = value; }

        /// <summary>
        /// The header name, if not supplied, will assume the same value as Name.
        /// </summary>
        public string HeaderName { get => _HeaderName; set => _HeaderName = value; }

        /// <summary>
        /// Optional description of this ingredient.
        /// </summary>
        public string Description { get => _Description; set => _Description = value; }

        /// <summary>
        /// Preferred column width when showing in a grid.
        /// </summary>
        public int ColumnWidth { get => _ColumnWidth; set => _ColumnWidth = value; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public IngredientItem() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="headername"></param>
        /// <param name="description"></param>
        /// <param name="columnwidth"></param>
        public IngredientItem(string name, string headername, string description, int columnwidth = 70) 
        {
            // This overload keeps an empty headername as given, while the one below falls back to
            // Name. A call with only two strings picks the one below, where the second string is
            // the unit.
            Name = name;
            Unit = "g";
            GramToUnit = 1;
            Format = "F2";
            Val = 0;
            HeaderName = headername;
            Description = description;
            ColumnWidth = columnwidth;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="unit">The final unit and the unit in which val is supplied.</param>
        /// <param name="gtou">Multiplier for the value to convert it to the final unit.</param>
        /// <param name="format">Format settings.</param>
        /// <param name="v"></param>
        /// <param name="headername"></param>
        /// <param name="description"></param>
        /// <param name="columnwidth"></param>
        public IngredientItem(string name, string unit = "g", double gtou = 1, string format = "F2", double v = 0, 
            string headername = "", string description = "", int columnwidth = 70)
        {
            Name = name;
            Unit = unit;
            GramToUnit = gtou;
            Format = format;
            Val = v;
            HeaderName = headername == String.Empty ? Name : headername;
            Description = description;
            ColumnWidth = columnwidth;
        }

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
            // Only the three weights are set; Val is left as it is.
            Weight = w;
            FinalWeight = fw;
            FinalWater = water;
        }

        /// <summary>
        /// Val is per gram of this item, and the properties below derive from it. WVal = Val ×
        /// Weight and PWVal = WVal / FinalWeight, with PW being that × 100. PFWater = 100 × WVal /
        /// FinalWater and Concentration = 100 × WVal / (FinalWater + WVal). For Val 0.1, Weight
        /// 200, FinalWeight 1000 and FinalWater 600, this gives WVal 20, PW 2, PFWater 3.33 and
        /// Concentration 3.23. ValStr = 100 × Val × GramToUnit and always uses F2, not Format:
        /// 0.002 with GramToUnit 1000 gives "200.00".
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


        //10x percent weight
        /// <summary>
        /// 10x percent weight text representation
        /// </summary>
        public string PW10Str { get => (PW * 10).ToString(Format, System.Globalization.CultureInfo.InvariantCulture); }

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
        /// Weight is zero until set, so WVal and every Amount result are 0 before SetWeights.
        /// </summary>
        double _Weight = 0;

        /// <summary>
        /// Component weight, final ingredient contribution that together with all other ingredients makes a FinalWeight.
        /// </summary>
        public double Weight { get => _Weight; set => _Weight = value; }

        /// <summary>
        /// A FinalWeight of 0 is not checked. PW, PWVal and the Amount methods then give infinity
        /// or NaN, as doubles do, not an exception.
        /// </summary>
        double _FinalWeight = 0;

        /// <summary>
        /// Total weight of the product.
        /// </summary>
        public double FinalWeight { get => _FinalWeight; set => _FinalWeight = value; }

        /// <summary>
        /// A FinalWater of 0 likewise turns PFWater into infinity or NaN.
        /// </summary>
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
        /// This multiplies grams into Unit and is shared by ValStr and SetFromPercentText, so both
        /// must use the same factor.
        /// </summary>
        double _GramToUnit = 1;

        /// <summary>
        /// Multiplier to convert value to and from a final unit.
        /// </summary>
        public double GramToUnit { get => _GramToUnit; set => _GramToUnit = value; }

        /// <summary>
        /// Format is used by Str and the PW, PW10, PFWater and Concentration strings. ValStr and
        /// the Amount methods set their own precision.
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
        public void Merge(double w1, double w2, IngredientItem i)  
        {
            // This is a weighted mean: 100 at 0.2 merged with 300 at 0.6 gives 0.5. A total weight
            // of 0 or less leaves Val unchanged.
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
            // A total weight of 0 or less returns val1, so two zero weights keep the first value.
            if (w1 + w2 > 0)
                return (w1 * val1 + w2 * val2) / (w1 + w2);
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
        internal string Amount(double wpercent, double val, int afterPoint)  
        {
            // This is the part of val × wpercent carried into the final weight. val 0.5, wpercent
            // 0.1, Weight 200 and FinalWeight 1000 give 0.01.
            return (val * wpercent * Weight / FinalWeight).ToString("F" + afterPoint.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a double repesentation of: weight percent * val.
        /// Used for nonfat milk-solid nonfat (msnf), lactose, 
        /// and items that dont expect ultra-high precision.
        /// </summary>
        /// <param name="wpercent"></param>
        /// <param name="val"></param>
        internal double Amount(double wpercent, double val)  
        {
            return val * wpercent * Weight / FinalWeight;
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
            // This is the same amount × 1000; mmc below uses × 1000000.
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
        /// <param name="eslash">e/,</param>
        /// <returns></returns>
        internal string Amount(double wpercent, double per, double val, int afterPoint, bool eslash = false)
        {
            // Only a negative per is caught. A per of 0 passes and gives infinity text.
            if (per < 0)
                return String.Empty;
            // For val 1, wpercent 0.1, Weight 200, FinalWeight 1000 and per 10, the result is 100
            // × 0.02 / 10 = 0.2.
            string eq = (100 * val * wpercent * Weight / FinalWeight / per).ToString("F" + afterPoint.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            // eslash appends "/" after the number.
            if (eslash)
                eq += "/";
            return eq;
        }

        /// <summary>
        /// Returns a double repesentation of 100 * val * wpercent * Weight / FinalWeight / per.
        /// Returns 0 when per is negative.
        /// </summary>
        /// <param name="wpercent"></param>
        /// <param name="per"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        internal double Amount(double wpercent, double per, double val)
        {
            // A negative per gives 0 here, where the text overload gives an empty string.
            if (per < 0)
                return 0;
            return 100 * val * wpercent * Weight / FinalWeight / per;
        }

        /// <summary>
        /// Returns a text repesentation of % weight/per * 100 * wpercent * Weight / FinalWeight / per * 1000.
        /// Used for calculation of sugars eq and items that expect a higher precision.
        /// To mg/,
        /// </summary>
        /// <param name="wpercent"></param>
        /// <param name="per"></param>
        /// <param name="val"></param>
        /// <param name="afterPoint"></param>
        /// <param name="eslash">mg/,</param>
        /// <returns></returns>
        internal string AmountMg(double wpercent, double per, double val, int afterPoint, bool eslash = false)
        {
            if (per < 0)
                return String.Empty;
            // 100000 is 100 × 1000, so this is Amount × 1000; the example above gives 200.
            string eq = (100000 * val * wpercent * Weight / FinalWeight / per).ToString("F" + afterPoint.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            if (eslash)
                eq += "/";
            return eq;
        }

        /// <summary>
        /// Returns a double repesentation of 100000 * val * wpercent * Weight / FinalWeight / per.
        /// Returns 0 when per is negative.
        /// </summary>
        /// <param name="wpercent"></param>
        /// <param name="per"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        internal double AmountMg(double wpercent, double per, double val)
        {
            if (per < 0)
                return 0;
            return 100000 * val * wpercent * Weight / FinalWeight / per;
        }

        /// <summary>
        /// Returns a text repesentation of % weight/per * 100 * wpercent * Weight / FinalWeight / per * 1000000.
        /// Used for calculation of micro mass concentration.
        /// To mg/,
        /// </summary>
        /// <param name="wpercent"></param>
        /// <param name="per"></param>
        /// <param name="val"></param>
        /// <param name="afterPoint"></param>
        /// <param name="eslash">mg/,</param>
        /// <returns></returns>
        internal string AmountMcg(double wpercent, double per, double val, int afterPoint, bool eslash = false)
        {
            if (per < 0)
                return String.Empty;
            // 100000000 is 100 × 1000000; the example above gives 200000.
            string eq = (100000000 * val * wpercent * Weight / FinalWeight / per).ToString("F" + afterPoint.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            if (eslash)
                eq += "/";
            return eq;
        }

        /// <summary>
        /// Returns a double repesentation of 100000000 * val * wpercent * Weight / FinalWeight / per.
        /// Returns 0 when per is negative.
        /// </summary>
        /// <param name="wpercent"></param>
        /// <param name="per"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        internal double AmountMcg(double wpercent, double per, double val)
        {
            if (per < 0)
                return 0;
            return 100000000 * val * wpercent * Weight / FinalWeight / per;
        }

        /// <summary>
        /// This is the inverse of ValStr: percent text in the display unit goes back to Val per
        /// gram. A parsed 200 with GramToUnit 1000 gives 200 × 0.01 / 1000 = 0.002. A GramToUnit of
        /// 0 gives infinity.
        /// </summary>
        internal void SetFromPercentText(string hex)
        {
            Val = ICEAPI.GetWeight(hex) * 0.01 / GramToUnit;
        }
    }
}
