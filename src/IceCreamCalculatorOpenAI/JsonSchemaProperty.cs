using System.Text.Json.Serialization;

namespace IceCreamCalculatorOpenAI
{
	// one property of a function's JSON schema
	public class JsonSchemaProperty
	{
		public string type { get; set; }

		/// <summary>
		/// Left out of the JSON when null, so only enum properties carry it.
		/// </summary>
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public string[] @enum { get; set; }
	}
}
