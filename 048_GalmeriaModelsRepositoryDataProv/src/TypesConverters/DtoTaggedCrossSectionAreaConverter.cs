/*
 * Adapts DtoTaggedCrossSectionArea to the DtoConverter contract. It rejects a null argument in
 * either direction and leaves unit conversion and validation to the DTO's constructor and
 * ToTaggedCrossSectionArea.
 */
using Galmeria.HVAC.ValueObjects;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoTaggedCrossSectionAreaConverter : DtoConverter<TaggedCrossSectionArea, DtoTaggedCrossSectionArea>
    {
        public override DtoTaggedCrossSectionArea ToDto(TaggedCrossSectionArea objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
            return new DtoTaggedCrossSectionArea(objInstance);
        }

        public override TaggedCrossSectionArea FromDto(DtoTaggedCrossSectionArea dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            return dtoObject.ToTaggedCrossSectionArea();
        }
    }
}
