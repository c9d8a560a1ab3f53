using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Фабрика создания экземпляров <c>ISpatialFieldManager</c>.
    /// </summary>
    public interface ISpatialFieldManagerFactory
    {
        /// <summary>
        /// Создать новый или получить существующий экземпляр <c>SpatialFieldManager</c>.
        /// </summary>
        /// <param name="revitView">Вид, на котором создаются примитивы.</param>
        /// <param name="numberOfMeasurements">Размер буфера хранения измерений.</param>
        ISpatialFieldManager GetOrCreateSpatialFieldManager(IRevitView revitView, int numberOfMeasurements);
    }
}
