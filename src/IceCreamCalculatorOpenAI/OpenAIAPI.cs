/*
 * Declares the JSON shapes exchanged with the ingredient estimator: the request, carrying a name,
 * a comment and a nutrition label, and the result the model returns as function-call arguments.
 * The JsonPropertyName attributes fix the wire names of both. For the result, those names also
 * become the parameter names of the function schema that OpenAiIngredientHelper builds by
 * reflection, so renaming a result property changes what the model is asked to fill.
 */
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Wordprocessing;
using IceCreamCalculator;
using System.Net.Http.Headers;
namespace IceCreamCalculatorOpenAI
{
	/// <summary>
	/// Serialized as the user message of GetDerivedIngredientDataAsync.
	/// </summary>
	public class IngredientEstimationRequest
	{
		[JsonPropertyName("ingredient")]
		public string ingredient { get; set; }

		[JsonPropertyName("comment")]
		public string comment { get; set; }

		[JsonPropertyName("nutrition_label")]
		public NutritionLabel nutrition_label { get; set; }
	}
	/// <summary>
	/// Every field is nullable, so a nutrient can be left unknown. No ignore condition is set, so
	/// unset fields are still written, as JSON null. Callers fill it on the result's percent scale,
	/// multiplying Ingredient fractions by 100.
	/// </summary>
	public class NutritionLabel
	{
		[JsonPropertyName("EnergyKCAL")]
		public double? EnergyKCAL { get; set; }

		[JsonPropertyName("Protein")]
		public double? Protein { get; set; }

		[JsonPropertyName("TotalFat")]
		public double? TotalFat { get; set; }

		[JsonPropertyName("SaturatedFat")]
		public double? SaturatedFat { get; set; }

		[JsonPropertyName("TransFat")]
		public double? TransFat { get; set; }

		[JsonPropertyName("Cholesterol")]
		public double? Cholesterol { get; set; }

		[JsonPropertyName("Carbohydrates")]
		public double? Carbohydrates { get; set; }

		[JsonPropertyName("Fiber")]
		public double? Fiber { get; set; }

		[JsonPropertyName("SugarAlcohol")]
		public double? SugarAlcohol { get; set; }

		[JsonPropertyName("Starch")]
		public double? Starch { get; set; }

		[JsonPropertyName("TotalSugars")]
		public double? TotalSugars { get; set; }

		[JsonPropertyName("AddedSugars")]
		public double? AddedSugars { get; set; }

		[JsonPropertyName("Sucrose")]
		public double? Sucrose { get; set; }

		[JsonPropertyName("Glucose")]
		public double? Glucose { get; set; }

		[JsonPropertyName("Fructose")]
		public double? Fructose { get; set; }

		[JsonPropertyName("Lactose")]
		public double? Lactose { get; set; }

		[JsonPropertyName("Maltose")]
		public double? Maltose { get; set; }

		[JsonPropertyName("Galactose")]
		public double? Galactose { get; set; }

		[JsonPropertyName("Trehalose")]
		public double? Trehalose { get; set; }

		[JsonPropertyName("Alcohol")]
		public double? Alcohol { get; set; }

		[JsonPropertyName("Water")]
		public double? Water { get; set; }

		[JsonPropertyName("Ash")]
		public double? Ash { get; set; }

		[JsonPropertyName("Sodium")]
		public double? Sodium { get; set; }

		[JsonPropertyName("Salt")]
		public double? Salt { get; set; }

		[JsonPropertyName("VitaminD")]
		public double? VitaminD { get; set; }

		[JsonPropertyName("Calcium")]
		public double? Calcium { get; set; }

		[JsonPropertyName("Iron")]
		public double? Iron { get; set; }

		[JsonPropertyName("Potassium")]
		public double? Potassium { get; set; }
	}
	/// <summary>
	/// Result structure for OpenAI's response based on ingredient composition instructions.
	/// Each property corresponds to a nutrient or component used to calculate Solids, Milk, Water, Fat, and Sugar distribution.
	/// </summary>
	public class IngredientMacroEstimationResult
	{
		// Core macronutrients
		[JsonPropertyName("Protein")]
		public double Protein { get; set; }

		/// <summary>
		/// The result's numbers are non-nullable doubles. Any field the model leaves out
		/// deserializes as 0, and ToIngredient treats that as a real zero, which feeds straight
		/// into its water figure.
		/// </summary>
		[JsonPropertyName("Carbohydrates")]
		public double Carbohydrates { get; set; }

		[JsonPropertyName("TotalFat")]
		public double TotalFat { get; set; }

		[JsonPropertyName("ButterFat")]
		public double ButterFat { get; set; }

		[JsonPropertyName("CocoaFat")]
		public double CocoaFat { get; set; }

		// Ash & alcohol
		[JsonPropertyName("Ash")]
		public double Ash { get; set; }

		/// <summary>
		/// Alcohol is one of the six fields the function schema marks required, together with
		/// Protein, TotalFat, TotalSugars, Confidence and macro_rationale. The rest may be omitted.
		/// </summary>
		[JsonPropertyName("Alcohol")]
		public double Alcohol { get; set; }

		// Solids & MSNF
		[JsonPropertyName("CocoaSolids")]
		public double CocoaSolids { get; set; }

		/// <summary>
		/// ToIngredient stores MSNF and CocoaSolids divided by 100, like the other values.
		/// </summary>
		[JsonPropertyName("MSNF")]
		public double MSNF { get; set; }

		// Fiber
		[JsonPropertyName("Fiber")]
		public double Fiber { get; set; }

		// Minerals
		[JsonPropertyName("VitaminD")]
		public double VitaminD { get; set; }

		[JsonPropertyName("Calcium")]
		public double Calcium { get; set; }

		[JsonPropertyName("Iron")]
		public double Iron { get; set; }

		[JsonPropertyName("Potassium")]
		public double Potassium { get; set; }

		[JsonPropertyName("Sodium")]
		public double Sodium { get; set; }

		[JsonPropertyName("Salt")]
		public double Salt { get; set; }

		// Sugars & Fats
		[JsonPropertyName("AddedSugars")]
		public double AddedSugars { get; set; }

		[JsonPropertyName("Cholesterol")]
		public double Cholesterol { get; set; }

		[JsonPropertyName("SaturatedFat")]
		public double SaturatedFat { get; set; }

		[JsonPropertyName("TransFat")]
		public double TransFat { get; set; }

		// Sugar composition
		[JsonPropertyName("TotalSugars")]
		public double TotalSugars { get; set; }

		/// <summary>
		/// Sucrose, Glucose, Fructose, Lactose, Maltose and Galactose each feed PAC and POD through
		/// their own Ingredient coefficients.
		/// </summary>
		[JsonPropertyName("Sucrose")]
		public double Sucrose { get; set; }

		[JsonPropertyName("Glucose")]
		public double Glucose { get; set; }

		[JsonPropertyName("Fructose")]
		public double Fructose { get; set; }

		[JsonPropertyName("Lactose")]
		public double Lactose { get; set; }

		[JsonPropertyName("Maltose")]
		public double Maltose { get; set; }

		[JsonPropertyName("Galactose")]
		public double Galactose { get; set; }

		[JsonPropertyName("Trehalose")]
		public double Trehalose { get; set; }

		[JsonPropertyName("SugarAlcohol")]
		public double SugarAlcohol { get; set; }

		[JsonPropertyName("Starch")]
		public double Starch { get; set; }

		[JsonPropertyName("HigherOrderSugars")]
		public double HigherOrderSugars { get; set; }

		// Ingredient metadata
		[JsonPropertyName("Confidence")]
		public string Confidence { get; set; }

		/// <summary>
		/// Confidence and this rationale are the only string fields, so the schema types them as
		/// strings. ToIngredient appends the confidence to Info and adds this rationale on a new
		/// line when it is not null.
		/// </summary>
		[JsonPropertyName("macro_rationale")]
		public string macro_rationale { get; set; }
	}

}
