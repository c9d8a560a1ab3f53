using System;

using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.General;
using RevitDocument = Galmeria.RPlatform.Realization.General.RevitDocument;
using RevitElement = Galmeria.RPlatform.Realization.General.RevitElement;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    /// Представляет фабрику, предназначенную для создания объектов DirectShape.
    /// </summary>
    public sealed class DirectShapeFactory : IDirectShapeFactory
    {
        /// <summary>
        /// Создает объект DirectShape в заданном документе.
        /// </summary>
        /// <param name="document">Документ, в котором создается объект.</param>
        /// <param name="categoryId">Категория создаваемого объекта.</param>
        /// <exception cref="ArgumentNullException">В случае если передаваемый параметр <see cref="document"/> не задан (равен null).</exception>
        /// <exception cref="ArgumentNullException">В случае если передаваемый параметр <see cref="categoryId"/> не задан (равен null).</exception>
        public IDirectShape CreateElement(IRevitDocument document, RevitElementId categoryId)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(categoryId, nameof(categoryId));

            // The new element is placed in the document, so this call needs an open transaction on
            // that document.
            var directShape = Autodesk.Revit.DB.DirectShape.CreateElement(((RevitDocument) document).Document, categoryId.ToRevitId());

            return new DirectShape(directShape);
        }

        /// <summary>
        /// Проверяет, что элемент можно получить из существующего.
        /// </summary>
        /// <param name="revitElement">Существующий элемент.</param>
        /// <exception cref="ArgumentNullException">В случае если передаваемый параметр <see cref="revitElement"/> не задан (равен null).</exception>
        public bool IsSuitable(IRevitElement revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            // Returns false rather than throwing for any other element type, so it can be called
            // before Get.
            return ((RevitElement) revitElement).Element is Autodesk.Revit.DB.DirectShape;
        }

        /// <summary>
        /// Получает объект DirectShape из существующего.
        /// </summary>
        /// <param name="revitElement">Существующий объект.</param>
        /// <exception cref="ArgumentNullException">В случае если передаваемый параметр <see cref="revitElement"/> не задан (равен null).</exception>
        public IDirectShape Get(IRevitElement revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            // The direct cast throws InvalidCastException unless IsSuitable returned true for the
            // same element.
            var directShape = (Autodesk.Revit.DB.DirectShape) ((RevitElement) revitElement).Element;

            return new DirectShape(directShape);
        }
    }
}
