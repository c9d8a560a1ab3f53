#region Usings

using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

#endregion

namespace Galmeria.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Casts between the neutral id and host ids and enums using the raw integer value.
    /// </summary>
    internal static class RevitElementIdExtensions
    {
        #region methods

        /// <summary>
        /// Возвращает Revit-идентификатор элемента
        /// </summary>
        /// <param name="id">идентификатор поставщика.</param>
        /// <returns>идентификатор Revit.</returns>
        public static ElementId ToRevitId(this RevitElementId id)
        {
            return new ElementId(id.Id);
        }

        /// <summary>
        /// Возвращает Revit-категорию.
        /// </summary>
        /// <param name="id">идентификатор категории.</param>
        public static BuiltInCategory ToBuildInCategory(this RevitElementId id)
        {
            // The cast does not check the value, so an id that is not a category gives an
            // undefined enum value.
            return (BuiltInCategory) id.Id;
        }

        /// <summary>
        /// Возвращает Revit-встреначный параметр.
        /// </summary>
        /// <param name="id">параметр.</param>
        public static BuiltInParameter ToBuildInParameter(this RevitElementId id)
        {
            return (BuiltInParameter) id.Id;
        }
        #endregion
    }
}
