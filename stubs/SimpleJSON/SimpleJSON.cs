// Stand-in for SimpleJSON (JSON.Parse and JSONNode): a read-only node over System.Text.Json. As in SimpleJSON,
// a missing key or index gives an empty node that equals null, with Value "" and AsInt 0.
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			using (var doc = JsonDocument.Parse(aJSON)) return new JSONNode(doc.RootElement.Clone());
		}
	}

	public class JSONNode
	{
		readonly JsonElement? m_Element;
		internal JSONNode(JsonElement? element) { m_Element = element; }
		static readonly JSONNode s_Missing = new JSONNode(null);
		JsonValueKind Kind { get { return m_Element.HasValue ? m_Element.Value.ValueKind : JsonValueKind.Undefined; } }

		public JSONNode this[string aKey]
		{
			get { return Kind == JsonValueKind.Object && m_Element.Value.TryGetProperty(aKey, out var v) ? new JSONNode(v) : s_Missing; }
		}
		public JSONNode this[int aIndex]
		{
			get { return Kind == JsonValueKind.Array && aIndex >= 0 && aIndex < Count ? new JSONNode(m_Element.Value[aIndex]) : s_Missing; }
		}
		public int Count
		{
			get
			{
				if (Kind == JsonValueKind.Array) return m_Element.Value.GetArrayLength();
				if (Kind == JsonValueKind.Object) return m_Element.Value.EnumerateObject().Count();
				return 0;
			}
		}
		public string Value
		{
			get
			{
				switch (Kind)
				{
					case JsonValueKind.String: return m_Element.Value.GetString();
					case JsonValueKind.Number: case JsonValueKind.True: case JsonValueKind.False: return m_Element.Value.GetRawText();
					case JsonValueKind.Null: return "null";
					default: return "";
				}
			}
		}
		public int AsInt { get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (int)d : 0; } }
		public override string ToString() { return m_Element.HasValue ? m_Element.Value.GetRawText() : ""; }

		/// <summary>
		/// A missing key converts to "" in this stub, because only a C# null gives null. In
		/// SimpleJSON the conversion uses its own ==, so a missing key or a JSON null converts to
		/// null.
		/// </summary>
		public static implicit operator string(JSONNode d) { return (object)d == null ? null : d.Value; }
		public static bool operator ==(JSONNode a, object b)
		{
			bool an = (object)a == null || a.Kind == JsonValueKind.Undefined || a.Kind == JsonValueKind.Null;
			if (b == null) return an;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return this == obj; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
