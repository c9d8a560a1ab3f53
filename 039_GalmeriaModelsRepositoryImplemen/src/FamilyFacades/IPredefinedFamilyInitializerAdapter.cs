using Galmeria.ModelsRepository.Families;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// Runs a predefined family initializer on a family, on all its fields or on the given ones.
/// </summary>
public interface IPredefinedFamilyInitializerAdapter
{
    void Initialize(IPredefinedFamily family, ISet<DataFieldId>? fieldsToInitialize = null);
}
