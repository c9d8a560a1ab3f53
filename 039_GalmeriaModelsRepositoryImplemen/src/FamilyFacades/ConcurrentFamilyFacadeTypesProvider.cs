/*
 * Holds the predefined and custom facade type lists exactly as given. The constructor rejects
 * either list if it is a default, uninitialized ConstantList struct, which it detects through
 * IsValid.
 */
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

internal sealed class ConcurrentFamilyFacadeTypesProvider : IConcurrentFamilyFacadeTypesProvider
{
    public ConcurrentFamilyFacadeTypesProvider(
        ConstantList<Type> predefinedFacadeTypes,
        ConstantList<Type> programFacadeTypes)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(predefinedFacadeTypes.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(programFacadeTypes.IsValid);
        PredefinedFacadeTypes = predefinedFacadeTypes;
        // The programFacadeTypes argument is exposed as CustomFacadeTypes.
        CustomFacadeTypes = programFacadeTypes;
    }

    public ConstantList<Type> PredefinedFacadeTypes { get; }

    public ConstantList<Type> CustomFacadeTypes { get; }
}
