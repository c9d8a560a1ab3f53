using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Отображает маркеры и настройки текста.
    /// </summary>
    public interface IAnalysisDisplayMarkersAndTextSettings : IAnalysisDisplaySettings
    {
        /// <summary>
        /// Размер маркера.
        /// </summary>
        Distance MarkerSize { set; }
    }
}
