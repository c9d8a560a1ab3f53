/*
 * Joins a family description with a read-only repository root object and adds a CustomOptionType.
 */
namespace Galmeria.ModelsRepository.Families
{
    using DataProvider;
    using Guard;
    using PredefinedFamilies;
    using ObjectsProperties;
    using Objects;

    public interface IReadOnlyCustomFamilyDescription : IFamilyDescription, IReadOnlyRepositoryRootObject
    {
        CustomOptionType OptionType { get; }
    }
}
