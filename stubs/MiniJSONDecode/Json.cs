// Stand-in for MiniJSON (decoder): JSON text as IDictionary, IList, string, long, double, bool or null.
using System.Linq;
using System.Text.Json;

namespace MiniJSONDecode
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return Read(doc.RootElement);
				}
			}
			catch
			{
				return null;
			}
		}

		private static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
