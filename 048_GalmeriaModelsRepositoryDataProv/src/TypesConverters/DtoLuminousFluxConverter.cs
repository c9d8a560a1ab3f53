/*
 * Stores a LuminousFlux as a double in lumens, taken from its Lumen component. When a DTO is read,
 * the number is rebuilt as lumens and passed through LuminousFlux.CreateOrThrow.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Lighting;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoLuminousFluxConverter : DtoConverter<LuminousFlux, double>
    {
        public override double ToDto(LuminousFlux objInstance)
        {
            return ValueObjectsAccess.Lumen.ValueInLumen(objInstance.Lumen);
        }

        public override LuminousFlux FromDto(double dtoObject)
        {
            return LuminousFlux.CreateOrThrow(ValueObjectsAccess.Lumen.FromLumen(dtoObject));
        }
    }
}
