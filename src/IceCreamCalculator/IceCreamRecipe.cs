using System;
using System.Linq;
using System.Text;

namespace IceCreamCalculator
{
    public class IceCreamRecipe
    {
        DoubleMap freezingCurve2;
        private readonly double waterFraction, fatFraction, solidsFraction, alcoholFraction,sugarsFraction,
            airFraction,milkFatFraction, cocoaFatFraction, milkSolidsFraction, cocoaSolidsFraction;

        public double WaterFraction => waterFraction;
        public double FatFraction => fatFraction;
        public double SolidsFraction => solidsFraction; //non fat solids
        public double AlcoholFraction => alcoholFraction;
        public double SugarsFraction => sugarsFraction;
        public double AirFraction => airFraction;

        public double MilkFatFraction => milkFatFraction; //separate milk fat and cocao butter
        public double CocoaFatFraction => cocoaFatFraction; 
        public double MilkSolidsFraction => milkSolidsFraction; //separate milk solids and cocao solids
        public double CocoaSolidsFraction => cocoaSolidsFraction; 

        public IceCreamRecipe(Recipe r)
        {
            freezingCurve2 = r.FreezingCurve2;
            // Water is a ratio of final water to final weight, while the other fractions are taken
            // as PWVal values.
            waterFraction = r.IMix.FinalWater/ r.IMix.FinalWeight;
            fatFraction = r.IMix.TotalFat.PWVal;
            solidsFraction = r.IMix.TSNF.PWVal;
            sugarsFraction = r.IMix.TotalSugars.PWVal;
            // Overrun is a percentage, so 100 gives an air fraction of 1.0.
            airFraction = r.Overrun * 0.01;
            alcoholFraction = r.IMix.Alcohol.PWVal;
            milkFatFraction = r.IMix.MilkFat.PWVal;
            cocoaFatFraction = r.IMix.CacaoFat.PWVal;
            milkSolidsFraction = r.IMix.MilkSolids.PWVal;
            cocoaSolidsFraction = r.IMix.CocoaSolids.PWVal;
        }

        /// <summary>
        /// Calculates ice cream density (kg/mÂ³) for the mix given temperature.
        /// Based on Pons et al. (2020) and Hartel et al. (2018), with simplified ice fraction.
        /// </summary>
        /// <param name="temperature">Temperature (Â°C).</param>
        /// <returns>Density (kg/mÂ³).</returns>
        public double CalculateDensity(double temperature)
        {
            double iceFraction = GetIceFraction(temperature);

            double density = (waterFraction - iceFraction) * 1000 + // Unfrozen water (kg/mÂ³)
                             iceFraction * 917 +                    // Ice (kg/mÂ³)
                             fatFraction * 900 +                    // Fat (kg/mÂ³)
                             solidsFraction * 1400 +                // Solids (kg/mÂ³)
                             sugarsFraction * 1587 +                // Sugars (kg/mÂ³)
                             airFraction * 1.225 +                  // Air (kg/mÂ³)
                             alcoholFraction * 789;                 // Alcohol (kg/mÂ³)
            // Air is counted per unit mix, so dividing by 1 + airFraction spreads the mass over
            // the larger volume; overrun 100 halves the density.
            return density / (1 + airFraction);
        }

        double GetIceFraction(double temp)
        {
            // Without a freezing curve, nothing counts as frozen at any temperature.
            if (freezingCurve2 == null)
                return 0;
            // The curve gives percent frozen, scaled here to a fraction.
            return freezingCurve2.Get(temp) * 0.01;
        }

        /// <summary>
        /// Calculates the specific heat capacity (kJ/(kg*K)) of ice cream, assuming full freeze.
        /// Uses an enhanced model considering cocoa butter and cocoa solids for higher precision.
        /// </summary>
        /// <returns>Specific heat capacity in kJ/(kg*K).</returns>
        public double CalculateSpecificHeatCapacity()
        {
            // Specific heat capacities (kJ/(kg*K)) at 0Â°C
            double cpWater = 4.18;      // Water
            double cpSugars = 1.6;     // Sucrose (assuming glucose-fructose similar)
            double cpMilkFat = 1.8;    // Milk fat (typical value)
            double cpCocoaFat = 2.1;   // Cocoa butter (higher due to higher melting point)
            double cpNonFatSolids = 1.7; // Proteins and other non-fat solids (converging to ice behavior)
            double cpCocoaSolids = 1.4;  // Cocoa solids (lower, closer to ice)
            double cpAlcohol = 2.4;    // Alcohol (if present)

            // Sugars and cocoa solids are taken out of the solids term so they are only weighted
            // once, by their own cp.
            double nonCocoaSolids = solidsFraction - cocoaSolidsFraction - sugarsFraction;
            // The clamp keeps the solids term at zero when sugars plus cocoa solids exceed the
            // solids fraction.
            nonCocoaSolids = Math.Max(0, nonCocoaSolids); // Ensure non-negative

            // Calculate total specific heat
            double cp =
                waterFraction * cpWater +                           // Water
                sugarsFraction * cpSugars +                         // Sugars
                (fatFraction - cocoaFatFraction) * cpMilkFat +      // Milk fat
                cocoaFatFraction * cpCocoaFat +                     // Cocoa fat
                nonCocoaSolids * cpNonFatSolids +                // Non - cocoa solids
                cocoaSolidsFraction * cpCocoaSolids +               // Cocoa solids
                alcoholFraction * cpAlcohol;                        // Alcohol
            // The result is in kJ/(kg*K), while the temperature overload returns J/(kg*K), 1000
            // times larger.
            return cp; // kJ/(kg*K)
        }

        /// <summary>
        /// Calculates specific heat capacity (J/(kgÂ·K)) for the mix given temperature.
        /// Adjusts for ice fraction, using higher cp for ice (2090 J/(kgÂ·K)).
        /// </summary>
        /// <param name="temperature">Temperature (Â°C).</param>
        /// <returns>Specific heat capacity (J/(kgÂ·K)).</returns>
        public double CalculateSpecificHeatCapacity(double temperature)
        {
            double iceFraction = GetIceFraction(temperature);
            // Ice is taken out of the water, so the curve must not report more ice than
            // waterFraction.
            double waterUnfrozen = waterFraction - iceFraction;

            double cpWater = 4180; // Water
            double cpIce = 2090;   // Ice
            double cpSolidsNoSugar = 1600; // Solids without sugar
            double cpFat = 1800;   // Fat
            double cpSolids = 1600;// Solids
            double cpAlcohol = 2400; // Alcohol

            // With a waterFraction of zero, this ratio and the result are not finite. With sugars
            // 0.15 and water 0.6 it is 0.25.
            var sugarInWater = sugarsFraction/waterFraction;
            // Sugar dissolved in the liquid lowers its cp; for a ratio of 0.25, 0.75*4180 +
            // 0.25*1600 = 3535.
            double cpWaterUnfrozen = (1- sugarInWater) * cpWater +
                                     sugarInWater * cpSolidsNoSugar; // unfrozen water

            double cp = waterUnfrozen * cpWaterUnfrozen + // Unfrozen water
                        iceFraction * cpIce +            // Ice
                        fatFraction * cpFat +            // Fat
                        solidsFraction * cpSolids +      // Solids
                        alcoholFraction * cpAlcohol;     // Alcohol
            return cp;
        }

        /// <summary>
        /// Calculates thermal conductivity (W/(mÂ·K)) for the mix given temperature.
        /// Adjusts for ice fraction, using higher k for ice (2.2 W/(mÂ·K)) and adds air contribution.
        /// </summary>
        /// <param name="temperature">Temperature (Â°C).</param>
        /// <returns>Thermal conductivity (W/(mÂ·K)).</returns>
        public double CalculateThermalConductivity(double temperature)
        {
            double iceFraction = GetIceFraction(temperature);
            double waterUnfrozen = waterFraction - iceFraction;

            double kWater = 0.6;  // Water
            double kIce = 2.2;    // Ice
            double kFat = 0.2;    // Fat
            double kSolids = 0.4; // Solids
            double kAir = 0.026;  // Air
            double kSugars = 0.2; // Sugar
            double kAlcohol = 0.2; // Alcohol

            // This is the same sugar-in-water ratio as in the heat capacity, with the same limit
            // at zero water.
            var sugarInWater = sugarsFraction / waterFraction;
            // For a ratio of 0.25, 0.75*0.6 + 0.25*0.2 = 0.5.
            double kWaterUnfrozen = (1 - sugarInWater) * kWater +
                                     sugarInWater * kSugars;
            double k = waterUnfrozen * kWaterUnfrozen + // Unfrozen water
                       iceFraction * kIce +            // Ice
                       fatFraction * kFat +            // Fat
                       solidsFraction * kSolids +      // Solids
                       airFraction * kAir +            // Air
                       alcoholFraction * kAlcohol;     // Alcohol
            return k;
        }

        public string CreateTable(double t1, double t2, double step)
        {
            StringBuilder sr = new StringBuilder();
            {
                sr.AppendLine("Temperature (Â°C)\tDensity (kg/mÂ³)\tSpecific Heat (J/(kgÂ·K))\tThermal Conductivity (W/(mÂ·K))");

                // Step must be positive, or the loop never ends when t1 <= t2. Repeated adding can
                // push t just past t2, so the last row may be dropped. If t1 > t2, only the header
                // is written.
                for (double t = t1; t <= t2; t += step)
                {
                    double density = CalculateDensity(t);
                    double specificHeat = CalculateSpecificHeatCapacity(t);
                    double thermalConductivity = CalculateThermalConductivity(t);
                    // Values are formatted with the current culture and separated by tabs.
                    sr.AppendLine($"{t}\t{density}\t{specificHeat}\t{thermalConductivity}");
                }
            }
            return sr.ToString();
        }
    }
}
