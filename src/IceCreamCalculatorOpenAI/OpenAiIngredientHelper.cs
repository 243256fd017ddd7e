/*
 * Asks the model to estimate an ingredient's composition through a forced function call, then
 * deserializes the call's arguments into an IngredientMacroEstimationResult. The function's
 * parameter schema comes from BuildOpenAIFunctionProperties reflecting over that result type, so
 * the schema follows the class's properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http.Headers;
using System.Reflection;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using IceCreamCalculator;


namespace IceCreamCalculatorOpenAI
{
	public static class OpenAiIngredientHelper
	{
		/// <summary>
		/// Throws on a non-success status with its code and body, on a missing prompt file, and on
		/// a reply without the expected shape. The callers in OpenAI catch these.
		/// </summary>
		public static async Task<IngredientMacroEstimationResult> GetDerivedIngredientDataAsync(IngredientEstimationRequest input)
		{
			var apiKey = OpenAIKey.Key;

			var command = GPT.DataCalculatorInstruction;
			var systemPrompt = File.ReadAllText(command);

			using var client = new HttpClient();
			client.DefaultRequestHeaders.Add(GPT.XAPIKeyHeader, GPT.BearerPrefix + apiKey);

			var functionSchema = new FunctionSchema
			{
				name = GPT.MacroEstimation.FunctionName,
				description = GPT.MacroEstimation.Description,
				parameters = new FunctionParameters
				{
					properties = BuildOpenAIFunctionProperties<IngredientMacroEstimationResult>(),
					required = new[] { "Protein", "TotalFat", "TotalSugars", "Alcohol", "Confidence", "macro_rationale" }
				}
			};

			var payload = new ChatPayload
			{
				model = ICCForm.GPTModel,
				temperature = 0,
				messages = new[]
				{
				new ChatMessage { role = GPT.Systems, content = systemPrompt },
				new ChatMessage { role = GPT.Users, content = JsonSerializer.Serialize(input) }
			},
				functions = new[] { functionSchema },
				function_call = new FunctionCall { name = GPT.MacroEstimation.FunctionName }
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
			// With function_call set, the answer arrives as a JSON string under the arguments
			// property. ToString on that string element gives its text, which is then parsed again
			// case-insensitively.
			var args = doc.RootElement
				.GetProperty(GPT.Choices)[0]
				.GetProperty(GPT.Message)
				.GetProperty(GPT.FunctionCall)
				.GetProperty(GPT.Arguments);

			return JsonSerializer.Deserialize<IngredientMacroEstimationResult>(
				args.ToString(),
				new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
		}

		/// <summary>
		/// Maps each public instance property of T to a schema entry keyed by its JsonPropertyName,
		/// or by its own name when it has none. String, float, double, decimal, int and bool get
		/// matching JSON types; any other type, including nullable double, falls back to string. A
		/// string property named Solubility, in any case, also gets a three-value enum, and a
		/// repeated JSON name keeps the last property.
		/// </summary>
		public static Dictionary<string, JsonSchemaProperty> BuildOpenAIFunctionProperties<T>()
		{
			var propertiesInfo = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
			var dict = new Dictionary<string, JsonSchemaProperty>();

			foreach (var prop in propertiesInfo)
			{
				var jsonName = prop.GetCustomAttribute<JsonPropertyNameAttribute>()?.Name
							   ?? prop.Name;

				var type = prop.PropertyType;

				var schema = new JsonSchemaProperty();

				if (type == typeof(string))
				{
					schema.type = GPT.String;
					if (jsonName.Equals("Solubility", StringComparison.OrdinalIgnoreCase))
					{
						schema.@enum = new[] { GPT.High, GPT.Moderate, GPT.Low };
					}
				}
				else if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
				{
					schema.type = GPT.Number;
				}
				else if (type == typeof(int))
				{
					schema.type = GPT.Integer;
				}
				else if (type == typeof(bool))
				{
					schema.type = GPT.Boolean;
				}
				else
				{
					schema.type = GPT.String; // fallback
				}

				dict[jsonName] = schema;
			}

			return dict;
		}
	}
}
