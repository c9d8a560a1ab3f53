/*
 * Adapts DtoNestedFamilyFieldIdentifier to the converter interface. Writing builds the DTO from
 * the identifier's hierarchy, and reading calls ToNestedFamilyFieldIdentifier on the DTO. Both
 * directions reject a null argument before that DTO's own null check on IdentifiersHierarchy comes
 * into play.
 */
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class
        DtoNestedFamilyFieldIdentifierConverter : DtoConverter<NestedFamilyFieldIdentifier,
            DtoNestedFamilyFieldIdentifier>
    {
        public override DtoNestedFamilyFieldIdentifier ToDto(NestedFamilyFieldIdentifier objInstance)
        {
            ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return new DtoNestedFamilyFieldIdentifier(objInstance);
        }

        public override NestedFamilyFieldIdentifier FromDto(DtoNestedFamilyFieldIdentifier dtoObject)
        {
            ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            return dtoObject.ToNestedFamilyFieldIdentifier();
        }
    }
}
