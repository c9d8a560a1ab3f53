/*
 * Returns the custom families that refer back to a given custom family description.
 */
namespace Galmeria.ModelsRepository.Families;

public interface IConcurrentFamilyBackwardReferenceProvider
{
  IEnumerable<IReadOnlyCustomFamily> GetBackwardReferences(IReadOnlyCustomFamilyDescription family);
}
