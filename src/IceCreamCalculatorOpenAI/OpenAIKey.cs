namespace IceCreamCalculatorOpenAI
{
	// the user's OpenAI API key: setting [OpenAI] Key of ICEAPI.SettingsFileName(), empty when not set
	public static class OpenAIKey
	{
		/// <summary>
		/// Evaluated on every access; nothing is cached here.
		/// </summary>
		public static string Key => GPT.Setting("Key", GPT.Empty);
	}
}
