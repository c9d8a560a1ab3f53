namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Набор функций для управления настройками площади/объема расчетной модели.
    /// </summary>
    public interface IAreaVolumeSettings
    {
        /// <summary>
        /// Заполнить значения объема.
        /// </summary>
        bool ComputeVolumes { get; set; }
    }
}
