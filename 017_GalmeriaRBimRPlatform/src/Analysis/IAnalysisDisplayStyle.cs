using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Стиль отображения для расчетной модели.
    /// </summary>
    public interface IAnalysisDisplayStyle
    {
        /// <summary>
        /// Идентификатор расчетной модели.
        /// </summary>
        RevitElementId Id { get; }
    }
}
