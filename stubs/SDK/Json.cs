// Stands in for the JSON libraries the game uses (LitJson, the Unity JSONObject library): they hand on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public class JsonException : Exception
	{
		public JsonException(Exception inner) : base(inner.Message, inner) { }
	}

	public static class JsonMapper
	{
		public static JToken ToObject(string json)
		{
			try { return JToken.Parse(json); }
			catch (JsonReaderException ex) { throw new JsonException(ex); }
		}
	}
}

public class JSONObject : Dictionary<string, object> { }

public static class JSONConvert
{
	public static JSONObject DeserializeObject(string json) { return JsonConvert.DeserializeObject<JSONObject>(json); }
}
