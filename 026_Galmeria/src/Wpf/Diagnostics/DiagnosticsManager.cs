using Galmeria.Utils;

namespace Galmeria.Wpf.Diagnostics {
    /// <summary>
    ///   Реализация синглтона Диагностики.
    /// </summary>
    [CwSingletone(Iface = typeof (IBvDiagnosticsService))]
    internal class DiagnosticsManager : IBvDiagnosticsService {
        #region IBvDiagnosticsService Members

        /// <summary>
        ///   Показывает окно диагностики.
        /// </summary>
        public void Show() {
            // Modal; returns only after the window is closed.
            new DiagnosticsForm().ShowDialog();
        }

        #endregion

        /// <summary>
        /// Выдает предупреждение о нехватке памяти
        /// </summary>
        /// <returns>True, если диалог предупреждения был закрыт с положительным результатом</returns>
        public bool ShowMemoryWarning() {
            var win = new UserWarningOutOfMemoryForm();
            bool? dialogResult = win.ShowDialog();
            // A dialog closed without a result (null) counts as false.
            return dialogResult != null && dialogResult.Value;
        }
    } 
}
