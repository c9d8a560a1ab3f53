/*
 * Describes a predefined family from its facade interface and creates families of that kind. The
 * constructor reads everything at once. Attributes give the id, the flags and the accessibility,
 * and the resource manager for the interface translates the name. The property description
 * provider describes each public property and receives this instance before construction finishes.
 * Lookups by field id go through a dictionary built from those descriptions. CreateFamily makes a
 * new object through the connection, initializes it with this description, and then runs the
 * family's initializer adapter if one is registered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ResourceHelpers;
using Galmeria.ModelsRepository.Implementation.DataSchema;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
	/// <summary>
	/// The description of one predefined family, read off its facade interface: the id and name of
	/// <see cref="PredefinedFamilyAttribute"/> (the name looked up in the facade's resources), the
	/// access, necessity and cycle attributes, and a description of each facade property. A family
	/// created from it is initialized by the family's initializer, when it has one.
	/// </summary>
	internal sealed class PredefinedFamilyDescription : IPredefinedFamilyDescription
	{
		/// <summary>
		/// Consulted on every family creation, not at construction.
		/// </summary>
		private readonly IConcurrentPredefinedFamilyInitializerAdapterProvider _familyInitializerProvider;
		/// <summary>
		/// Built with ToDictionary, which throws on a repeated PropertyId, so two facade properties
		/// with the same id fail construction.
		/// </summary>
		private readonly Dictionary<DataValueFieldId, IPredefinedFamilyPropertyDescription> _propertiesById;

		public PredefinedFamilyDescription(Type ifaceType,
			IConcurrentResourceManagerProvider resourceManagerProvider,
			IConcurrentPredefinedFamilyInitializerAdapterProvider familyInitializerProvider,
			IPredefinedFamilyPropertyDescriptionProvider propertyDescriptionProvider)
		{
			ThrowIf.Argument.IsNull(ifaceType, nameof(ifaceType));
			ThrowIf.Argument.IsNull(resourceManagerProvider, nameof(resourceManagerProvider));
			ThrowIf.Argument.IsNull(familyInitializerProvider, nameof(familyInitializerProvider));
			ThrowIf.Argument.IsNull(propertyDescriptionProvider, nameof(propertyDescriptionProvider));

			var familyAttribute = ifaceType.GetCustomAttributeOrThrow<PredefinedFamilyAttribute>();

			IfaceType = ifaceType;
			FacadeId = familyAttribute.FacadeId;
			// The attribute's name is used as a resource key. When the resources hold no string
			// for it, the raw attribute name is kept.
			Name = resourceManagerProvider.Provide(ifaceType).GetString(familyAttribute.Name) ?? familyAttribute.Name;
			IsNecessary = ifaceType.GetCustomAttribute<NecessarilyFamilyAttribute>() is not null;
			// Without FamilyWithLimitedAccessAttribute the family is Appendable.
			Accessibility = ifaceType.GetCustomAttribute<FamilyWithLimitedAccessAttribute>()?.Accessibility ?? FamilyAccessibility.Appendable;
			DisallowCyclicDependenciesAtComponentLevel = ifaceType.GetCustomAttribute<DisallowedCyclicDependenciesAtComponentLevelFamilyAttribute>() is not null;
			IsSingleFamily = typeof(ISingleFamilyFacade).IsAssignableFrom(ifaceType);
			_familyInitializerProvider = familyInitializerProvider;

			// The provider receives this before PredefinedProperties and _propertiesById are
			// assigned. The values set above are readable from it, but property lookups through it
			// are not yet usable.
			PredefinedProperties = FamilyFacadeHelper.GetPublicProperties(ifaceType)
				.Select(property => propertyDescriptionProvider.GetDescription(this, property))
				.ToList();
			_propertiesById = PredefinedProperties.ToDictionary(property => property.PropertyId);
		}

		public FamilyFacadeId FacadeId { get; }

		public Type FamilyType => IfaceType;

		public Type IfaceType { get; }

		public string Name { get; }

		public bool IsNecessary { get; }

		public FamilyAccessibility Accessibility { get; }

		public bool DisallowCyclicDependenciesAtComponentLevel { get; }

		public bool IsSingleFamily { get; }

		public IReadOnlyList<IPredefinedFamilyPropertyDescription> PredefinedProperties { get; }

		/// <summary>
		/// Properties, FacadePropertiesInfo and PredefinedProperties are three views of the same
		/// list.
		/// </summary>
		public IEnumerable<IPropertyDescription> Properties => PredefinedProperties;

		public IReadOnlyList<IFacadePropertyInformationProvider> FacadePropertiesInfo => PredefinedProperties;

		public IPropertyDescription GetPropertyDescription(DataValueFieldId fieldId)
			=> TryGetPropertyDescription(fieldId, out var propertyDescription)
				? propertyDescription
				: throw new KeyNotFoundException($"The family {Name} has no property {fieldId}");

		public bool TryGetPropertyDescription(DataValueFieldId fieldId, [MaybeNullWhen(false)] out IPropertyDescription propertyDescription)
		{
			ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

			// The out value is typed as the predefined description and is then widened to
			// IPropertyDescription for the caller.
			var result = _propertiesById.TryGetValue(fieldId, out var predefinedPropertyDescription);
			propertyDescription = predefinedPropertyDescription;
			return result;
		}

		public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, ModelId modelId)
		{
			ThrowIf.Argument.IsNull(connection, nameof(connection));

			return Initialize(connection.NewObject<IPredefinedFamily>(modelId));
		}

		public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId)
		{
			ThrowIf.Argument.IsNull(targetId, nameof(targetId));
			ThrowIf.Argument.IsNull(connection, nameof(connection));

			return Initialize(connection.NewObjectWithTargetId<IPredefinedFamily>(targetId));
		}

		public override string ToString() => Name;

		/// <summary>
		/// family.Initialize(this) runs first so the family carries its description before the
		/// adapter sets field values. The adapter gets no field set, so it works on all fields.
		/// </summary>
		private IPredefinedFamily Initialize(IPredefinedFamily family)
		{
			family.Initialize(this);

			// Families without a registered initializer keep only what family.Initialize gave
			// them.
			if (_familyInitializerProvider.TryProvide(IfaceType, out var initializerAdapter))
			{
				initializerAdapter.Initialize(family);
			}

			return family;
		}
	}
}
