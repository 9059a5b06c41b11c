// Stand-in for SimpleJSON: a node over a Newtonsoft.Json token; a missing node reads as "" and 0.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JToken token;

		internal JSONNode(JToken token)
		{
			this.token = token;
		}

		public JSONNode this[string aKey] { get { return new JSONNode(token is JObject ? token[aKey] : null); } }

		public JSONNode this[int aIndex]
		{
			get
			{
				var array = token as JArray;
				return new JSONNode(array != null && aIndex >= 0 && aIndex < array.Count ? array[aIndex] : null);
			}
		}

		public string Value
		{
			get
			{
				var value = token as JValue;
				// A JSON null reads as "" in this stub, unlike SimpleJSON, where a null node's
				// Value is "null".
				if (value == null || value.Type == JTokenType.Null)
				{
					return "";
				}
				return value.Type == JTokenType.String ? (string)value : value.ToString(Formatting.None);
			}
		}

		double Number
		{
			get
			{
				double result;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
			}
		}

		public int AsInt { get { return (int)Number; } }

		public override string ToString()
		{
			return token == null ? "" : token.ToString(Formatting.None);
		}
	}
}
