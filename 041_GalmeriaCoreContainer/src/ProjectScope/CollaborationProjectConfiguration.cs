/*
 * Immutable collaboration settings; server URL and remote project name must be non-null, while the
 * create-new flag is stored as given.
 */
using Guard;

namespace Galmeria.Core.Container.ProjectScope
{
    public sealed class CollaborationProjectConfiguration : ICollaborationProjectConfiguration
    {
        public CollaborationProjectConfiguration(bool newRemoteProject, string serverUrl, string remoteProjectName)
        {
            // The name is checked before the URL; only null is rejected, so empty strings are
            // stored as given.
            Guard.ThrowIf.Argument.IsNull(remoteProjectName);
            Guard.ThrowIf.Argument.IsNull(serverUrl);
            CreateNewRemoteProject = newRemoteProject;
            ServerUrl = serverUrl;
            RemoteProjectName = remoteProjectName;
        }
        
        public bool CreateNewRemoteProject { get; }
        public string ServerUrl { get; }
        public string RemoteProjectName { get; }
    }
}
