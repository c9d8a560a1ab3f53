using System.Collections.Generic;
using Galmeria.Geometry.Objects;

namespace Galmeria.RbimExchange.Export.Data
{
    /// <summary>
    /// Представляет информацию о пространственном элементе.
    /// </summary>
    public sealed class SpatialElement
    {
        /// <summary>
        /// Указывает ID.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Указывает номер.
        /// </summary>
        public string Number { get; }

        /// <summary>
        /// Указывает имя.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Указывает информацию о контуре.
        /// </summary>
        public List<Point3D> Contour { get; }

        /// <summary>
        /// Указывает ID Уровня, которому принадлежит данный экземпляр пространственного элемента.
        /// </summary>
        public string LevelId { get; }

        /// <summary>
        /// Указывает высоту (в миллиметрах).
        /// </summary>
        public double HeightInMm { get; }

        /// <summary>
        /// Создает объект <see cref="SpatialElement" />.
        /// </summary>
        /// <param name="id">ID экземпляра SpatialType.</param>
        /// <param name="number">Номер экземпляра SpatialType.</param>
        /// <param name="name">Имя экземпляра SpatialType.</param>
        /// <param name="contour">Контур экземпляра SpatialType.</param>
        /// <param name="levelId">LevelId экземпляра SpatialType.</param>
        /// <param name="heightInMm">Высота экземпляра SpatialType.</param>
        /// <exception cref="Galmeria.RbimExchange.Common.Exceptions.ArgumentNullException">
        /// - Если параметр id имеет значение null (тип string);
        /// - Если параметр number имеет значение null (тип string);
        /// - Если параметр name имеет значение null (тип string);
        /// - Если параметр contour имеет значение null (тип <see cref="List{Point3D}" />);
        /// - Если параметр levelId имеет значение null (тип string);
        /// </exception>
        /// <exception cref="Galmeria.RbimExchange.Common.Exceptions.ArgumentException">
        /// - Если параметр contour является пустой коллекцией (тип <see cref="List{Point3D}" />);
        /// - Если параметр heightInMm является отрицательным (тип double);
        /// </exception>
        public SpatialElement(string id, string number, string name, List<Point3D> contour, string levelId, double heightInMm)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Guard.ThrowIf.Argument.IsNull(number, nameof(number));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // A room must have at least one contour point; an empty list throws.
            Guard.ThrowIf.Argument.IsNullOrEmpty(contour, nameof(contour));
            Guard.ThrowIf.Argument.IsNull(levelId, nameof(levelId));
            // Zero height is allowed; only a negative value throws.
            Guard.ThrowIf.Argument.Negative(heightInMm, nameof(heightInMm));

            Id = id;
            Number = number;
            Name = name;
            // The contour list is stored by reference, not copied.
            Contour = contour;
            LevelId = levelId;
            HeightInMm = heightInMm;
        }
    }
}
