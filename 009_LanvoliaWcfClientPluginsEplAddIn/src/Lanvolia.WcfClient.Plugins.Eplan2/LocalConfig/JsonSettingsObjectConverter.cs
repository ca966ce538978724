/*
 * Handles values declared as object. Writing wraps each value in a Type and Value pair using the
 * assembly-qualified type name, and reading restores that type.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig
{
    /// <summary>Writes a setting's value with its type, so that it is read back as the same type (bool, double, Point ...).</summary>
    public class JsonSettingsObjectConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(object);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            new JObject
            {
                { "Type", value.GetType().AssemblyQualifiedName },
                { "Value", JToken.FromObject(value, serializer) },
            }.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            // A token without that wrapper, such as a bare number or text, is read as a plain
            // object.
            if (token.Type != JTokenType.Object || token["Type"] == null)
            {
                return token.ToObject<object>(serializer);
            }
            var type = Type.GetType((string)token["Type"]);
            // A type name that does not resolve gives null instead of throwing.
            return type == null ? null : token["Value"].ToObject(type, serializer);
        }
    }
}
