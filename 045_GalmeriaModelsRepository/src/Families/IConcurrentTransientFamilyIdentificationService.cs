/*
 * Reports whether a given family id belongs to a transient family.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Families;

public interface IConcurrentTransientFamilyIdentificationService
{
  bool IsTransientFamily(FamilyId familyId);
}
