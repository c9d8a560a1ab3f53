/*
 * Exposes one FamilyFacadeId, inherited by both family descriptions and facade information
 * providers.
 */
namespace Galmeria.ModelsRepository.Families
{
    using DataProvider;

    public interface IFamilyFacadeIdProvider
    {
        FamilyFacadeId FacadeId { get; }
    }
}
