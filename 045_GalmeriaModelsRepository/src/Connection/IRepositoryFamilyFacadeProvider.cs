/*
 * Hands out typed facades over predefined or custom families, and for predefined families an
 * editable facade setter. The facade type is chosen by the caller through the type argument.
 */
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Connection;

public interface IRepositoryFamilyFacadeProvider
{
  T GetFamilyFacade<T>(IReadOnlyPredefinedFamily family) where T : class;
  T GetFamilyFacade<T>(IReadOnlyCustomFamily family) where T : class;
  
  /// <summary>
  /// Returns a setter for facade properties rather than the facade itself; editableFields defaults
  /// to null, and isTransient and ignoreLocks both default to false.
  /// </summary>
  IFamilyFacadePropertiesSetter<TFacade> GetFamilyEditableFacade<TFacade>(IPredefinedFamily instance, ISet<DataProvider.DataFieldId> editableFields = null, bool isTransient = false, bool ignoreLocks = false) where TFacade : IPredefinedFamilyFacade;
}
