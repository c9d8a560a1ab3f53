/*
 * Converts Time to a Double through ValueObjectsAccess.Second and back. The number is rebuilt with
 * Time.CreateOrThrow, and any failure there is left to the caller.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoTimeConverter : DtoConverter<Time, Double>
    {
        public override Double ToDto(Time objInstance)
        {
            return ValueObjectsAccess.Second.ValueInSecond(objInstance.Second);
        }

        public override Time FromDto(Double dtoObject)
        {
            return Time.CreateOrThrow(ValueObjectsAccess.Second.FromSecond(dtoObject));
        }
    }
}
