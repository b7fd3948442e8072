// Stand-in for the GameSparks SDK (GameSparks.Core): GSData holding what a JSON reply holds; not the real SDK.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
	public class GSData : Dictionary<string, object>
	{
		public GSData() { }
		public GSData(IDictionary<string, object> data) : base(data) { }

		public IDictionary<string, object> BaseData => this;
		public string JSON => JsonConvert.SerializeObject(this);

		public string GetString(string name) => TryGetValue(name, out var v) ? v as string : null;
		public GSData GetGSData(string name) => TryGetValue(name, out var v) ? v as GSData : null;
		public bool? GetBoolean(string name) => TryGetValue(name, out var v) && v is bool b ? b : (bool?)null;
		public int? GetInt(string name)
		{
			TryGetValue(name, out var v);
			return v is long l ? (int)l : v is int i ? i : v is double d ? (int)d : v is float f ? (int)f : (int?)null;
		}

		internal static GSData Parse(string json) =>
			(GSData)From(JsonConvert.DeserializeObject<JToken>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }));

		static object From(JToken token)
		{
			switch (token)
			{
				case JObject o:
					var data = new GSData();
					foreach (var p in o.Properties()) data[p.Name] = From(p.Value);
					return data;
				case JArray a:
					var list = new List<object>();
					foreach (var item in a) list.Add(From(item));
					return list;
				case JValue v when v.Type == JTokenType.Integer: return System.Convert.ToInt64(v.Value);
				case JValue v when v.Type == JTokenType.Float: return System.Convert.ToDouble(v.Value);
				case JValue v: return v.Value;
			}
			return null;
		}
	}

	public class GSRequestData : GSData
	{
		public GSRequestData() { }
		public GSRequestData(IDictionary<string, object> data) : base(data) { }

		public GSRequestData AddString(string paramName, string value) { this[paramName] = value; return this; }
		public GSRequestData AddObject(string paramName, GSData child) { this[paramName] = child; return this; }
	}

	public class GSTypedResponse
	{
		protected readonly GSData response;
		public GSTypedResponse(GSData data) { response = data; }

		public GSData BaseData => response;
		public string JSONString => response.JSON;
		public bool HasErrors => response.ContainsKey("error");
		public GSData Errors => response.GetGSData("error");
		public GSData ScriptData => response.GetGSData("scriptData");
	}
}
