// Stand-in for the SimpleJSON parser: JSONNode and JSONArray read through System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	/// <summary>
	/// A node of a parsed document. A missing key or index gives a node that exists not: its Value
	/// is "", its numbers 0 and false, its Count 0, and it converts to a null string.
	/// </summary>
	public class JSONNode
	{
		private static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true };

		private readonly JsonElement element;
		private readonly bool exists;

		internal JSONNode(JsonElement element, bool exists) {
			this.element = element;
			this.exists = exists;
		}

		public static JSONNode Parse(string aJSON) {
			using (JsonDocument d = JsonDocument.Parse(aJSON, Options)) {
				return new JSONNode(d.RootElement.Clone(), true);
			}
		}

		private JsonValueKind Kind {
			get { return exists ? element.ValueKind : JsonValueKind.Undefined; }
		}

		public JSONNode this[string aKey] {
			get {
				JsonElement child;
				if (Kind == JsonValueKind.Object && element.TryGetProperty(aKey, out child)) {
					return new JSONNode(child, true);
				}
				return new JSONNode(default(JsonElement), false);
			}
		}

		public JSONNode this[int aIndex] {
			get {
				if (0 <= aIndex && aIndex < Count && Kind == JsonValueKind.Array) {
					return new JSONNode(element[aIndex], true);
				}
				return new JSONNode(default(JsonElement), false);
			}
		}

		public int Count {
			get {
				switch (Kind) {
				case JsonValueKind.Array:
					return element.GetArrayLength();
				case JsonValueKind.Object:
					int n = 0;
					foreach (JsonProperty p in element.EnumerateObject()) {
						n++;
					}
					return n;
				default:
					return 0;
				}
			}
		}

		public string Value {
			get {
				switch (Kind) {
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
				case JsonValueKind.True:
				case JsonValueKind.False:
					return element.GetRawText();
				default:
					return "";
				}
			}
		}

		private double Number {
			get {
				double v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
			}
		}

		public int AsInt {
			get { return (int)Number; }
		}

		public float AsFloat {
			get { return (float)Number; }
		}

		public bool AsBool {
			get {
				bool v;
				return bool.TryParse(Value, out v) && v;
			}
		}

		public JSONArray AsArray {
			get { return new JSONArray(Kind == JsonValueKind.Array ? element : default(JsonElement), Kind == JsonValueKind.Array); }
		}

		public static implicit operator string(JSONNode d) {
			return d == null || !d.exists ? null : d.Value;
		}

		/// <summary>
		/// Gives the node's source text as written, spacing included, unlike SimpleJSON, which
		/// builds a fresh serialization.
		/// </summary>
		public override string ToString() {
			return exists ? element.GetRawText() : "";
		}
	}

	public class JSONArray : JSONNode
	{
		internal JSONArray(JsonElement element, bool exists) : base(element, exists) {
		}
	}
}
