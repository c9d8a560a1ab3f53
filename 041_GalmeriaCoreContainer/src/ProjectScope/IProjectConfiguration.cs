namespace Galmeria.Core.Container.ProjectScope
{
    /// <summary>
    ///     Defines a project
    /// </summary>
    public interface IProjectConfiguration
    {
        /// <summary>
        ///     True: Implies opening existing project from <see cref="ProjectLocation"/>.
        ///     False: Implies creation of blank project data
        /// </summary>
        bool OpenExisting { get; }
        /// <summary>
        /// The same as the concrete class's IsReadOnly, which defaults to false.
        /// </summary>
        bool IsReadOnly { get; }
        IProjectLocation ProjectLocation { get; }
        /// <summary>
        /// Null means a local project with no server.
        /// </summary>
        ICollaborationProjectConfiguration? CollaborationProjectConfiguration { get; }
        /// <summary>
        /// Null means there is no template to create from.
        /// </summary>
        IProjectLocation? TemplateProjectLocation { get; }
    }
}
