/*
 * Declares the user-defined custom facade interface, tags it with CustomFamilyFacadeAttribute and
 * exposes a static FamilyFacadeId field.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

[CustomFamilyFacade("00000000-0000-0000-0000-000000000000")]
public interface IUserDefinedCustomFamilyFacade : ICustomFamilyFacade
{
  public static readonly FamilyFacadeId FacadeId = new(Guid.Empty);
}
