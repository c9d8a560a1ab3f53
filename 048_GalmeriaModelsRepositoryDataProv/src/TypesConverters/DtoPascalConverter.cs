/*
 * Maps a Pascal value object to a plain double in pascals and back. Both directions are delegated
 * to the ValueObjectsAccess pascal helpers.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoPascalConverter : DtoConverter<Pascal, double>
    {
        public override double ToDto(Pascal objInstance)
        {
            return ValueObjectsAccess.Pascal.ValueInPascal(objInstance);
        }

        public override Pascal FromDto(double dtoObject)
        {
            return ValueObjectsAccess.Pascal.FromPascal(dtoObject);
        }
    }
}
