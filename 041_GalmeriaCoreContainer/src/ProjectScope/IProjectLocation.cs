/*
 * Read-only pair: a project's containing directory and full path.
 */
namespace Galmeria.Core.Container.ProjectScope
{
    public interface IProjectLocation
    {
        string Directory { get; }
        string FullPath { get; }
    }
}
