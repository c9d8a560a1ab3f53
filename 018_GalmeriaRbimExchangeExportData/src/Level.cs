using System.Collections.Generic;

namespace Galmeria.RbimExchange.Export.Data
{
    /// <summary>
    /// Представляет информацию об уровне.
    /// </summary>
    public sealed class Level
    {
        /// <summary>
        /// Указывает ID.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Указывает имя.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Указывает отметку Уровня (в миллиметрах).
        /// </summary>
        public double Elevation { get; }

        /// <summary>
        /// Указывает информацию о пространственных элементах, принадлежащих данному Уровню.
        /// </summary>
        public IReadOnlyList<SpatialElement> SpatialElements { get; set; } = new List<SpatialElement>();

        /// <summary>
        /// Указывает информацию о элементах графической информации, принадлежащих данному Уровню.
        /// </summary>
        public IReadOnlyList<GraphicElement> GraphicElements { get; set; } = new List<GraphicElement>();

        /// <summary>
        /// Создает объект <see cref="Level" />.
        /// </summary>
        public Level(string id, string name, double elevation)
        {
            // Only null is rejected; empty id and name are accepted.
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            Id = id;
            Name = name;
            // Elevation is in millimetres and may be negative or zero; no range is checked.
            Elevation = elevation;
        }
    }
}
