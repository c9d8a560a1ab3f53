using Galmeria.ModelsRepository.Families;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// Creates the facade of a family (implemented by the generated facade creators).
/// </summary>
public interface IFamilyFacadeCreator<out T>
{
    T CreateInstance(IReadOnlyFamily family);
}
