using System.Collections.Generic;

namespace Galmeria.RbimExchange.Export.Data
{
    /// <summary>
    /// Представляет информацию о графической информации.
    /// </summary>
    public sealed class GraphicsInfo
    {
        /// <summary>
        /// Указывает информацию об элементах графической информации.
        /// </summary>
        public IReadOnlyCollection<GraphicElement> GraphicElements { get; }

        /// <summary>
        /// Указывает информацию о графической информации.
        /// </summary>
        public IReadOnlyDictionary<int, Graphic> Graphics { get; }

        /// <summary>
        /// Создает объект <see cref="GraphicsInfo" />.
        /// </summary>
        /// <param name="graphicElements">Информация об элементах графической информации.</param>
        /// <param name="graphics">Информация о графической информации.</param>
        /// <exception cref="Galmeria.RbimExchange.Common.Exceptions.ArgumentNullException">
        /// - Если параметр graphicElements имеет значение null (тип <see cref="List{GraphicElement}" />);
        /// - Если параметр graphics имеет значение null (тип <see cref="Dictionary{Int32, Graphic}" />);
        /// </exception>
        public GraphicsInfo(IReadOnlyCollection<GraphicElement> graphicElements, IReadOnlyDictionary<int, Graphic> graphics)
        {
            // Both collections may be empty; only null throws.
            Guard.ThrowIf.Argument.IsNull(graphicElements, nameof(graphicElements));
            Guard.ThrowIf.Argument.IsNull(graphics, nameof(graphics));

            GraphicElements = graphicElements;
            // Collections are stored by reference; callers that keep mutating them change this
            // object too.
            Graphics = graphics;
        }
    }
}
