// Stand-in glue for Anti-Cheat Toolkit's obscured types: they read and write as their plain value in JSON.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public class ObscuredJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return PlainType(objectType) != null;
        }

        private static Type PlainType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(ObscuredInt)) return typeof(int);
            if (type == typeof(ObscuredLong)) return typeof(long);
            if (type == typeof(ObscuredFloat)) return typeof(float);
            if (type == typeof(ObscuredBool)) return typeof(bool);
            if (type == typeof(ObscuredString)) return typeof(string);
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is ObscuredInt) writer.WriteValue((int)(ObscuredInt)value);
            else if (value is ObscuredLong) writer.WriteValue((long)(ObscuredLong)value);
            else if (value is ObscuredFloat) writer.WriteValue((float)(ObscuredFloat)value);
            else if (value is ObscuredBool) writer.WriteValue((bool)(ObscuredBool)value);
            else writer.WriteValue((string)(value as ObscuredString));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            Type plain = PlainType(objectType);
            if (reader.TokenType == JsonToken.Null)
                return plain == typeof(string) || Nullable.GetUnderlyingType(objectType) != null ? null : Activator.CreateInstance(objectType);
            object value = serializer.Deserialize(reader, plain);
            if (plain == typeof(int)) return (ObscuredInt)(int)value;
            if (plain == typeof(long)) return (ObscuredLong)(long)value;
            if (plain == typeof(float)) return (ObscuredFloat)(float)value;
            if (plain == typeof(bool)) return (ObscuredBool)(bool)value;
            return (ObscuredString)(string)value;
        }
    }
}
