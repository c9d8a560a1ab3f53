/*
 * Stores a FamilyFacadeId as its Guid through the explicit cast and rebuilds it with the Guid
 * constructor.
 */
namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoFamilyFacadeIdConverter : DtoConverter<FamilyFacadeId, Guid>
    {
        public override Guid ToDto(FamilyFacadeId objInstance)
        {
            return (Guid)objInstance;
        }

        public override FamilyFacadeId FromDto(Guid dtoObject)
        {
            return new FamilyFacadeId(dtoObject);
        }
    }
}
