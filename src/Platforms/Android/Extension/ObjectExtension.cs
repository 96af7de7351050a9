/*
 * Converts property data between .NET and Java/JSON forms. Outgoing dictionaries become
 * Java-object dictionaries, with nested JSON objects and arrays turned into ValueMap and
 * ArrayList. Incoming ValueMaps are rendered to JSON text and read back into plain .NET
 * dictionaries and lists. ToValueMap and ToArrayList call each other, as do JsonToDictionary and
 * JsonToList, so nesting is followed to any depth. Every converter applies the same type ladder:
 * strings, integers kept as int when they fit and as long otherwise, floating values as float,
 * booleans, then nested containers; all other values are left out.
 */
using Com.Gainsight.PX.Mobile;
using Java.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanveDex;
public static class ObjectExtension
{
    /// <summary>
    /// Returns a new dictionary, which is empty for null input. Primitive values are stored through
    /// their implicit conversion to Java.Lang.Object.
    /// </summary>
    public static IDictionary<String, Java.Lang.Object> ToIDictionaryWithJavaObject(this Dictionary<string, object> properties)
    {
        IDictionary<String, Java.Lang.Object> iDictionary = new Dictionary<String, Java.Lang.Object>();
        if (properties != null)
        {
            foreach (KeyValuePair<string, object> keyValue in properties)
            {
                // Null values are skipped, so the key is absent rather than mapped to a Java null.
                if (keyValue.Value != null)
                {
                    // The listed types do not overlap. A boxed float, a decimal, a nested
                    // Dictionary or any other unlisted type matches no branch, and its key is
                    // dropped without notice.
                    if (keyValue.Value is string value)
                    {
                        iDictionary.Add(keyValue.Key, value);
                    }
                    else if (keyValue.Value is int i)
                    {
                        iDictionary.Add(keyValue.Key, i);
                    }
                    else if (keyValue.Value is long l)
                    {
                        iDictionary.Add(keyValue.Key, l);
                    }
                    else if (keyValue.Value is double d)
                    {
                        iDictionary.Add(keyValue.Key, d);
                    }
                    else if (keyValue.Value is bool b)
                    {
                        iDictionary.Add(keyValue.Key, b);
                    }
                    else if (keyValue.Value is DateTime dateTime)
                    {
                        // A DateTime is sent as text from ToString(), so its format follows the
                        // current culture.
                        iDictionary.Add(keyValue.Key, dateTime.ToString());
                    }
                    else if (keyValue.Value is JObject jsonObject)
                    {
                        iDictionary.Add(keyValue.Key, ToValueMap(jsonObject));
                    }
                    else if (keyValue.Value is JArray jsonArray)
                    {
                        iDictionary.Add(keyValue.Key, ToArrayList(jsonArray));
                    }
                }
            }
        }
        return iDictionary;
    }

    /// <summary>
    /// Builds a Java ArrayList in array order. Tokens of unlisted types add nothing, so the list
    /// can be shorter than the array.
    /// </summary>
    private static ArrayList ToArrayList(JArray jArray)
    {
        ArrayList list = new();
        foreach(var token in jArray) 
        {
            if (token.Type == JTokenType.String)
            {
                list.Add((string)token);
            }
            else if (token.Type == JTokenType.Integer && (long)token is >= int.MinValue and <= int.MaxValue)
            {
                list.Add((int)token);
            }
            else if (token.Type == JTokenType.Integer)
            {
                list.Add((long)token);
            }
            else if (token.Type == JTokenType.Float)
            {
                // Floating tokens are stored as single-precision float, not double.
                list.Add((float)token);
            }
            else if (token.Type == JTokenType.Boolean)
            {
                list.Add((bool)token);
            }
            else if (token is JObject jsonObject)
            {
                list.Add(ToValueMap(jsonObject));
            }
            else if (token is JArray jsonArray)
            {
                list.Add(ToArrayList(jsonArray));
            }
        }
        return list;
    }
    /// <summary>
    /// Follows the same ladder as ToArrayList for each object member and writes it with Put.
    /// Members of unlisted token types are not written.
    /// </summary>
    private static ValueMap ToValueMap(JObject jObject)
    {
        ValueMap map = new();
        foreach (KeyValuePair<string,JToken?> keyValue in jObject)
        {
            if (keyValue.Value != null)
            {
                if (keyValue.Value.Type == JTokenType.String)
                {
                    map.Put(keyValue.Key, (string)keyValue.Value);
                }
                else if (keyValue.Value.Type == JTokenType.Integer && (long)keyValue.Value is >= int.MinValue and <= int.MaxValue)
                {
                    map.Put(keyValue.Key, (int)keyValue.Value);
                }
                else if (keyValue.Value.Type == JTokenType.Integer)
                {
                    map.Put(keyValue.Key, (long)keyValue.Value);
                }
                else if (keyValue.Value.Type == JTokenType.Float)
                {
                    map.Put(keyValue.Key, (float)keyValue.Value);
                }
                else if (keyValue.Value.Type == JTokenType.Boolean)
                {
                    map.Put(keyValue.Key, (bool)keyValue.Value);
                }
                else if (keyValue.Value is JObject jsonObject)
                {
                    map.Put(keyValue.Key, ToValueMap(jsonObject));
                }
                else if (keyValue.Value is JArray jsonArray)
                {
                    map.Put(keyValue.Key, ToArrayList(jsonArray));
                }
            }
        }
        return map;
    }

    /// <summary>
    /// Returns an empty dictionary, not null, when properties is null. Nested objects become
    /// Dictionary&lt;string, object&gt; and arrays become List&lt;object&gt;.
    /// </summary>
    internal static Dictionary<string, object>? JsonToDictionary(JObject? properties)
    {
        Dictionary<String, object> iDictionary = new Dictionary<String, object>();
        if (properties != null)
        {
            foreach (KeyValuePair<string, JToken?> keyValue in properties)
            {
                // A JSON null is a JValue of type Null rather than a C# null, so it passes this
                // check and ends in the final else branch.
                if (keyValue.Value != null)
                {
                    if (keyValue.Value.Type == JTokenType.String)
                    {
                        iDictionary.Add(keyValue.Key, (string)keyValue.Value);
                    }
                    else if (keyValue.Value.Type == JTokenType.Integer && (long)keyValue.Value is >= int.MinValue and <= int.MaxValue)
                    {
                        iDictionary.Add(keyValue.Key, (int)keyValue.Value);
                    }
                    else if (keyValue.Value.Type == JTokenType.Integer)
                    {
                        iDictionary.Add(keyValue.Key, (long)keyValue.Value);
                    }
                    else if (keyValue.Value.Type == JTokenType.Float)
                    {
                        iDictionary.Add(keyValue.Key, (float)keyValue.Value);
                    }
                    else if (keyValue.Value.Type == JTokenType.Boolean)
                    {
                        iDictionary.Add(keyValue.Key, (bool)keyValue.Value);
                    }
                    else if (keyValue.Value is JObject jsonObject)
                    {
                        iDictionary.Add(keyValue.Key, JsonToDictionary(jsonObject));
                    }
                    else if (keyValue.Value is JArray jsonArray)
                    {
                        iDictionary.Add(keyValue.Key, JsonToList(jsonArray));
                    }
                    else
                    {
                        // JSON nulls, dates and other unlisted types are only logged to the
                        // console, and their key is left out of the result.
                        Console.WriteLine("Unhandled: key-" + keyValue.Key + ", objType-" + keyValue.Value.Type.ToString());
                    }
                }
            }
        }
        return iDictionary;
    }

    /// <summary>
    /// Unlike JsonToDictionary, this drops unhandled element types without logging them.
    /// </summary>
    internal static List<object> JsonToList(JArray jArray)
    {
        List<object> list = new List<object>();
        foreach (var token in jArray)
        {
            if (token.Type == JTokenType.String)
            {
                list.Add((string)token);
            }
            else if (token.Type == JTokenType.Integer && (long)token is >= int.MinValue and <= int.MaxValue)
            {
                list.Add((int)token);
            }
            else if (token.Type == JTokenType.Integer)
            {
                list.Add((long)token);
            }
            else if (token.Type == JTokenType.Float)
            {
                list.Add((float)token);
            }
            else if (token.Type == JTokenType.Boolean)
            {
                list.Add((bool)token);
            }
            else if (token is JObject jsonObject)
            {
                list.Add(JsonToDictionary(jsonObject));
            }
            else if (token is JArray jsonArray)
            {
                list.Add(JsonToList(jsonArray));
            }
        }
        return list;
    }

    /// <summary>
    /// Returns null for null input. Otherwise the ValueMap is rendered to JSON text and parsed
    /// again. DateParseHandling.None keeps date-like strings as strings; as Date tokens,
    /// JsonToDictionary would only log and drop them.
    /// </summary>
    public static Dictionary<string, object>? ValueMapToDictionary(this ValueMap? properties)
    {
        if(properties != null)
        {
            return JsonToDictionary( JsonConvert.DeserializeObject<JObject> (properties.ToJsonObject()?.ToString(), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }));
        }
        return null;
    }

    /// <summary>
    /// Copies the calendar fields of date into a Java Calendar in the device's default time zone,
    /// so DateTime.Kind plays no part.
    /// </summary>
    public static Java.Util.Date ConvertToDate(this DateTime date)
    {
        Calendar calendar = Calendar.Instance;
        // Java months count from zero, so December (Month 12) is set as 11.
        calendar.Set(date.Year, date.Month-1, date.Day, date.Hour, date.Minute, date.Second);
        return calendar.Time;
    }
}
