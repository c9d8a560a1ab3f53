#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI.Selection;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;

#endregion

namespace Galmeria.RPlatform.Realization.General
{
    /// <summary>
    /// Wraps the host selection for one document, turning picks and selected ids into the neutral
    /// types.
    /// </summary>
    internal sealed class Selection : ISelection
    {
        #region fields

        private readonly Autodesk.Revit.UI.Selection.Selection _revitSelection;
        private readonly RevitDocument _document;

        #endregion

        #region c-tor

        public Selection(Autodesk.Revit.UI.Selection.Selection revitSelection, RevitDocument revitDocument)
        {
            Guard.ThrowIf.Argument.IsNull(revitDocument, nameof(revitDocument));
            Guard.ThrowIf.Argument.IsNull(revitSelection, nameof(revitSelection));

            _revitSelection = revitSelection;
            _document = revitDocument;
        }

        #endregion

        #region Inteface Implementation

        /// <summary>
        /// Выбирает объект необходимого типа. Если ничего не выбрано, возвращает null.
        /// </summary>
        /// <param name="objectType">тип элемента.</param>
        /// <param name="prompt">подсказка пользователю.</param>
        /// <returns>ссылка на элемент.</returns>
        public IElementReference PickObject(RevitObjectType objectType, string prompt)
        {
            // Any exception, including the user cancelling the pick, is turned into a null result
            // instead of being passed on.
            try
            {
                var reference = _revitSelection.PickObject(objectType.GetRevitObjectType(), prompt);
                return new ElementReference(reference);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Выбирает объект необходимого типа, согласно определенной фабрике. Если ничего не выбрано, возвращает значение по умолчанию.
        /// </summary>
        /// <param name="objectType">тип элемента</param>
        /// <param name="factory">фабрика элементов.</param>
        /// <param name="prompt">подсказка пользователю.</param>
        /// <returns>выбранный объект.</returns>
        public T PickObject<T>(RevitObjectType objectType, ITypedRevitElementFactory<T> factory, string prompt)
            where T : class, IRevitElement
        {
            try
            {
                // The filter lets the user hover and pick only elements that the factory accepts,
                // so an unsuitable element cannot be picked here.
                var reference = _revitSelection.PickObject(objectType.GetRevitObjectType(), new SelectionFilter<T>(_document, factory), prompt);
                var element = _document.GetElement(reference.ElementId.ToGalmeriaId());
                // If the id no longer resolves to an element in the document, the result is
                // default rather than an exception.
                return element != null
                    ? factory.Create(element)
                    : default(T);
            }
            catch (Exception)
            {
                // Cancelling and every other failure both end up here, so a caller cannot tell
                // them apart.
                return default(T);
            }
        }
        
        /// <summary>
        /// Выбирает точку на активном виде.
        /// </summary>
        /// <param name="promt">описание для пользователя.</param>
        /// <returns>внутренюю точку.</returns>
        public Position3D PickPoint(string promt)
        {
            try
            {
                // The point is converted from the host's feet into Position3D coordinates.
                return _revitSelection.PickPoint(promt).ToPosition3D();
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException e)
            {
                // Only the host's InvalidOperationException is rethrown, as a System exception
                // that keeps the message but not the original exception; every other failure gives
                // null.
                throw new System.InvalidOperationException(e.Message);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// возвращает выбранные элементы.
        /// </summary>
        /// <returns>выбранные элементы.</returns>
        public IEnumerable<RevitElementId> GetElementIds()
        {
            // Selection is deferred: the ids are converted only when the sequence is enumerated.
            return _revitSelection.GetElementIds().Select(id => id.ToGalmeriaId());
        }

        /// <summary>
        /// Выделяет указанные элементы.
        /// </summary>
        /// <param name="elementIds">идентификаторы элементов.</param>
        public void SetElementIds(IEnumerable<RevitElementId> elementIds)
        {
            // The sequence is materialized before it reaches the host; a null elementIds throws
            // here.
            var ids = elementIds.Select(i => i.ToRevitId()).ToList();
            _revitSelection.SetElementIds(ids);
        }

        #endregion

        #region SelectionFilter

        /// <summary>
        /// Фильтр выбора объектов.
        /// </summary>
        /// <typeparam name="T">тип объекта.</typeparam>
        private sealed class SelectionFilter<T> : ISelectionFilter
            where T : IRevitElement
        {
            #region fields

            private readonly IRevitDocument _revitDocument;
            private readonly ITypedRevitElementFactory<T> _factory;

            #endregion

            #region c-tor

            /// <summary>
            /// Создает экземпляр класса <see cref="SelectionFilter{T}"/>.
            /// </summary>
            /// <param name="revitDocument">документ.</param>
            /// <param name="factory">фабрика проверки объектов.</param>
            public SelectionFilter(IRevitDocument revitDocument, ITypedRevitElementFactory<T> factory)
            {
                _revitDocument = revitDocument;
                _factory = factory;
            }

            #endregion

            #region ISelectionFilter Implementation

            /// <summary>
            /// You can use this method for pre-selectionfiltering of elements (eg, when the
            /// mouse hover over certain elements).
            /// Note: Keep in mind that this method will be called for EVERY element when
            /// hovering the mouse, so heavy complex operations here will slow down performance
            /// and make selection sluggish.
            /// </summary>
            /// <param name="element">type <see cref="Element"/>.</param>
            /// <returns>true if element should be allowed to be selected; otherwise, false.</returns>
            public bool AllowElement(Element element)
            {
                if (element == null) return false;
                // Each element is looked up again through the wrapping document on every hover, so
                // the factory check runs for every element the cursor passes over.
                var galmeriaElement = _revitDocument.GetElement(element.Id.ToGalmeriaId());
                return galmeriaElement != null && _factory.IsSuitable(galmeriaElement);
            }
            /// <summary>
            /// This method allows you to filter references if desired.If nothing needs to be done
            /// here, then simply returning true is the correct implementation.
            /// </summary>
            /// <param name="reference">type <see cref="Reference"/>.</param>
            /// <param name="position">позиция.</param>
            /// <returns>true to allow user to select given reference; otherwise, false.</returns>
            public bool AllowReference(Reference reference, XYZ position)
            {
                // References are not filtered further; the element check already applies.
                return true;
            }

            #endregion
        }
        #endregion
    }
}
