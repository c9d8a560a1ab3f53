namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Фабрика создания настроек отображения расчетной модели.
    /// </summary>
    public interface IAnalysisDisplaySettingsFactory
    {
        /// <summary>
        /// Создать настройки отображения цветной поверхности.
        /// </summary>
        IAnalysisDisplayColoredSurfaceSettings CreateColoredSurfaceSettings();

        /// <summary>
        /// Создать настройки отображения цвета.
        /// </summary>
        IAnalysisDisplayColorSettings CreateColorSettings();

        /// <summary>
        /// Создать настройки отображения легенды.
        /// </summary>
        IAnalysisDisplayLegendSettings CreateLegendSettings();
    }
}
