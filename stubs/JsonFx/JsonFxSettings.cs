// Stand-in for JsonFx's reading and writing rules: public fields and read-write properties, enums by name, Unity objects left out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    internal static class JsonFxSettings
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            Converters = { new EnumNameConverter() },
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Culture = System.Globalization.CultureInfo.InvariantCulture
        };

        private class Resolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                return base.CreateProperties(type, memberSerialization)
                    .Where(p => p.Readable && p.Writable && !typeof(UnityEngine.Object).IsAssignableFrom(p.PropertyType))
                    .ToList();
            }
        }

        // Writes an enum as its name, reads a name (case-sensitive) or a number.
        private class EnumNameConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return (Nullable.GetUnderlyingType(objectType) ?? objectType).IsEnum;
            }

            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(value.ToString());
            }

            public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                Type enumType = Nullable.GetUnderlyingType(objectType) ?? objectType;
                if (reader.TokenType == JsonToken.Null)
                    return enumType == objectType ? Activator.CreateInstance(enumType) : null;
                if (reader.TokenType == JsonToken.String)
                    return Enum.Parse(enumType, (string)reader.Value);
                return Enum.ToObject(enumType, Convert.ToInt64(reader.Value));
            }
        }
    }
}
