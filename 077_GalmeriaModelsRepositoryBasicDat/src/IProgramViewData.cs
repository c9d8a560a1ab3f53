using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// View data of the program
    /// </summary>
    public interface IProgramViewData
    {
        /// <summary>
        /// View ID
        /// </summary>
        ViewId ViewId { get; }

        /// <summary>
        /// View name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Indication that projection is shown
        /// </summary>
        bool ShowProjection { get; }
    }
}
