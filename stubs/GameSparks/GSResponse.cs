// Stand-in for the GameSparks SDK: what every response has, read from the JSON the backend answered.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
	public class GSResponse
	{
		protected readonly JObject json;

		internal GSResponse(JObject json)
		{
			this.json = json;
		}

		public bool HasErrors { get { return json["error"] != null; } }

		public string JSONString { get { return json.ToString(Formatting.None); } }

		public GSData Errors { get { return Data("error"); } }

		public GSData ScriptData { get { return Data("scriptData"); } }

		GSData Data(string name)
		{
			var data = json[name] as JObject;
			return data == null ? null : new GSData(data);
		}
	}
}
