/*
 * Dialog that asks for a name: Apply, also triggered by Enter, ignores empty text, otherwise
 * stores the text in NameOfWP, sets the result to OK and closes.
 */
using System;
using System.Windows.Forms;

namespace Galmeria.SCS
{
    public partial class NameQueryForm : Form
    {
        public NameQueryForm()
        {
            InitializeComponent();
        }

        public void SetTitle(string title)
        {
            Text = title;
        }
        public void SetTitleOfGroupBox(string title)
        {
            groupBox1.Text = title;
        }

        private void _applyBtn_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(_textBox.Text))
                return;
            DialogResult = DialogResult.OK;
            NameOfWP = _textBox.Text;
            Close();
        }
    }
}
