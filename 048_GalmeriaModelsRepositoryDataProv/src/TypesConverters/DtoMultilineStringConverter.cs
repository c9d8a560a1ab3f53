/*
 * Stores a MultilineString as its underlying string Value and wraps a DTO string back in a new
 * MultilineString. Null is rejected in both directions before any conversion happens.
 */
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoMultilineStringConverter : DtoConverter<MultilineString, string>
    {
        public override string ToDto(MultilineString objInstance)
        {
            ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
            
            return objInstance.Value;
        }

        public override MultilineString FromDto(string dtoObject)
        {
            ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            
            return new MultilineString(dtoObject);
        }
    }
}
