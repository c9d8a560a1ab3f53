/*
 * Adapts a Revit TaskDialog. Write-only properties forward each value to the wrapped dialog, and
 * Show opens it and converts the button result. Because values are applied at once, every property
 * must be set before Show is called. Icons, buttons and results cross between the two enum types
 * by numeric value only.
 */
#region Usings

using Autodesk.Revit.UI;
using Galmeria.RBim.RPlatform.Application;

#endregion

namespace Galmeria.RPlatform.Realization.Application
{
    /// <summary>
    /// Диалог Revit.
    /// </summary>
    public sealed class RevitTaskDialog : IRevitTaskDialog
    {
        #region fields

        private readonly TaskDialog _reviTaskDialog;

        #endregion

        #region c-tor

        /// <summary>
        /// Создает новый экземпляр класса <see cref="RevitTaskDialog"/>.
        /// </summary>
        public RevitTaskDialog(TaskDialog taskDialog)
        {
            Guard.ThrowIf.Argument.IsNull(taskDialog, nameof(taskDialog));
            _reviTaskDialog = taskDialog;
        }

        #endregion

        #region Interface Implementation

        public string Title
        {
            set { _reviTaskDialog.Title = value; }
        }

        public string MainInstruction
        {
            set { _reviTaskDialog.MainInstruction = value; }
        }

        public string MainContent
        {
            set { _reviTaskDialog.MainContent = value; }
        }

        public Galmeria.RBim.RPlatform.Application.TaskDialogIcon Icon
        {
            // This cast keeps the numeric value, so each platform icon must carry the same number
            // as its Revit counterpart.
            set { _reviTaskDialog.MainIcon = (Autodesk.Revit.UI.TaskDialogIcon)value; }
        }

        public TaskDialogButtons Buttons
        {
            // The Revit common buttons are a flags enum, so combined platform flags carry over
            // only if the bit values match.
            set { _reviTaskDialog.CommonButtons = (Autodesk.Revit.UI.TaskDialogCommonButtons)value; }
        }

        public bool TitleAutoPrefix
        {
            set { _reviTaskDialog.TitleAutoPrefix = value; }
        }

        public Galmeria.RBim.RPlatform.Application.TaskDialogResult Show()
        {
            // The Revit dialog is modal, so this returns after the user closes it, and the result
            // is cast by its numeric value.
            return (Galmeria.RBim.RPlatform.Application.TaskDialogResult)_reviTaskDialog.Show();
        }

        #endregion
    }
}
