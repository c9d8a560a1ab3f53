/*
 * Opens an isolated data provider lifetime for a project. The constructor gathers the
 * application-wide services once, and each Create call hands the factory the project's own objects
 * followed by those services.
 */
using Galmeria.CollaborationClient;
using Galmeria.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository
{
	/// <summary>
	/// The project's location, configuration and external repositories are handed to the data
	/// provider's lifetime together with the application's data stream factory, schemas, HTTP client
	/// and id creator, so every provider opened here works on the same ones.
	/// </summary>
	[InstancePerMatchingLifetimeScope( typeof( IApplicationLifetimeTag ) )]
	internal sealed class ConcurrentRepositoryDataProviderCreator : IConcurrentRepositoryDataProviderCreator
	{
		private readonly IIsolatedLifetimeFactory<IDataProviderLifetimeTag, IRepositoryDataProvider> _dataProviderLifetimeFactory;
		private readonly object[] _sharedServices;

		public ConcurrentRepositoryDataProviderCreator( IIsolatedLifetimeFactory<IDataProviderLifetimeTag, IRepositoryDataProvider> dataProviderLifetimeFactory,
			IConcurrentBinaryDataStreamFactory dataStreamFactory, IConcurrentRepositoryDataSchema dataSchema, IConcurrentTypeDefinitionSchema typeDefinitionSchema,
			IConcurrentHttpClientProvider httpClientProvider, IConcurrentGuidCreator guidCreator )
		{
			// All six dependencies are checked before any field is set, so a null one fails
			// construction.
			Guard.ThrowIf.Argument.IsNull( dataProviderLifetimeFactory );
			Guard.ThrowIf.Argument.IsNull( dataStreamFactory );
			Guard.ThrowIf.Argument.IsNull( dataSchema );
			Guard.ThrowIf.Argument.IsNull( typeDefinitionSchema );
			Guard.ThrowIf.Argument.IsNull( httpClientProvider );
			Guard.ThrowIf.Argument.IsNull( guidCreator );

			_dataProviderLifetimeFactory = dataProviderLifetimeFactory;
			// Collected once, so every lifetime created by this instance gets the same five
			// service instances.
			_sharedServices = new object[] { dataStreamFactory, dataSchema, typeDefinitionSchema, httpClientProvider, guidCreator };
		}

		public IIsolatedLifetimeWrapper<IRepositoryDataProvider> Create( IProjectLocation projectLocation, IProjectConfiguration projectConfiguration,
			IReadOnlyList<IExternalRepositoryDataProvider> externalRepositoryDataProviders )
		{
			Guard.ThrowIf.Argument.IsNull( projectLocation );
			Guard.ThrowIf.Argument.IsNull( projectConfiguration );
			Guard.ThrowIf.Argument.IsNull( externalRepositoryDataProviders );

			// The array holds the location, then the configuration, then each external repository
			// provider, then the shared services. An empty external list contributes nothing.
			var lifetimeObjects = new List<object> { projectLocation, projectConfiguration };
			lifetimeObjects.AddRange( externalRepositoryDataProviders );
			lifetimeObjects.AddRange( _sharedServices );

			// Each call builds a fresh array for the factory, so projects opened one after another
			// get their own location and configuration.
			return _dataProviderLifetimeFactory.Create( lifetimeObjects.ToArray() );
		}
	}
}
