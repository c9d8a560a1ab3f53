using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Menager осуществляющий методы доступа к пространственному полю компонента.
    /// </summary>
    public interface ISpatialFieldManager : IRevitElement
    {
        /// <summary>
        /// Менеджер примитивов.
        /// </summary>
        ISpatialFieldPrimitiveManager PrimitiveManager { get; }

        /// <summary>
        /// Добавить примитив пространственного поля.
        /// </summary>
        /// <returns>Возвращает индекс компонента на плоскости.</returns>
        int AddSpatialFieldPrimitive();

        /// <summary>
        /// Добавить примитив пространственного поля с указанным индексом грани.
        /// </summary>
        /// <param name="face">Грань.</param>
        /// <returns>Возвращает индекс компонента на плоскости.</returns>
        int AddSpatialFieldPrimitive(IFace face);

        /// <summary>
        /// Удалить примитив пространственного поля по индексу.
        /// </summary>
        /// <param name="primitiveIndex">Индекс примитива.</param>
        void RemoveSpatialFieldPrimitive(int primitiveIndex);

        /// <summary>
        /// Регистрация результата для компонента.
        /// </summary>
        /// <param name="name">Имя компонента.</param>
        /// <param name="description">Описание компонента.</param>
        /// <param name="unitName">Имя группы единиц компонента.</param>
        /// <returns>Возвращает индекс зарегистрированного компонента на плоскости.</returns>
        int RegisterResult(string name, string description, string unitName);

        /// <summary>
        /// Обновляет указанный примитив для пространственного поля.
        /// </summary>
        /// <param name="primitiveIndex">Индекс примитива.</param>
        /// <param name="valuePoints">Позиции точек и их значений.</param>
        /// <param name="resultIndex">Индекс результата.</param>
        /// <param name="face">Грань.</param>
        void UpdateSpatialFieldPrimitive(int primitiveIndex, List<ValuePoint> valuePoints,
            int resultIndex, IFace face);

        /// <summary>
        /// Однажды установив контур, обновить точки и значения.
        /// </summary>
        /// <param name="primitiveIndex">Индекс примитива.</param>
        /// <param name="valuePoints">Позиции точек и их значения.</param>
        /// <param name="resultIndex">Индекс результата.</param>
        void UpdateSpatialFieldPrimitivePoints(int primitiveIndex, List<ValuePoint> valuePoints,
            int resultIndex);
    }
}
