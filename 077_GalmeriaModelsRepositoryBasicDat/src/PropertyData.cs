/*
 * Immutable description of one property for IPropertyData: its name, category, field id, type,
 * clarification text, allowed enum values, edit mode and an optional referenced object type. The
 * constructor checks every reference argument for null before storing anything, so those
 * properties are never null, and only the referenced object type may be absent.
 */
using System.Collections.Generic;

using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

using JetBrains.Annotations;

using Guard;

namespace Galmeria.ModelsRepository.BasicData;

public sealed class PropertyData : IPropertyData
{
    public PropertyData(
        [NotNull] string name,
        [NotNull] string categoryName,
        [NotNull] DataValueFieldId propertyId,
        [NotNull] ITypeDefinition type,
        [NotNull] string clarification,
        [NotNull] IReadOnlyList<CustomEnumValue> rangeValidValues,
        PropertyEditMode editMode,
        ReferencedObjectType? linkedObjectType)
    {
        ThrowIf.Argument.IsNull(name);
        ThrowIf.Argument.IsNull(categoryName);
        ThrowIf.Argument.IsNull(propertyId);
        ThrowIf.Argument.IsNull(type);
        ThrowIf.Argument.IsNull(clarification);
        ThrowIf.Argument.IsNull(rangeValidValues);
        Name = name;
        CategoryName = categoryName;
        // Parameter and property names differ here: propertyId is stored as Id, and
        // linkedObjectType is stored as ReferencedObjectType.
        Id = propertyId;
        Type = type;
        Clarification = clarification;
        // The list is stored as the given reference, without a copy.
        RangeValidValues = rangeValidValues;
        EditMode = editMode;
        ReferencedObjectType = linkedObjectType;
    }

    public string Name { get; }

    public string CategoryName { get; }

    public DataValueFieldId Id { get; }

    public ITypeDefinition Type { get; }

    public string Clarification { get; }

    public PropertyEditMode EditMode { get; }

    public IReadOnlyList<CustomEnumValue> RangeValidValues { get; }

    public ReferencedObjectType? ReferencedObjectType { get; }
}
