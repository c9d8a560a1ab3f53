/*
 * Immutable IProjectConfiguration built either from a directory plus name or from one full path.
 * Both constructors reject null, empty or whitespace location strings, then wrap them in a
 * ProjectLocation that fixes Directory and FullPath. The read-only flag, collaboration settings
 * and template location are stored unchecked and may be null.
 */
using Guard;

namespace Galmeria.Core.Container.ProjectScope
{
    public sealed class ProjectConfiguration : IProjectConfiguration
    {
        /// <summary>
        ///     The path length occupied by project itself
        /// </summary>
        public const uint PathLengthOccupiedByProject = 105;
        
        /// <summary>
        /// Directory-and-name form; ProjectLocation joins them with Path.Combine, so directory
        /// "projects" and name "demo" give "projects/demo" where the separator is a slash.
        /// </summary>
        public ProjectConfiguration(
            bool openExisting,
            string directory,
            string name,
            bool isReadOnly = false,
            ICollaborationProjectConfiguration? collaborationProjectConfiguration = null,
            IProjectLocation? templateProjectLocation = null)
        {
            // These preconditions fail before any property is set; ProjectLocation repeats them.
            Guard.ThrowIf.Precondition.Failed(!string.IsNullOrWhiteSpace(directory));
            Guard.ThrowIf.Precondition.Failed(!string.IsNullOrWhiteSpace(name));
            OpenExisting = openExisting;
            IsReadOnly = isReadOnly;
            CollaborationProjectConfiguration = collaborationProjectConfiguration;
            ProjectLocation = new ProjectLocation( directory, name);
            TemplateProjectLocation = templateProjectLocation;
        }
        
        /// <summary>
        /// Full-path form; ProjectLocation derives the directory with Path.GetDirectoryName, which
        /// gives null for a root path such as "/" and so fails its guard.
        /// </summary>
        public ProjectConfiguration(
            bool openExisting,
            string fullPath,
            bool isReadOnly = false,
            ICollaborationProjectConfiguration? collaborationProjectConfiguration = null,
            IProjectLocation? templateProjectLocation = null)
        {
            Guard.ThrowIf.Precondition.Failed(!string.IsNullOrWhiteSpace(fullPath));
            OpenExisting = openExisting;
            IsReadOnly = isReadOnly;
            CollaborationProjectConfiguration = collaborationProjectConfiguration;
            ProjectLocation = new ProjectLocation(fullPath);
            TemplateProjectLocation = templateProjectLocation;
        }

        /// <summary>
        /// True makes ProjectDataProviderResolveReactor call OpenExistingData on a resolved
        /// provider; false makes it call InitializeBlankData.
        /// </summary>
        public bool OpenExisting { get; }
        public bool IsReadOnly { get; }
        public IProjectLocation ProjectLocation { get; }
        public ICollaborationProjectConfiguration? CollaborationProjectConfiguration { get; }
        public IProjectLocation? TemplateProjectLocation { get; }
    }
}
