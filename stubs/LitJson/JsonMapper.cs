// Stand-in for LitJson: JsonMapper handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace LitJson
{
	public static class JsonMapper
	{
		public static T ToObject<T>(string json) => JsonConvert.DeserializeObject<T>(json);
	}
}
