using System.Collections.Generic;
using System.Linq;
using Galmeria.Extensions;

namespace Galmeria.RbimExchange.Export.Data
{
    /// <summary>
    /// Представляет информацию о модели.
    /// </summary>
    public sealed class Model
    {
        /// <summary>
        /// Указывает информацию о здании.
        /// </summary>
        public Building Building { get; }

        /// <summary>
        /// Указывает информацию о графической информации.
        /// </summary>
        public IReadOnlyDictionary<int, Graphic> Graphics { get; }

        /// <summary>
        /// Указывает информацию о материалах.
        /// </summary>
        public IReadOnlyList<ElementMaterial> Materials { get; }

        /// <summary>
        /// Создает объект <see cref="Model" />.
        /// </summary>
        /// <param name="building">Информация о здании.</param>
        /// <param name="graphics">Информация о графической информации.</param>
        /// <param name="materials">Информация о материалах.</param>
        /// <exception cref="Galmeria.RbimExchange.Common.Exceptions.ArgumentNullException">
        /// - Если параметр building имеет значение null (тип <see cref="Building" />);
        /// - Если параметр graphics имеет значение null (тип <see cref="Dictionary{Int32, Graphic}" />);
        /// - Если параметр materials имеет значение null (тип <see cref="List{ElementMaterial}" />);
        /// </exception>
        public Model(Building building, IReadOnlyDictionary<int, Graphic> graphics, IReadOnlyList<ElementMaterial> materials)
        {
            // Graphics and materials may be empty; only null throws.
            Guard.ThrowIf.Argument.IsNull(materials, nameof(materials));
            Guard.ThrowIf.Argument.IsNull(building, nameof(building));
            Guard.ThrowIf.Argument.IsNull(graphics, nameof(graphics));

            Building = building;
            Graphics = graphics;
            Materials = materials;
        }
        public bool IsEmpty()
        {
            // True when no level has graphic or spatial elements, even if Graphics or Materials
            // hold entries.
            return Building.Levels.All(l => l.GraphicElements.IsEmpty() && l.SpatialElements.IsEmpty());
        }
    }
}
