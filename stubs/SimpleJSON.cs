// Stand-in for the SimpleJSON library (save data): nodes keep every value as a string; text goes through System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public abstract class JSONNode
	{
		// A missing key gives real null.
		public virtual JSONNode this[string key]
		{
			get { return null; }
			set { }
		}

		public virtual string Value
		{
			get { return ""; }
			set { }
		}

		public int AsInt
		{
			get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
		}

		public float AsFloat
		{
			get { float v; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; }
		}

		public bool AsBool
		{
			get { bool v; return bool.TryParse(Value, out v) && v; }
		}

		public static implicit operator JSONNode(string s)
		{
			return new JSONData(s);
		}

		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
				return From(doc.RootElement);
		}

		static JSONNode From(JsonElement e)
		{
			// An array becomes one string holding its raw JSON text here, where SimpleJSON builds
			// a JSONArray; numbers, true, false and null likewise come back as strings.
			if (e.ValueKind != JsonValueKind.Object)
				return new JSONData(e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText());
			JSONClass c = new JSONClass();
			foreach (JsonProperty p in e.EnumerateObject())
				c[p.Name] = From(p.Value);
			return c;
		}

		public override string ToString()
		{
			MemoryStream ms = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(w);
			return Encoding.UTF8.GetString(ms.ToArray());
		}

		internal abstract void Write(Utf8JsonWriter w);
	}

	public class JSONClass : JSONNode
	{
		Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

		public override JSONNode this[string key]
		{
			get { JSONNode n; return items.TryGetValue(key, out n) ? n : null; }
			set { if (value == null) items.Remove(key); else items[key] = value; }
		}

		public int Count
		{
			get { return items.Count; }
		}

		public IEnumerable<string> Keys
		{
			get { return items.Keys; }
		}

		internal override void Write(Utf8JsonWriter w)
		{
			w.WriteStartObject();
			foreach (KeyValuePair<string, JSONNode> kv in items)
			{
				w.WritePropertyName(kv.Key);
				kv.Value.Write(w);
			}
			w.WriteEndObject();
		}
	}

	public class JSONData : JSONNode
	{
		string value;

		public JSONData(string value)
		{
			this.value = value ?? "";
		}

		public override string Value
		{
			get { return value; }
			set { this.value = value ?? ""; }
		}

		internal override void Write(Utf8JsonWriter w)
		{
			w.WriteStringValue(value);
		}
	}
}
