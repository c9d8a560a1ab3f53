using System;
using System.Windows.Forms;
using Galmeria.Utils;

namespace Galmeria.Settings
{
    /// <summary>
    /// Settings for CAE addin
    /// </summary>
    public class SettingsControl : ISettingsControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="text">Text that will be shown, when this control will be selected</param>
        /// <param name="category">Category, which this control belongs to</param>
        /// <param name="control">Settings control to display</param>
        public SettingsControl(string text, string category, UserControl control)
        {
            // The instance is registered with DiagnosticsService as soon as it is created.
            DiagnosticsService.AddRef(this);

            Text = text;
            Control = control;
            Category = category;
        }

        /// <summary>
        /// This uses an empty category.
        /// </summary>
        public SettingsControl(string text, UserControl control) :
            this(text, String.Empty, control) { }

        #region ISettingsControl Members

        /// <summary>
        /// Text that will be shown, when this control will be selected
        /// </summary>
        public string Text { get; private set; }
        /// <summary>
        /// Settings control to display
        /// </summary>
        public UserControl Control { get; private set; }
        /// <summary>
        /// Events fires when need close main settings window.
        /// </summary>
        public event EventHandler CloseSettingsWindow;
        /// <summary>
        /// Metod called to fire CloseSettingsWindow event
        /// </summary>
        public void OnCloseSettingsWindow()
        {
            // The event is a no-op when nothing is subscribed.
            if (CloseSettingsWindow != null)
            {
                CloseSettingsWindow(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Category, which this control belongs to
        /// </summary>
        public string Category { get; set; }

        #endregion
    }
}
