namespace Galmeria.Core.Container.ProjectScope
{
    /// <summary>
    /// Exactly one of these is called when the provider is resolved, depending on OpenExisting.
    /// </summary>
    public interface IProjectDataProvider
    {
        /// <summary>
        ///     Opens existing project data
        /// </summary>
        void OpenExistingData();

        /// <summary>
        ///     Creates blank project data
        /// </summary>
        void InitializeBlankData();

    }
}
