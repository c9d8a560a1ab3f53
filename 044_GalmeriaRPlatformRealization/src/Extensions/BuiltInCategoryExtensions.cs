#region Usings

using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

#endregion

namespace Galmeria.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Методы расширения для класса <see cref="BuiltInCategory"/>.
    /// </summary>
    public static class BuiltInCategoryExtensions
    {
        #region base methods

        /// <summary>
        /// Возвращает идентификатор элемента типа <see cref="RevitElementId"/>.
        /// </summary>
        /// <param name="category">категория.</param>
        /// <returns>идентификатор элемента.</returns>
        public static RevitElementId ToRevitElementId(this BuiltInCategory category)
        {
            // The enum value itself is used as the id number; built-in category values are
            // negative integers.
            return new RevitElementId((int)category);
        }

        #endregion
    }
}
