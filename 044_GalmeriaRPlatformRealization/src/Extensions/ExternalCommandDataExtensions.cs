#region Usings

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

#endregion

namespace Galmeria.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Содержит методы расширения для класса <see cref="ExternalCommandData"/>.
    /// </summary>
    public static class ExternalCommandDataExtensions
    {
        #region methods

        /// <summary>
        /// Возвращает ссылку на документ.
        /// </summary>
        /// <param name="commandData">объект <see cref="ExternalCommandData"/>.</param>
        public static Document Document(this ExternalCommandData commandData)
        {
            // This throws when no document is active, because ActiveUIDocument is then null.
            return commandData.Application.ActiveUIDocument.Document;
        }

        /// <summary>
        /// Возвращает ссылку на графический документ.
        /// </summary>
        /// <param name="commandData">объект <see cref="ExternalCommandData"/>.</param>
        public static UIDocument UIDocument(this ExternalCommandData commandData)
        {
            return commandData.Application.ActiveUIDocument;
        }

        /// <summary>
        /// Возвращает ссылку на приложение.
        /// </summary>
        /// <param name="commandData">объект <see cref="ExternalCommandData"/>.</param>
        public static Autodesk.Revit.ApplicationServices.Application Application(this ExternalCommandData commandData)
        {
            return commandData.Application.Application;
        }

        /// <summary>
        /// Возвращает ссылку на графическое приложение.
        /// </summary>
        /// <param name="commandData">объект <see cref="ExternalCommandData"/>.</param>
        public static UIApplication UIApplication(this ExternalCommandData commandData)
        {
            return commandData.Application;
        }
        
        /// <summary>
        /// Позволяет получить элемент необходимого типа.
        /// </summary>
        /// <param name="commandData">данные комманды.</param>
        /// <param name="objectType">тип объекта.</param>
        /// <param name="statusPrompt">подсказка.</param>
        /// <returns>ссылка на элемент.</returns>
        public static Reference PickObject(this ExternalCommandData commandData, ObjectType objectType, string statusPrompt)
        {
            try
            {
                // Cancelling the pick and every other failure both return null.
                return commandData.UIDocument().Selection.PickObject(objectType, statusPrompt);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
