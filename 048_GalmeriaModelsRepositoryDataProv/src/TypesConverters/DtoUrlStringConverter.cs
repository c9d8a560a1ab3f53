/*
 * Stores a UrlString as its Url text and rebuilds it with UrlString.CreateOrThrow. Null is
 * rejected in both directions, and text that CreateOrThrow refuses throws to the caller.
 */
using Galmeria.CommonValueObjects;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoUrlStringConverter : DtoConverter<UrlString, string>
    {
        public override string ToDto(UrlString objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
            return objInstance.Url;
        }

        public override UrlString FromDto(string dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            return UrlString.CreateOrThrow(dtoObject);
        }
    }
}
