/*
 * Stores an area as a plain double of square meters.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoAreaConverter : DtoConverter<Area, double>
    {
        public override double ToDto(Area objInstance)
        {
            return ValueObjectsAccess.SquareMeter.ValueInSquareMeter(objInstance.SquareMeter);
        }

        public override Area FromDto(double dtoObject)
        {
            // Goes through Area.CreateOrThrow rather than a constructor, so a stored number that
            // Area refuses fails here on read.
            return Area.CreateOrThrow(ValueObjectsAccess.SquareMeter.FromSquareMeter(dtoObject));
        }
    }
}
