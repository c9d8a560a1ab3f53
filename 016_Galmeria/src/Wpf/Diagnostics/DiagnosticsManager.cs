/*
 * Serves IBvDiagnosticsService as a CwSingletone and shows the diagnostics and low-memory warnings
 * as modal dialogs.
 */
using Galmeria.Utils;

namespace Galmeria.Wpf.Diagnostics
{
    [CwSingletone(Iface = typeof(IBvDiagnosticsService))]
    internal class DiagnosticsManager : IBvDiagnosticsService
    {
        public void Show()
        {
            var frm = new DiagnosticsForm();
            frm.ShowDialog();
        }

        public bool ShowMemoryWarning()
        {
            UserWarningOutOfMemoryForm frm = new UserWarningOutOfMemoryForm();
            frm.ShowDialog();
            // Read after ShowDialog returns, so it reflects the user's choice in the closed form.
            return frm.SendStack;
        }

        public bool ShowMemoryWarning3G()
        {
            Galmeria.Utils.Diagnostics.UserWarningOutOfMemory3G frm = new Galmeria.Utils.Diagnostics.UserWarningOutOfMemory3G();
            // Warns that memory is running out and advises saving and restarting, then explains
            // the 32-bit system lacks the 3 GB extension.
            frm.Message = "Заканчивается доступный объем памяти для приложения. Рекомендуем сохранить проект и перезапустить приложение.\n\n";
            frm.Message += "Используется 32-разрядная операционная система без включенной поддержки расширения оперативной памяти приложения до 3 Гб\n\n";
            frm.Message += "Рекомендуем включить поддержку расширения доступной оперативной памяти.";
            frm.ShowDialog();
            // Returns true whatever the user does in the dialog.
            return true;
        }
    }
}
