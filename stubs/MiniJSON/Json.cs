// Stand-in for MiniJSON (MiniJSON.Json): Serialize writes dictionaries, lists, strings, numbers and bools as
// JSON; Deserialize reads JSON into Dictionary<string, object>, List<object>, string, long (integers),
// double, bool or null, and returns null for text that is not JSON. Both hand on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (var doc = JsonDocument.Parse(json)) return Read(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (var p in e.EnumerateObject()) dict[p.Name] = Read(p.Value);
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (var v in e.EnumerateArray()) list.Add(Read(v));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object obj)
		{
			var stream = new MemoryStream();
			using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) Write(w, obj);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void Write(Utf8JsonWriter w, object value)
		{
			switch (value)
			{
				case null: w.WriteNullValue(); break;
				case string s: w.WriteStringValue(s); break;
				case bool b: w.WriteBooleanValue(b); break;
				case char c: w.WriteStringValue(c.ToString()); break;
				case IDictionary d:
					w.WriteStartObject();
					foreach (DictionaryEntry kv in d) { w.WritePropertyName(kv.Key.ToString()); Write(w, kv.Value); }
					w.WriteEndObject();
					break;
				case IList l:
					w.WriteStartArray();
					foreach (var v in l) Write(w, v);
					w.WriteEndArray();
					break;
				case float f: w.WriteNumberValue(f); break;
				case double db: w.WriteNumberValue(db); break;
				case decimal m: w.WriteNumberValue(m); break;
				case Enum en: w.WriteStringValue(en.ToString()); break;
				// A ulong above long.MaxValue throws OverflowException here, while MiniJSON writes
				// the number as it is.
				case IConvertible n when n.GetTypeCode() >= TypeCode.SByte && n.GetTypeCode() <= TypeCode.UInt64:
					w.WriteNumberValue(Convert.ToInt64(n)); break;
				default: w.WriteStringValue(value.ToString()); break;
			}
		}
	}
}
