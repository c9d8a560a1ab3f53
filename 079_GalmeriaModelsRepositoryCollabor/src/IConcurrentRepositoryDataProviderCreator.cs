using Galmeria.Container;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository
{
	/// <summary>
	/// Opens the data provider of a project (its working copy at the location) in a lifetime of its
	/// own; disposing the returned wrapper closes the provider and ends that lifetime.
	/// </summary>
	public interface IConcurrentRepositoryDataProviderCreator
	{
		/// <param name="externalRepositoryDataProviders">
		/// Repositories whose transactions the working copy takes in as well (the temporary repository
		/// with the common data); may be empty.
		/// </param>
		IIsolatedLifetimeWrapper<IRepositoryDataProvider> Create( IProjectLocation projectLocation, IProjectConfiguration projectConfiguration,
			IReadOnlyList<IExternalRepositoryDataProvider> externalRepositoryDataProviders );
	}
}
