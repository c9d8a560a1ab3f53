/*
 * Describes one property: display texts, value type in both CLR and definition-id forms, edit
 * mode, lock state, optional watermark, valid values and referenced object type.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using CommonValueObjects;
    using DataProvider;
    using Families;
    using PredefinedFamilies;
    using PredefinedFamilies.Enums;

    public interface IPropertyDescription : IPropertyIdProvider
    {
        /// <summary>
        /// Unlike IRepositoryPropertyDescription, Name, CategoryName and Clarification are
        /// non-nullable here.
        /// </summary>
        string Name { get; }

        string CategoryName { get; }
        
        string Clarification { get; }

        Type ValueType { get; }

        PropertyEditMode EditMode { get; }

        TypeDefinitionId ValueTypeDefinitionId { get; }

        /// <summary>
        /// Returns false, with a possibly null out value, when no family description is available.
        /// </summary>
        bool TryGetFamilyDescription([MaybeNullWhen(false)] out IFamilyDescription familyDescription);

        string? Watermark { get; }

        LockState LockState { get; }

        IReadOnlyList<CustomEnumValue>? RangeValidValues { get; }

        ReferencedObjectType? ReferencedObjectType { get; }
    }
}
