/*
 * Describes a family whose facade type is unknown, keeping only its facade id and reporting fixed
 * values. It gives UnknownPredefinedFamilyFacade as both the family and the interface type, uses
 * the localized unknown-option name, and has no properties. It is not necessary, not appendable
 * and not single. Both property lookups by field id throw NotSupportedException. Both CreateFamily
 * overloads make a new predefined family object and initialize it with this description; they
 * differ only in how the object gets its id.
 */
using System;
using System.Collections.Generic;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Implementation.Resources;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
	/// <summary>
	/// Represents an unknown element in the list of predefined families.
	/// </summary>
	internal sealed class UnknownFamilyDescription : IPredefinedFamilyDescription
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UnknownFamilyDescription"/> class.
		/// </summary>
		/// <param name="facadeId">
		/// The identifier of the family facade.
		/// </param>
		public UnknownFamilyDescription(FamilyFacadeId facadeId)
		{
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

			FacadeId = facadeId;
		}

		/// <inheritdoc/>
		public FamilyFacadeId FacadeId { get; }

		/// <inheritdoc/>
		public Type FamilyType => typeof(UnknownPredefinedFamilyFacade);

		/// <inheritdoc/>
		public string Name => Strings.UnknownOption;

		/// <inheritdoc/>
		public bool IsNecessary => false;

		/// <inheritdoc/>
		public FamilyAccessibility Accessibility => FamilyAccessibility.NotAppendable;

		/// <inheritdoc/>
		public bool DisallowCyclicDependenciesAtComponentLevel => false;

		/// <inheritdoc/>
		public bool IsSingleFamily => false;

		/// <inheritdoc/>
		public IEnumerable<IPropertyDescription> Properties => PredefinedProperties;

		/// <inheritdoc/>
		public Type IfaceType => typeof(UnknownPredefinedFamilyFacade);

		/// <inheritdoc/>
		public IReadOnlyList<IPredefinedFamilyPropertyDescription> PredefinedProperties =>
			Array.Empty<IPredefinedFamilyPropertyDescription>();

		/// <inheritdoc/>
		public IReadOnlyList<IFacadePropertyInformationProvider> FacadePropertiesInfo => PredefinedProperties;

		/// <inheritdoc/>
		public IPropertyDescription GetPropertyDescription(DataValueFieldId fieldId)
		{
			// Throws for every field id, even though the property list is empty.
			throw new NotSupportedException();
		}

		/// <inheritdoc/>
		public bool TryGetPropertyDescription(DataValueFieldId fieldId, out IPropertyDescription propertyDescription)
		{
			// Unlike the usual Try pattern, this throws instead of returning false, so callers
			// must not query properties of this description.
			throw new NotSupportedException();
		}

		/// <inheritdoc/>
		public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, ModelId modelId)
		{
			Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

			// The new object is created within the model given by modelId and gets its own id
			// there.
			var family = connection.NewObject<IPredefinedFamily>(modelId);
			// The new family is initialized with this description, so it takes on the
			// unknown-facade values above.
			family.Initialize(this);
			return family;
		}

		/// <inheritdoc/>
		public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId)
		{
			Guard.ThrowIf.Argument.IsNull(targetId, nameof(targetId));
			Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

			// This overload places the new object at the caller-given target id instead of
			// creating a fresh one.
			var family = connection.NewObjectWithTargetId<IPredefinedFamily>(targetId);
			family.Initialize(this);
			return family;
		}
	}
}
