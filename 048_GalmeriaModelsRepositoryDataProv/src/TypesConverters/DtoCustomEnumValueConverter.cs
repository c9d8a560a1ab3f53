/*
 * Stores a custom enum value as its string and wraps the string back into a value on read; null is
 * refused in both directions before any conversion.
 */
using Galmeria.CommonValueObjects;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoCustomEnumValueConverter : DtoConverter<CustomEnumValue, string>
    {
        public override string ToDto(CustomEnumValue objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return objInstance.Value;
        }

        public override CustomEnumValue FromDto(string dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            return new CustomEnumValue(dtoObject);
        }
    }
}
