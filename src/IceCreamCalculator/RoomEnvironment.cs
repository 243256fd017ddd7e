using System;
using System.Collections.Generic;
using System.Linq;

namespace IceCreamCalculator
{
    /// <summary>
    /// Ambient temperature and airflow name of a room. In GetHeatTransferCoefficient, surfaceType
    /// is matched case-sensitively, and any value other than "TopSurface" or a solid/closed
    /// "Bottom" gets the wall rule. For example, slow airflow on aluminum walls gives 10 × 0.6 = 6,
    /// while a closed aluminum bottom gives (10 + 5) × 0.6 = 9.
    /// </summary>
    public class RoomEnvironment
    {
        private readonly double ambientTemp;
        private readonly string airflow;

        public double AmbientTemp => ambientTemp;
        public string Airflow => airflow;


        /// <summary>
        /// airflow must not be null, and neither may the material passed later, because both are
        /// lowered with ToLower. Unknown names fall back to 5.0 and 1.0.
        /// </summary>
        public RoomEnvironment(double ambientTemp, string airflow)
        {
            this.ambientTemp = ambientTemp;
            this.airflow = airflow;
        }

        /// <summary>
        /// Determines the heat transfer coefficient (h) for a container face based on airflow, container properties, and face type.
        /// </summary>
        /// <param name="surfaceType">The type of surface: "TopSurface" (top face), "Walls" (side faces), or "Bottom" (bottom face).</param>
        /// <param name="bottomType">The type of bottom: "Solid" or "Closed" for a closed bottom, other values (e.g., "Mesh") for open bottom. Ignored for "Top" and "Sides".</param>
        /// <param name="material">The material of the sides/bottom: e.g., "stainless_steel", "plastic", "aluminum".</param>
        /// <param name="haslid">If the container is closed with a lid</param>
        /// <returns>The heat transfer coefficient (W/(mÂ²Â·K)).</returns>
        public  double GetHeatTransferCoefficient(string surfaceType, string bottomType, string material, bool haslid)
        {
            // Base coefficients for airflow speed (W/(mÂ²Â·K))
            var airflowCoefficients = new Dictionary<string, double>
    {
        {"still", 5.0}, {"slow", 10.0}, {"fast", 15.0}
    };

            // Material multipliers (relative to stainless steel)
            var materialMultipliers = new Dictionary<string, double>
    {
        {"stainless_steel", 1.0}, {"plastic", 0.8}, {"aluminum", 0.6}
    };

            // Get base coefficient from airflow
            double base_coefficient = airflowCoefficients.ContainsKey(Airflow.ToLower())
                ? airflowCoefficients[Airflow.ToLower()]
                : 5.0; // Default to 'still' if invalid

            // Get material multiplier
            double material_multiplier = materialMultipliers.ContainsKey(material.ToLower())
                ? materialMultipliers[material.ToLower()]
                : 1.0; // Default to stainless_steel

            // Determine coefficient based on surface type and container properties
            if (surfaceType == "TopSurface")
            {
                // With a lid the top transfers heat through the container material
                if (haslid)
                    return base_coefficient*material_multiplier;
                // Without a lid the material multiplier is left out, so "fast" airflow gives 15
                // for any material. With a plastic lid it gives 15 × 0.8 = 12.
                return base_coefficient;
            }
            else if (surfaceType == "Bottom" && (string.Equals(bottomType, "solid", StringComparison.OrdinalIgnoreCase) || string.Equals(bottomType, "closed", StringComparison.OrdinalIgnoreCase)))
            {
                // Closed bottom: add contact resistance (e.g., 5 W/(mÂ²Â·K)) for conduction to counter.
                return (base_coefficient + 5.0) * material_multiplier;
            }
            else
            {
                // Walls or open bottom: use airflow-based coefficient, adjusted for material
                return base_coefficient * material_multiplier;
            }
        }
    }
}
