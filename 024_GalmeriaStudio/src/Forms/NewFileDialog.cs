/*
 * A fixed dialog that asks for a file name. OK is enabled only when the trimmed text is non-empty
 * and contains none of the characters that Path.GetInvalidFileNameChars lists. FileName returns
 * that trimmed text.
 */
using System.IO;
using System.Windows.Forms;

namespace Galmeria.Studio.Forms
{
    /// <summary>Asks for the name of a new file; OK only with a name that a file may have.</summary>
    public class NewFileDialog : Form
    {
        private readonly TextBox _fileNameTextBox;
        private readonly Button _okButton;

        public NewFileDialog()
        {
            Text = "Новый файл";
            Width = 360;
            Height = 120;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;

            var label = new Label { Text = "Имя файла:", Left = 8, Top = 12, Width = 80 };
            _fileNameTextBox = new TextBox { Left = 90, Top = 8, Width = 245 };
            // OK starts disabled because the box starts empty.
            _okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 180, Top = 40, Enabled = false };
            var cancelButton = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 260, Top = 40 };
            // The name is checked again after every edit; setting FileName also fires this
            // handler.
            _fileNameTextBox.TextChanged += (sender, e) => _okButton.Enabled = IsValidName(_fileNameTextBox.Text);

            Controls.Add(label);
            Controls.Add(_fileNameTextBox);
            Controls.Add(_okButton);
            Controls.Add(cancelButton);
            AcceptButton = _okButton;
            CancelButton = cancelButton;
        }

        public string FileName
        {
            // Leading and trailing spaces are removed, which matches how IsValidName judges the
            // name.
            get { return _fileNameTextBox.Text.Trim(); }
            set { _fileNameTextBox.Text = value; }
        }

        private static bool IsValidName(string name)
        {
            name = (name ?? string.Empty).Trim();
            // For example, "  report.txt " trims to "report.txt" and is accepted, while "a/b"
            // contains an invalid character and is rejected.
            return name.Length > 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
    }
}
