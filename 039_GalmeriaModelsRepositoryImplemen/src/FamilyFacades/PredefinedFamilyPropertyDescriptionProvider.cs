/*
 * Creates a new PredefinedFamilyPropertyDescription for a facade property on each call. It
 * combines three things: the property's FamilyPropertyAttribute, the type definition found in the
 * shared type definition schema, and the resource manager that the resource provider returns for
 * that property. Nothing is cached, so each call reads the property's attributes again through
 * reflection.
 */
using System;
using System.Reflection;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Implementation.DataSchema;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ResourceHelpers;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
	/// <summary>
	/// Provides an access to information of properties specific for a family.
	/// </summary>
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	internal sealed class PredefinedFamilyPropertyDescriptionProvider : IPredefinedFamilyPropertyDescriptionProvider
	{
		private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
		private readonly IConcurrentResourceManagerProvider _resourceManagerProvider;

		public PredefinedFamilyPropertyDescriptionProvider(IConcurrentTypeDefinitionSchema typeDefinitionSchema,
			IConcurrentResourceManagerProvider resourceManagerProvider)
		{
			Guard.ThrowIf.Argument.IsNull(resourceManagerProvider, nameof(resourceManagerProvider));
			Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));

			_typeDefinitionSchema = typeDefinitionSchema;
			_resourceManagerProvider = resourceManagerProvider;
		}

		/// <inheritdoc />
		public IPredefinedFamilyPropertyDescription GetDescription(IFamilyDescription familyDescription,
			PropertyInfo property)
		{
			Guard.ThrowIf.Argument.IsNull(property, nameof(property));
			Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));

			var familyPropertyAttribute = property.GetCustomAttributeOrThrow<FamilyPropertyAttribute>();
			var serializedTypeAttribute = property.GetCustomAttribute<PropertySerializedTypeAttribute>();
			// When PropertySerializedTypeAttribute is present, its Type takes precedence over the
			// declared type. A property declared as one type but marked as stored as another
			// therefore gets the stored type's definition; without the attribute, the declared
			// property type is used.
			var valueType = serializedTypeAttribute?.Type ?? property.PropertyType;

			var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(valueType);

			// The resource manager is chosen per property, so the localized texts are looked up in
			// whatever resources the provider ties to that property.
			var resourceManager = _resourceManagerProvider.Provide(property);

			return new PredefinedFamilyPropertyDescription(familyDescription, property, familyPropertyAttribute,
				typeDefinition, resourceManager);
		}
	}
}
