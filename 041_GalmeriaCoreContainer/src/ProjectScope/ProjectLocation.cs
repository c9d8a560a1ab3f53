/*
 * Stores a project's directory and full path, built either by joining a directory with a name or
 * by splitting a full path.
 */
using Guard;

namespace Galmeria.Core.Container.ProjectScope
{
    public sealed class ProjectLocation : IProjectLocation
    {
        public ProjectLocation(string directory, string name)
        {
            Guard.ThrowIf.Precondition.Failed(!string.IsNullOrWhiteSpace(directory));
            Guard.ThrowIf.Precondition.Failed(!string.IsNullOrWhiteSpace(name));
            Directory = directory;
            // Path.Combine returns the name alone when it is rooted, so an absolute name discards
            // the directory.
            FullPath = Path.Combine(Directory, name);
        }
        
        public ProjectLocation(string fullPath)
        {
            Guard.ThrowIf.Precondition.Failed(!string.IsNullOrWhiteSpace(fullPath));
            // A bare file name yields an empty string, which passes the null guard below.
            var directory = Path.GetDirectoryName(fullPath);
            Guard.ThrowIf.Variable.IsNull(directory);
            // The null-forgiving operator is backed by the guard above.
            Directory = directory!;
            FullPath = fullPath;
        }
        
        public string Directory { get; }
        public string FullPath { get; }
    }
}
