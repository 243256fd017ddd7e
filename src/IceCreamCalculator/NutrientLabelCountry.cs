/*
 * Defines two country choices for nutrient labels: EU and US.
 */
namespace IceCreamCalculator;

public enum NutrientLabelCountry { EU, US }
