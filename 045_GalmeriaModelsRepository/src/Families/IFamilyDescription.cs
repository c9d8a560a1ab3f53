/*
 * Describes a family: its runtime type, name, flags, accessibility and property descriptions. It
 * also creates family objects over a repository connection.
 */
namespace Galmeria.ModelsRepository.Families
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using DataProvider;
    using PredefinedFamilies;
    using ObjectsProperties;
    using Connection;

    public interface IFamilyDescription : IFamilyFacadeIdProvider
    {
        Type FamilyType { get; }

        string Name { get; }

        bool IsNecessary { get; }

        FamilyAccessibility Accessibility { get; }
        
        bool DisallowCyclicDependenciesAtComponentLevel { get; }

        bool IsSingleFamily { get; }

        IEnumerable<IPropertyDescription> Properties { get; }

        /// <summary>
        /// GetPropertyDescription returns the description directly, while the Try form below
        /// reports absence by returning false, with the out value then possibly null.
        /// </summary>
        IPropertyDescription GetPropertyDescription(DataValueFieldId fieldId);

        bool TryGetPropertyDescription(DataValueFieldId fieldId, [MaybeNullWhen(false)] out IPropertyDescription propertyDescription);

        /// <summary>
        /// The two CreateFamily overloads differ only in whether the family is located by a ModelId
        /// or by a RepositoryObjectId.
        /// </summary>
        IFamily CreateFamily(IRepositoryConnectionDataAccess connection, ModelId modelId);

        IFamily CreateFamily(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId);
    }
}
