/*
 * Newtonsoft.Json converter that writes an InstanceId by serializing its DtoInstanceId form and
 * reads that form back into an InstanceId. A JSON null reads as null, and any value that is not an
 * InstanceId is written as null.
 */
using Galmeria.Infrastructure.Model.Json;
using Newtonsoft.Json;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters.JsonConverters
{
    [TypeJsonConverter]
    internal sealed class InstanceIdJsonConverter : JsonConverter
    {
        #region Public Methods
        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            Guard.ThrowIf.Argument.IsNull(writer, nameof(writer));


            switch (value)
            {
                case InstanceId instanceId:
                    DtoInstanceId dtoInstanceId = instanceId.ToDto();

                    serializer.Serialize(writer, dtoInstanceId);

                    break;

                // Null and any other value land here and produce a JSON null token instead of an
                // error.
                default:
                    serializer.Serialize(writer, null);

                    break;
            }
        }

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue,
            JsonSerializer serializer)
        {
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            Guard.ThrowIf.Argument.IsNull(reader, nameof(reader));


            // This is checked first, so a JSON null yields null without asking the serializer for
            // a DtoInstanceId.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }


            DtoInstanceId? dtoInstanceId = serializer.Deserialize<DtoInstanceId>(reader);


            return dtoInstanceId?.FromDto();
        }


        public override bool CanConvert(Type objectType)
        {
            Guard.ThrowIf.Argument.IsNull(objectType, nameof(objectType));


            // typeof on a nullable type compiles only for value types, so the second test matches
            // Nullable<InstanceId>, which is a separate Type from InstanceId.
            return objectType == typeof(InstanceId) || objectType == typeof(InstanceId?);
        }
        #endregion
    }
}
