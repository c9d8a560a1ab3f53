/*
 * A window that shows the given text in a read-only, multiline box that fills the window and
 * scrolls both ways.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Galmeria.Studio.Utils
{
    /// <summary>
    /// Shows the text of a performance measurement (PerfomanceMeasurement.ShowPerfomanceResults).
    /// </summary>
    public class PerfomanceResults : Form
    {
        private readonly TextBox _text = new TextBox();

        public PerfomanceResults()
        {
            Text = "Производительность";
            ClientSize = new Size(600, 400);
            _text.Multiline = true;
            // The text can be selected and copied but not edited.
            _text.ReadOnly = true;
            _text.ScrollBars = ScrollBars.Both;
            _text.Dock = DockStyle.Fill;
            Controls.Add(_text);
        }

        public void SetText(string text)
        {
            _text.Text = text;
        }
    }
}
