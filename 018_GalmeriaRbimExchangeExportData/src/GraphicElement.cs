using System.Collections.Generic;
using Galmeria.Geometry.Objects;

namespace Galmeria.RbimExchange.Export.Data
{
    /// <summary>
    /// Представляет информацию об элементе графической информации.
    /// </summary>
    public sealed class GraphicElement
    {
        /// <summary>
        /// Указывает ID.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Указывает тип IFC объекта.
        /// </summary>
        public string Type { get; }

        /// <summary>
        /// Указывает ID Уровня, которому принадлежит данный экземпляр элемента графической информации.
        /// </summary>
        public string LevelId { get; }

        /// <summary>
        /// Указывает идентификаторы графической информации, принадлежащие данному элементу графической информации.
        /// </summary>
        public IReadOnlyList<int> GraphicIds { get; }

        /// <summary>
        /// Указывает точку установки.
        /// </summary>
        public Point3D InstallationPoint { get; }

        /// <summary>
        /// Указывает информацию о стартовом развороте элемента графической информации.
        /// </summary>
        public RotationData RotationData { get; }

        /// <summary>
        /// Создает объект <see cref="GraphicElement" />.
        /// </summary>
        /// <param name="id">ID экземпляра EquipmentType.</param>
        /// <param name="type">Наименование IFC объекта.</param>
        /// <param name="levelId">ID Уровня, которому принадлежит данный экземпляр EquipmentType.</param>
        /// <param name="graphicIds">Идентификаторы графической информации, принадлежащие данному элементу графической информации.</param>
        /// <param name="installationPoint">Точка установки.</param>
        /// <param name="rotationData">Информация о стартовом развороте элемента графической информации.</param>
        /// <exception cref="Galmeria.RbimExchange.Common.Exceptions.ArgumentNullException">
        /// - Если параметр graphicIds имеет значение null (тип <see cref="List{Int32}"/>);
        /// - Если параметр id имеет значение null (тип string);
        /// - Если параметр type имеет значение null (тип string);
        /// - Если параметр levelId имеет значение null (тип string);
        /// </exception>
        public GraphicElement(string id, string type, string levelId, IReadOnlyList<int> graphicIds, Point3D installationPoint, RotationData rotationData)
        {
            // Only null is rejected; an empty id list and empty strings are accepted.
            Guard.ThrowIf.Argument.IsNull(graphicIds, nameof(graphicIds));
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            Guard.ThrowIf.Argument.IsNull(levelId, nameof(levelId));

            Id = id;
            Type = type;
            LevelId = levelId;
            // The id list is kept by reference, not copied.
            GraphicIds = graphicIds;
            // InstallationPoint and RotationData are not checked for null here.
            InstallationPoint = installationPoint;
            RotationData = rotationData;
        }
    }
}
