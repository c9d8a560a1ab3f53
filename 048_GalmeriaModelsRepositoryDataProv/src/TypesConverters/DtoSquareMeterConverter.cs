/*
 * Converts SquareMeter to a Double through ValueObjectsAccess.SquareMeter and back. Unlike the
 * other unit converters, ToDto passes the instance itself and FromDto returns the result with no
 * CreateOrThrow step.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoSquareMeterConverter : DtoConverter<SquareMeter, Double>
    {
        public override Double ToDto(SquareMeter objInstance)
        {
            return ValueObjectsAccess.SquareMeter.ValueInSquareMeter(objInstance);
        }

        public override SquareMeter FromDto(Double dtoObject)
        {
            return ValueObjectsAccess.SquareMeter.FromSquareMeter(dtoObject);
        }
    }
}
