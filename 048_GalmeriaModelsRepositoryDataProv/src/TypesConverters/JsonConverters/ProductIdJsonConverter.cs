/*
 * Newtonsoft.Json converter for ProductId that delegates to InstanceIdJsonConverter. Writing
 * unwraps the ProductId to its untyped InstanceId, and reading wraps the InstanceId read back, so
 * a ProductId has the same JSON shape as an InstanceId.
 */
using Galmeria.Infrastructure.Model.Json;
using Newtonsoft.Json;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters.JsonConverters
{
    [TypeJsonConverter]
#pragma warning disable RCS1175

    internal sealed class
        ProductIdJsonConverter : JsonConverter
    {
        /// <summary>
        /// The inner converter has no fields, so one static instance serves every call.
        /// </summary>
        private static readonly InstanceIdJsonConverter Converter = new InstanceIdJsonConverter();

        #region Public Methods
        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            Guard.ThrowIf.Argument.IsNull(writer, nameof(writer));
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));


            if (value is ProductId productId)
            {
                Converter.WriteJson(
                    writer,
                    productId.AsUntyped(),
                    serializer);
            }
            else
            {
                // A null or non-ProductId value is written as JSON null, the same way the inner
                // converter's default branch writes it.
                serializer.Serialize(writer, null);
            }
        }

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue,
            JsonSerializer serializer)
        {
            Guard.ThrowIf.Argument.IsNull(objectType, nameof(objectType));
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            Guard.ThrowIf.Argument.IsNull(reader, nameof(reader));


            // objectType is passed on unchanged, but the inner ReadJson does not look at it. A
            // JSON null comes back as null and falls through to the final return.
            object? jsonObject = Converter.ReadJson(
                reader,
                objectType,
                existingValue,
                serializer);


            if (jsonObject is not null)
            {
                // The unboxing cast expects the inner converter to have produced an InstanceId,
                // and any other runtime type would raise InvalidCastException.
                InstanceId instanceId = (InstanceId)jsonObject;

                return new ProductId(instanceId);
            }

            return null;
        }


        public override bool CanConvert(Type objectType)
        {
            Guard.ThrowIf.Argument.IsNull(objectType, nameof(objectType));


            // As with InstanceId, the second test matches Nullable<ProductId>, which is a separate
            // Type.
            return objectType == typeof(ProductId) || objectType == typeof(ProductId?);
        }
        #endregion
    }

#pragma warning restore RCS1175
}
