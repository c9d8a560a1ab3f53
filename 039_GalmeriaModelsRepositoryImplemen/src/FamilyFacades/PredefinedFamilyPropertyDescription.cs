/*
 * Builds a fixed description of one facade property, with every value resolved once in the
 * constructor. The inputs are the property's reflected PropertyInfo, its FamilyPropertyAttribute,
 * the type definition of its value type and a ResourceManager. Localized texts are looked up with
 * resource keys taken from the attribute: the name and category must resolve, while the watermark
 * and clarification are optional. The owning family description is private and is exposed only
 * through TryGetFamilyDescription.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
	/// <summary>
	/// Provides an information about properties of a family facade.
	/// </summary>
	internal sealed class PredefinedFamilyPropertyDescription : IPredefinedFamilyPropertyDescription
	{
		public PredefinedFamilyPropertyDescription(
			IFamilyDescription familyDescription,
			PropertyInfo property,
			FamilyPropertyAttribute familyPropertyAttribute,
			ITypeDefinition valueTypeDefinition,
			ResourceManager resourceManager)
		{
			Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));
			Guard.ThrowIf.Argument.IsNull(property, nameof(property));
			Guard.ThrowIf.Argument.IsNull(familyPropertyAttribute, nameof(familyPropertyAttribute));
			Guard.ThrowIf.Argument.IsNull(valueTypeDefinition, nameof(valueTypeDefinition));
			Guard.ThrowIf.Argument.IsNull(resourceManager, nameof(resourceManager));

			FamilyDescription = familyDescription;
			PropertyInfo = property;

			EditMode = familyPropertyAttribute.EditMode;
			// ValueType comes from the type definition, not from the property's declared type, and
			// SerializedValueType returns this same type.
			ValueType = valueTypeDefinition.ValueType;
			ValueTypeDefinitionId = valueTypeDefinition.TypeDefinitionId;
			PropertyId = new DataValueFieldId(familyPropertyAttribute.PropertyId);

			// If a resource key is missing, GetString returns null and the guard throws, so the
			// whole description fails to build when the name or category has no resource string.
			var name = resourceManager.GetString(familyPropertyAttribute.PropertyName);
			Guard.ThrowIf.Variable.IsNull(name, nameof(name));
			Name = name;

			var categoryName = resourceManager.GetString(familyPropertyAttribute.CategoryName);
			Guard.ThrowIf.Variable.IsNull(categoryName, nameof(categoryName));
			CategoryName = categoryName;

			var watermarkKey = familyPropertyAttribute.Watermark;
			// Watermark is null when the attribute has no key, and also when the key is not found
			// in the resources.
			Watermark = watermarkKey != null ? resourceManager.GetString(watermarkKey) : null;

			LockState = familyPropertyAttribute.LockState;

			// Clarification is never null: with no key it is empty, and a key missing from the
			// resources also falls back to empty through the coalescing below.
			var clarification = familyPropertyAttribute.Clarification == null
				? string.Empty
				: resourceManager.GetString(familyPropertyAttribute.Clarification);
			Clarification = clarification ?? string.Empty;

			// ReferencedObjectType is set only when the property carries
			// ReferencedObjectIdAttribute; otherwise it stays null.
			var referencedObjectIdAttribute = property.GetCustomAttribute<ReferencedObjectIdAttribute>();
			ReferencedObjectType = referencedObjectIdAttribute?.ReferencedObjectType;
		}

		/// <inheritdoc/>
		public DataValueFieldId PropertyId { get; }

		/// <inheritdoc/>
		public string Name { get; }

		/// <inheritdoc/>
		public string CategoryName { get; }

		/// <inheritdoc />
		public string Clarification { get; }

		/// <inheritdoc/>
		public Type ValueType { get; }

		/// <inheritdoc/>
		public PropertyEditMode EditMode { get; }

		/// <inheritdoc/>
		public TypeDefinitionId ValueTypeDefinitionId { get; }

		/// <inheritdoc/>
		public PropertyInfo PropertyInfo { get; }

		/// <inheritdoc/>
		public Type SerializedValueType => ValueType;

		private IFamilyDescription FamilyDescription { get; }

		/// <inheritdoc/>
		public bool TryGetFamilyDescription(out IFamilyDescription familyDescription)
		{
			// The constructor guard makes the stored description non-null, so this always succeeds
			// and returns true.
			familyDescription = FamilyDescription;
			return true;
		}

		/// <inheritdoc/>
		public string? Watermark { get; }

		/// <inheritdoc/>
		public LockState LockState { get; }

		/// <inheritdoc />
		public IReadOnlyList<CustomEnumValue> RangeValidValues => Array.Empty<CustomEnumValue>();

		/// <inheritdoc/>
		public ReferencedObjectType? ReferencedObjectType { get; }
	}
}
