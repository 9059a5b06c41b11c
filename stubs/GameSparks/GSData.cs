// Stand-in for the GameSparks SDK: a JSON object carried by a response (its errors or script data).
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
	public class GSData
	{
		readonly JObject json;

		internal GSData(JObject json)
		{
			this.json = json;
		}

		public string JSON { get { return json.ToString(Formatting.None); } }

		public IDictionary<string, object> BaseData { get { return json.ToObject<Dictionary<string, object>>(); } }
	}
}
