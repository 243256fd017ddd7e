/*
 * Turns free text, ingredient names, source nutrition items and recipes into chat-completion
 * requests, and maps the replies back into app objects. Translate and GetRecipeAnalysisAsync post
 * their own requests and return the reply text. FromNameAsync, FromIngredientAsync and Analyze all
 * go through OpenAiIngredientHelper.GetDerivedIngredientDataAsync, whose percent-scale result
 * ToIngredient turns into fractions. Each request method builds and disposes its own HttpClient
 * and reads the key from OpenAIKey.Key, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Presentation;
using IceCreamCalculator;

namespace IceCreamCalculatorOpenAI
{
	public class OpenAI
	{
		public OpenAI() { }
		/// <summary>
		/// Translates text into the language named by to and returns the trimmed reply. On a
		/// non-success status or any exception it shows a message box naming the target and returns
		/// GPT.Empty, so callers only see failure as that value.
		/// </summary>
		public static async Task<string> Translate(string text, string to)
		{
			var apiKey = OpenAIKey.Key;

			using var client = new HttpClient();
			client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(GPT.Bearer, apiKey);

			var userPrompt = GPT.PromptTranslateTextUntil + to + GPT.Colon + text;

			// The two system messages go ahead of the user prompt, in array order.
			var payload = new
			{
				model = ICCForm.GPTModel,
				messages = new[]
				{
				new { role = GPT.Systems, content = GPT.ResctrictionTranslate},
				new { role = GPT.Systems, content = GPT.RemoveQuote},
				new { role = GPT.Users, content = userPrompt }
			}
			};

			// Serialization, the request and the JSON walk all sit inside this try, so a reply
			// without the expected properties throws into the catch instead of reaching the
			// caller.
			try
			{


				var json = JsonSerializer.Serialize(payload);
				var content = new StringContent(json, Encoding.UTF8, GPT.Json);

				var response = await client.PostAsync(GPT.OpenAIApiChatURL, content);
				var responseContent = await response.Content.ReadAsStringAsync();

				if (response.IsSuccessStatusCode)
				{
					using var doc = JsonDocument.Parse(responseContent);
					var msg = doc.RootElement
						.GetProperty(GPT.Choices)[0]
						.GetProperty(GPT.Message)
						.GetProperty(GPT.Content)
						.GetString();

					return msg.Trim();
				}
				else
				{
					MessageBox.Show(GPT.ErrorTranslationLanguage + to);
				}

			}
			catch (Exception ex)
			{
				MessageBox.Show(GPT.ErrorTranslation + to + GPT.EscapeN + ex.Message);
			}

			return GPT.Empty;
		}

		/// <summary>
		/// Estimates an ingredient from its name and description alone, because the nutrition label
		/// is sent with every field unset. Any exception from the helper, including its non-success
		/// HTTP exception, becomes null, as does a null result.
		/// </summary>
		public static async Task<Ingredient> FromNameAsync(string name, string description)
		{
			IngredientEstimationRequest request = new IngredientEstimationRequest()
			{
				ingredient = name,
				comment = description,
				nutrition_label = new NutritionLabel()
			};


			IngredientMacroEstimationResult result;
			try
			{
				result = await OpenAiIngredientHelper.GetDerivedIngredientDataAsync(request);
			}
			catch (System.Exception)
			{
				return null;
			}
			if (result == null) return null;
			return ToIngredient(name, description, result);
		}

		/// <summary>
		/// Same flow as FromNameAsync, but the label is seeded with ui's nutrient values. The
		/// comment is the prefix and description, then a new line with brand and fdcId joined by a
		/// tab: description "vanilla", brand B and id 123 give prefix + "vanilla", newline,
		/// "B\t123".
		/// </summary>
		public static async Task<Ingredient> FromIngredientAsync(string name, string description, USDAItem ui)
		{
			IngredientEstimationRequest request = new IngredientEstimationRequest();
			request.ingredient = (name);
			request.comment = GPT.CommentPrefix + (description) + Environment.NewLine + ui.Brand + "\t" + ui.fdcId.ToString();
			request.nutrition_label = new NutritionLabel()
			{
				Protein = ui.Protein,
				TotalFat = ui.TotalFat,
				TotalSugars = ui.TotalSugars,
				AddedSugars = ui.AddedSugar,
				Alcohol = ui.Alcohol,
				Lactose = ui.Lactose,
				Fiber = ui.Fiber,
				VitaminD = ui.VitaminD,
				Calcium = ui.Calcium,
				Iron = ui.Iron,
				Potassium = ui.Potassium,
				Cholesterol = ui.Cholesterol,
				SaturatedFat = ui.SaturatedFat,
				TransFat = ui.TransFat,
				Carbohydrates = ui.Carbs,
				EnergyKCAL = ui.KCAL,
				Maltose = ui.Maltose,
				Glucose = ui.Glucose,
				Sucrose = ui.Sucrose,
				Fructose = ui.Fructose,
				Galactose = ui.Galactose,
				Starch = ui.Starch,
				Sodium = ui.Sodium,
				Salt = ui.Salt,
				Water = ui.Water
			};

			IngredientMacroEstimationResult result;
			try
			{
				result = await OpenAiIngredientHelper.GetDerivedIngredientDataAsync(request);
			}
			catch (System.Exception)
			{
				return null;
			}
			if (result == null) return null;
			return ToIngredient(name, description, result);
		}

		/// <summary>
		/// Scales the model's percent-scale result into fractions of 1, so a Protein of 12.5
		/// becomes 0.125. PAC and POD are each a sum over six sugars of grams times that sugar's
		/// Ingredient coefficient. Water is derived by subtraction, not read from the result.
		/// </summary>
		static Ingredient ToIngredient(string name, string description, IngredientMacroEstimationResult result)
		{
			double iryD = Ingredient.SucrosePAC * result.Sucrose;
			double iryN = Ingredient.SucrosePOD * result.Sucrose;
			double gD = Ingredient.GlucosePAC * result.Glucose;
			double gN = Ingredient.GlucosePOD * result.Glucose;
			double fD = Ingredient.FructosePAC * result.Fructose;
			double fN = Ingredient.FructosePOD * result.Fructose;
			double lD = Ingredient.LactosePAC * result.Lactose;
			double lN = Ingredient.LactosePOD * result.Lactose;
			double mD = Ingredient.MaltosePAC * result.Maltose;
			double mN = Ingredient.MaltosePOD * result.Maltose;
			double GD = Ingredient.GalactosePAC * result.Galactose;
			double GN = Ingredient.GalactosePOD * result.Galactose;
			double pac = (iryD + gD + fD + lD + mD + GD);
			double pod = (iryN + gN + fN + lN + mN + GN);
			// Water is what remains of 100 after ash, protein, fat, carbohydrates and alcohol.
			// With ash 1, protein 3, fat 10, carbohydrates 20 and alcohol 0 it is 66, so
			// totalSolids is 34 and the stored values are 0.66 and 0.34. Fields the model left out
			// arrive as 0 and raise this figure.
			double h2o = 100f - result.Ash - result.Protein - result.TotalFat - result.Carbohydrates - result.Alcohol;
			double totalSolids = 100f - h2o;
			Ingredient r = new Ingredient();
			r.Name = name;
			// An empty description adds no line, so Info then starts with the confidence text. The
			// rationale is appended only when it is not null.
			if (description != GPT.Empty) r.Info = description + Environment.NewLine;
			r.Info += GPT.Confidence + result.Confidence;
			if (result.macro_rationale != null) r.Info += Environment.NewLine + result.macro_rationale;
			r.TotalSolids.Val = totalSolids / 100;
			r.Water.Val = h2o/100;
			r.Protein.Val = result.Protein / 100;
			r.TotalFat.Val = result.TotalFat / 100;
			r.TotalSugars.Val = result.TotalSugars / 100;
			r.AddedSugars.Val = result.AddedSugars / 100;
			r.Carbohydrates.Val = result.Carbohydrates/ 100;
			r.Alcohol.Val = result.Alcohol/100;
			r.Lactose.Val = result.Lactose/100;
			r.Fiber.Val = result.Fiber/100;
			r.VitaminD.Val = result.VitaminD / 100;
			r.Calcium.Val = result.Calcium / 100;
			r.Iron.Val = result.Iron / 100;
			r.Potassium.Val = result.Potassium / 100;
			r.Cholesterol.Val = result.Cholesterol / 100;
			r.SaturatedFat.Val = result.SaturatedFat / 100;
			r.Salt.Val = result.Salt / 100;
			r.Sodium.Val = result.Sodium / 100;
			r.TransFat.Val = result.TransFat / 100;
			r.Water.Val = h2o / 100;
			r.CacaoFat.Val = result.CocoaFat / 100;
			r.MilkFat.Val = result.ButterFat / 100;
			r.CocoaSolids.Val = result.CocoaSolids / 100;
			r.MSNF.Val = result.MSNF / 100;
			r.PAC.Val = pac/ 100;
			r.POD.Val = pod/ 100;
			// When carbohydrates fall below fiber, fiber is added to them, so 0.02 and 0.05 become
			// 0.07. Water and total solids were already computed from the raw figure and stay as
			// they are.
			if (r.Carbohydrates.Val < r.Fiber.Val)  r.Carbohydrates.Val += r.Fiber.Val;
			// These calls run only after every fraction above is assigned. Energy is set last,
			// from CalcKCAL.
			r.CalcOtherSolids();
			r.CalcHardeningFactor();
			r.Energy.Val = r.CalcKCAL();
			return r;
		}

		/// <summary>
		/// Sends an existing ingredient's name, comment and four label values, then shows the full
		/// result as indented JSON. Fractions are multiplied by 100 to match the result's scale, so
		/// a Protein.Val of 0.035 is sent as 3.5. Being async void, it cannot be awaited, and
		/// errors appear only through the catch's message box.
		/// </summary>
		public static async void Analyze(Ingredient i)
		{
			try
			{
				IngredientMacroEstimationResult
					result = await OpenAiIngredientHelper.GetDerivedIngredientDataAsync(
						new IngredientEstimationRequest()
						{
							ingredient = i.Name,
							comment = i.Comment,
							nutrition_label = new NutritionLabel()
							{
								Protein = i.Protein.Val * 100,
								TotalFat = i.TotalFat.Val * 100,
								TotalSugars = i.TotalSugars.Val * 100,
								Alcohol = i.Alcohol.Val * 100
							}
						});
				// PAC, POD and water use the same formulas as ToIngredient.
				double iryD = Ingredient.SucrosePAC * result.Sucrose;
				double iryN = Ingredient.SucrosePOD * result.Sucrose;
				double gD = Ingredient.GlucosePAC * result.Glucose;
				double gN = Ingredient.GlucosePOD * result.Glucose;
				double fD = Ingredient.FructosePAC * result.Fructose;
				double fN = Ingredient.FructosePOD * result.Fructose;
				double lD = Ingredient.LactosePAC * result.Lactose;
				double lN = Ingredient.LactosePOD * result.Lactose;
				double mD = Ingredient.MaltosePAC * result.Maltose;
				double mN = Ingredient.MaltosePOD * result.Maltose;
				double GD = Ingredient.GalactosePAC * result.Galactose;
				double GN = Ingredient.GalactosePOD * result.Galactose;
				double pac = (iryD + gD + fD + lD + mD + GD);
				double pod = (iryN + gN + fN + lN + mN + GN);
				double h2o = 100f - result.Ash - result.Protein - result.TotalFat - result.Carbohydrates - result.Alcohol;
				new Ingredient(i)
				{
					Protein = { Val = result.Protein / 100 },
					TotalFat = { Val = result.TotalFat / 100 },
					TotalSugars = { Val = result.TotalSugars / 100 },
					Alcohol = { Val = result.Alcohol / 100 },
					Lactose = {Val = result.Lactose/100},
					Starch = {Val = result.Starch/100},
					Fiber = {Val = result.Fiber/100},
					VitaminD = {Val = result.VitaminD/100},
					Calcium = {Val = result.Calcium/100},
					Iron = {Val = result.Iron/100},
					Potassium = {Val = result.Potassium/100},
					Cholesterol = {Val = result.Cholesterol/100},
					SaturatedFat = {Val = result.SaturatedFat/100},
					TransFat = {Val =result.TransFat/100},
					Water = {Val = h2o /100},
					CacaoFat = {Val =result.CocoaFat/100},
					MilkFat = {Val = result.ButterFat/100},
					CocoaSolids = {Val = result.CocoaSolids/100},
					MSNF = {Val = result.MSNF/100},
					PAC = {Val = pac},
					POD = {Val = pod}
				}.CalcOtherSolids();
				MessageBox.Show(JsonSerializer.Serialize(
					result,
					new JsonSerializerOptions { WriteIndented = true }));
			}
			catch (Exception ex)
			{
				MessageBox.Show(GPT.Error + ex.Message);
			}
		}



		/// <summary>
		/// Sends every ingredient's name and weight. For each chart item whose DataName is a key of
		/// the recipe's data dictionary, it also sends that item's Min and Max with the recipe's
		/// value. Items with no matching key are skipped, so no overlap sends an empty property
		/// list.
		/// </summary>
		internal static async Task<string> AnalyzeRecipe(Recipe standard, Chart c)
		{
			var input = new RecipeAnalysisRequest()
			{
				RecipeName = standard.Name,
				Ingredients = new List<RecipeAnalysisRequest.IngredientEntry>(),
				RecipeProperties = new List<RecipeAnalysisRequest.RecipeProperty>()
			};
			foreach (var i in standard.Ingredients)
			{
				input.Ingredients.Add(new RecipeAnalysisRequest.IngredientEntry()
				{
					Name = i.Name,
					AmountG = i.Weight
				});
			}

			var recipeProps = standard.GetDataDict(true);


			foreach (var item in c.Items)
			{
				if (recipeProps.ContainsKey(item.DataName))
				{
					input.RecipeProperties.Add(new()
					{
						Min = item.Min,
						Max = item.Max,
						Name = item.DataName,
						Value = recipeProps[item.DataName].V
					});
				}
			}
			return await GetRecipeAnalysisAsync(input);
		}

		/// <summary>
		/// Puts the request as JSON in the user message, under a system prompt read from the file
		/// named by GPT.RecipeAnalyzerInstruction, and returns the message content untrimmed.
		/// Nothing is caught: file, network and parse errors propagate, as does a non-success
		/// status, thrown with its code and body.
		/// </summary>
		public static async Task<string> GetRecipeAnalysisAsync(RecipeAnalysisRequest input)
		{
			var apiKey = OpenAIKey.Key;

			var command = GPT.RecipeAnalyzerInstruction;
			var systemPrompt = File.ReadAllText(command);

			using var client = new HttpClient();
			client.DefaultRequestHeaders.Add(GPT.XAPIKeyHeader, GPT.BearerPrefix + apiKey);
			var payload = new
			{
				model = ICCForm.GPTModel,
				temperature = 0,
				messages = new[]
				{
				new { role = GPT.Systems, content = systemPrompt },
				new { role = GPT.Users, content = JsonSerializer.Serialize(input) }
			}
			};

			var content = new StringContent(JsonSerializer.Serialize(payload), Encoding.UTF8, GPT.Json);
			var response = await client.PostAsync(GPT.OpenAIApiChatURL, content);

			if (!response.IsSuccessStatusCode)
			{
				var errorContent = await response.Content.ReadAsStringAsync();
				throw new Exception($"OpenAI API returned {response.StatusCode}:\n{errorContent}");
			}

			var json = await response.Content.ReadAsStringAsync();
			using var doc = JsonDocument.Parse(json);

			var msg = doc.RootElement
				   .GetProperty(GPT.Choices)[0]
				   .GetProperty(GPT.Message)
				   .GetProperty(GPT.Content)
				   .GetString();

			return msg;
		}
	}

	/// <summary>
	/// Written with default serializer options, so the lowercase property names are the JSON field
	/// names.
	/// </summary>
	public class ChatMessage
	{
		public string role { get; set; }
		public string content { get; set; }
	}

	public class FunctionCall
	{
		public string name { get; set; }
	}

	public class FunctionSchema
	{
		public string name { get; set; }
		public string description { get; set; }
		public FunctionParameters parameters { get; set; }
	}

	public class FunctionParameters
	{
		public string type { get; set; } = GPT.Object;
		public Dictionary<string, JsonSchemaProperty> properties { get; set; }
		public string[] required { get; set; }
	}


	/// <summary>
	/// Setting both functions and function_call makes the model answer through the named function's
	/// arguments instead of plain message content.
	/// </summary>
	public class ChatPayload
	{
		public string model { get; set; }
		public int temperature { get; set; } = 0;
		public ChatMessage[] messages { get; set; }
		public FunctionSchema[] functions { get; set; }
		public FunctionCall function_call { get; set; }
	}

	/// <summary>
	/// Serialized whole into GetRecipeAnalysisAsync's user message, with property names as written.
	/// AmountG carries the ingredient's Weight, and each RecipeProperty pairs a recipe value with a
	/// chart item's Min and Max.
	/// </summary>
	public class RecipeAnalysisRequest
	{
		public string RecipeName { get; set; }

		public List<IngredientEntry> Ingredients { get; set; }

		public List<RecipeProperty> RecipeProperties { get; set; }

		public class IngredientEntry
		{
			public string Name { get; set; }
			public double AmountG { get; set; }
		}

		public class RecipeProperty
		{
			public string Name { get; set; }
			public double Value { get; set; }
			public double Min { get; set; }
			public double Max { get; set; }
		}
	}
}
