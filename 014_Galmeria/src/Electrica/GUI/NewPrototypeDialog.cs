/*
 * A modal dialog that asks for the name of a new prototype file. OK and Cancel close it through
 * their DialogResult values, and the caller then reads FileName.
 */
using System;
using System.Windows.Forms;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Имя нового файла прототипов помещений (расширение .prt и папку шаблонов добавляет
    /// ElRoomPrototypeSrv.CreateNewPrototypeFile).
    /// </summary>
    internal class NewPrototypeDialog : Form
    {
        private readonly TextBox _fileNameBox;

        public NewPrototypeDialog()
        {
            Text = "Новый файл прототипов";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 90);

            var label = new Label { Text = "Имя файла:", Left = 10, Top = 12, AutoSize = true };
            _fileNameBox = new TextBox { Left = 90, Top = 9, Width = 220 };
            // A DialogResult on a button closes the form with that result when it is clicked, so
            // no click handlers are needed. AcceptButton and CancelButton below also map Enter and
            // Esc to these buttons.
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 150, Top = 50, Width = 75 };
            var cancelButton = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 235, Top = 50, Width = 75 };
            Controls.AddRange(new Control[] { label, _fileNameBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Введённое имя файла (без пробелов по краям).
        /// </summary>
        public string FileName
        {
            // Input made only of spaces comes back as an empty string.
            get { return _fileNameBox.Text.Trim(); }
        }
    }
}
