// Stand-in for the NOAH plug-in's JSON helper: decodes JSON into Hashtable, ArrayList, string,
// double, bool or null; null for text that isn't JSON.
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class NewJSON
{
    public static object JsonDecode(string json)
    {
        if (json == null) return null;
        try
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return Convert(JToken.ReadFrom(reader));
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object Convert(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object:
                var table = new Hashtable();
                foreach (JProperty p in ((JObject)token).Properties()) table[p.Name] = Convert(p.Value);
                return table;
            case JTokenType.Array:
                var list = new ArrayList();
                foreach (JToken item in (JArray)token) list.Add(Convert(item));
                return list;
            case JTokenType.Integer:
            case JTokenType.Float:
                return token.Value<double>();
            case JTokenType.Boolean:
                return token.Value<bool>();
            case JTokenType.Null:
            case JTokenType.Undefined:
                return null;
            default:
                return token.ToString();
        }
    }
}
