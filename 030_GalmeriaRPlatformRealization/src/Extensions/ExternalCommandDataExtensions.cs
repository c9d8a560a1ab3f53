/*
 * Shortcuts from the command data passed to an external command to Revit's application and
 * active-document objects. Also provides an element pick that reports failure as null instead of
 * throwing.
 */
using System;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace Galmeria.RPlatform.Realization.Extensions
{
    public static class ExternalCommandDataExtensions
    {
        /// <summary>
        /// This goes through ActiveUIDocument, so when there is no active document it throws a
        /// NullReferenceException rather than returning null.
        /// </summary>
        public static Document Document(this ExternalCommandData commandData)
        {
            return commandData.Application.ActiveUIDocument.Document;
        }

        public static UIDocument UIDocument(this ExternalCommandData commandData)
        {
            return commandData.Application.ActiveUIDocument;
        }

        public static Application Application(this ExternalCommandData commandData)
        {
            return commandData.Application.Application;
        }

        public static UIApplication UIApplication(this ExternalCommandData commandData)
        {
            return commandData.Application;
        }

        public static Reference PickObject(this ExternalCommandData commandData,
            ObjectType objectType,
            string statusPrompt)
        {
            // Any exception is caught and turned into a null result, including the one Revit
            // raises when the user cancels the pick, so callers must check for null.
            try
            {
                var uiDocument = commandData.UIDocument();
                return uiDocument.Selection.PickObject(objectType, statusPrompt);
            }
            catch (Exception) { return null; }
        }
    }
}
