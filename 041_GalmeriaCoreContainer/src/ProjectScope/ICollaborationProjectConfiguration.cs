namespace Galmeria.Core.Container.ProjectScope
{
    /// <summary>
    ///     Project configuration for certain project
    /// </summary>
    public interface ICollaborationProjectConfiguration
    {
        /// <summary>
        ///     Whether a new remote project named <see cref="RemoteProjectName"/> is to be created
        /// </summary>
        bool CreateNewRemoteProject { get; }

        /// <summary>
        ///     The server URL
        /// </summary>
        string ServerUrl { get; }

        /// <summary>
        ///     The remote project name
        /// </summary>
        string RemoteProjectName { get; }
    }
}
