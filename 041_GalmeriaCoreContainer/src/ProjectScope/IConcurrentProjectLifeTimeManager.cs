using System.Threading.Tasks;

namespace Galmeria.Core.Container.ProjectScope
{
    /// <summary>
    ///     Concurrent project lifetime
    /// </summary>
    public interface IConcurrentProjectLifeTimeManager
    {
        /// <summary>
        ///     Begin project lifetime
        /// </summary>
        /// <param name="projectConfiguration">Project configuration</param>
        Task BeginLifeTimeAsync(IProjectConfiguration projectConfiguration);

        /// <summary>
        ///     Ends project lifetime
        /// </summary>
        Task EndLifeTimeAsync();
    }
}
