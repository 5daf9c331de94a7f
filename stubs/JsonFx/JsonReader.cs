// Stand-in for JsonFx's JsonReader: reads JSON into the game's classes through Newtonsoft.Json.
using System;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return default(T);
            try
            {
                return JsonConvert.DeserializeObject<T>(value, JsonFxSettings.Settings);
            }
            catch (Exception e)
            {
                throw new JsonDeserializationException(e.Message, e);
            }
        }
    }
}
