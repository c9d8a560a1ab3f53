/*
 * Supplies two constant lists of facade types, one of predefined types and one of custom types.
 */
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.BasicData;

public interface IConcurrentFamilyFacadeTypesProvider
{
    ConstantList<Type> PredefinedFacadeTypes { get; }
    ConstantList<Type> CustomFacadeTypes { get; }
}
