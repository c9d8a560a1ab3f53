/*
 * Checks the repository for null and wraps it in a new VCS controller, so each call yields a
 * separate controller with its own handlers.
 */
using Galmeria.Api.Repository.VCS;
using Galmeria.ModelsRepository;
using Guard;

namespace Galmeria.Api.Repository
{
    public static class ApiRepositoryVCSControllerFactory
    {
        public static IApiRepositoryVCSController CreateVCSController(IConcurrentRepository repository)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

            return new ApiRepositoryVCSController(repository);
        }
    }
}
