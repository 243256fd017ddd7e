/*
 * Holds the fixed strings used to build OpenAI chat requests and read their answers, plus values
 * from the OpenAI section of the settings file. The chat address is read through Setting with a
 * built-in default; the two instruction properties only build paths in the data folder.
 */
using System.IO;
using IceCreamCalculator;

namespace IceCreamCalculatorOpenAI
{
	// names, headers and texts of the OpenAI chat completions calls; the API's address and key are settings (section [OpenAI])
	public static class GPT
	{
		public const string Bearer = "Bearer";
		/// <summary>
		/// BearerPrefix adds the space that an Authorization header value needs between the scheme
		/// and the key.
		/// </summary>
		public const string BearerPrefix = "Bearer ";
		public const string XAPIKeyHeader = "Authorization";
		public const string Json = "application/json";
		public const string Systems = "system";
		public const string Users = "user";
		public const string Choices = "choices";
		public const string Message = "message";
		public const string Content = "content";
		public const string FunctionCall = "function_call";
		public const string Arguments = "arguments";
		public const string Object = "object";
		public const string String = "string";
		public const string Number = "number";
		public const string Integer = "integer";
		public const string Boolean = "boolean";
		public const string High = "high";
		public const string Moderate = "moderate";
		public const string Low = "low";
		public const string Empty = "";
		public const string Colon = ":\n";
		public const string EscapeN = "\n";
		public const string CommentPrefix = "Nutrition label given. Description: ";
		public const string Confidence = "AI confidence: ";
		public const string Error = "AI error: ";
		public const string ErrorTranslation = "Translation failed: ";
		public const string ErrorTranslationLanguage = "The AI service could not translate to ";
		public const string PromptTranslateTextUntil = "Translate this text to ";
		public const string ResctrictionTranslate = "You are a translator. Answer only with the translated text, nothing else.";
		public const string RemoveQuote = "Do not put the translation in quotes.";

		/// <summary>
		/// Read on every access, so a change to the settings file is seen on the next read.
		/// </summary>
		public static string OpenAIApiChatURL => Setting("ChatURL", "https://api.openai.com/v1/chat/completions");
		// system prompts: files of the data folder
		public static string DataCalculatorInstruction => Path.Combine(ICEAPI.DataFolder, "DataCalculatorInstruction.txt");
		public static string RecipeAnalyzerInstruction => Path.Combine(ICEAPI.DataFolder, "RecipeAnalyzerInstruction.txt");

		/// <summary>
		/// Opens and disposes the settings file on each call, looking the key up in the OpenAI
		/// section with def as its default.
		/// </summary>
		internal static string Setting(string key, string def)
		{
			using (IniFile ini = new IniFile(ICEAPI.SettingsFileName()))
				return ini.ReadString("OpenAI", key, def);
		}

		public static class MacroEstimation
		{
			public const string FunctionName = "ingredient_macro_estimation";
			public const string Description = "Composition of the ingredient in grams per 100 g";
		}
	}
}
