// Stand-in for the SimpleJSON library: the members splControl and the SDK stand-in call, with the
// parsing handed to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON) => new JSONNode(JsonDocument.Parse(aJSON).RootElement);
	}

	public class JSONNode
	{
		protected readonly JsonElement element;
		public JSONNode(JsonElement element) { this.element = element; }

		/// <summary>A missing key gives a node whose Value is empty.</summary>
		public JSONNode this[string aKey] =>
			new JSONNode(element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out var v) ? v : default);

		public string Value => element.ValueKind switch
		{
			JsonValueKind.String => element.GetString(),
			JsonValueKind.Undefined or JsonValueKind.Null => "",
			_ => element.GetRawText(),
		};

		public JSONArray AsArray => element.ValueKind == JsonValueKind.Array ? new JSONArray(element) : null;
	}

	public class JSONArray : JSONNode
	{
		public JSONArray(JsonElement element) : base(element) { }

		public IEnumerable<JSONNode> Childs
		{
			get
			{
				foreach (var c in element.EnumerateArray())
					yield return new JSONNode(c);
			}
		}
	}
}
