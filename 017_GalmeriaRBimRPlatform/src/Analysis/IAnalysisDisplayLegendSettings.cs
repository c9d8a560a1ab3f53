namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Набор функций для управления параметрами легенды расчетной модели.
    /// </summary>
    public interface IAnalysisDisplayLegendSettings
    {
        /// <summary>
        /// Показать ли легенду.
        /// </summary>
        bool ShowLegend { set; }

        /// <summary>
        /// Показать ли описание.
        /// </summary>
        bool ShowDescription { set; }
    }
}
