/*
 * Fills a repository connection with the common data for transient predefined families. It first
 * creates a configuration root object, whose id combines the transient model id with a fixed
 * object id. It then creates one family for each predefined family description in the schema, each
 * placed at the object id that the transient id provider gives for that description. Both
 * collaborators are injected, must be non-null, and are only read.
 */
using System;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
	/// <summary>
	/// Represents an initializer of repository for transient families
	/// </summary>
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	internal sealed class PredefinedTransientFamiliesRepositoryInitializer : IRepositoryCommonDataInitializer
	{
		private readonly IConcurrentPredefinedTransientFamilyIdProvider _transientFamilyIdProvider;
		private readonly IConcurrentFamilyFacadeSchema _familiesSchema;

		/// <summary>
		/// Creates an instance of the <see cref="PredefinedTransientFamiliesRepositoryInitializer"/>.
		/// </summary>
		public PredefinedTransientFamiliesRepositoryInitializer(
			IConcurrentPredefinedTransientFamilyIdProvider transientFamilyIdProvider,
			IConcurrentFamilyFacadeSchema familiesSchema)
		{
			Guard.ThrowIf.Argument.IsNull(transientFamilyIdProvider, nameof(transientFamilyIdProvider));
			Guard.ThrowIf.Argument.IsNull(familiesSchema, nameof(familiesSchema));

			_transientFamilyIdProvider = transientFamilyIdProvider;
			_familiesSchema = familiesSchema;
		}

		/// <summary>
		/// Id of the configuration root object for generated configurations.
		/// </summary>
		private static readonly ModelObjectId GeneratedConfigurationRootObjectId =
			new ModelObjectId(new Guid("D6F99345-4AF8-4384-99C1-4B892D0846B1"));

		/// <inheritdoc/>
		public void Initialize(IRepositoryConnectionDataAccess access)
		{
			Guard.ThrowIf.Argument.IsNull(access, nameof(access));

			// The model part comes from the id provider and the object part is the fixed static
			// id. Each call therefore targets the same root id for as long as the provider returns
			// the same model id.
			var objectId = new RepositoryObjectId(
				_transientFamilyIdProvider.GetModelId(),
				GeneratedConfigurationRootObjectId);

			access.NewRootObjectWithTargetId<IConfiguration>(objectId);

			foreach (var description in _familiesSchema.PredefinedFamilyDescriptions)
			{
				// This uses the CreateFamily overload that takes a target id, so each family is
				// placed at a predetermined id. An empty description list leaves only the root
				// object.
				description.CreateFamily(access, this._transientFamilyIdProvider.GetObjectId(description));
			}
		}
	}
}
