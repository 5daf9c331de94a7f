// Stand-in for JsonFx's JsonDeserializationException: thrown when the text is not JSON of the asked shape.
using System;

namespace JsonFx.Json
{
    public class JsonDeserializationException : Exception
    {
        public JsonDeserializationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
