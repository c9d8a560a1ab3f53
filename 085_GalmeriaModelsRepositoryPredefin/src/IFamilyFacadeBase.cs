/*
 * Base contract that exposes only the FamilyId of a facade's family.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    public interface IFamilyFacadeBase
    {
        DataProvider.FamilyId FamilyId { get; }
    }
}
