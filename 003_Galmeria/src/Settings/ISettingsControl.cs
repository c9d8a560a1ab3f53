/*
 * Describes a settings tab: display text, category, a WinForms UserControl, and a
 * CloseSettingsWindow event with an OnCloseSettingsWindow method.
 */
using System;
using System.Windows.Forms;

namespace Galmeria.Settings
{
    public interface ISettingsControl
    {
        string Text { get; }
        UserControl Control { get; }
        event EventHandler CloseSettingsWindow;
        void OnCloseSettingsWindow();
        string Category { get; }
    }
}
