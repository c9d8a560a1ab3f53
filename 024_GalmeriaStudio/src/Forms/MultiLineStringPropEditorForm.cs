/*
 * Dialog for editing a multi-line string in a rich text box, with OK and Cancel buttons docked
 * below and the dialog centered on screen.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galmeria.Studio.Forms
{
	/// <summary>
	/// Summary description for PropStringForm.
	/// </summary>
	public class MultiLineStringPropEditorForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Buttons _buttons;
		private RichTextBox _richTextBox;


		public MultiLineStringPropEditorForm()
		{
			
			InitializeComponent();
		}

		/// <summary>
		/// Reads and writes the rich text box directly, so the value is whatever the box holds at
		/// that moment; no separate copy is kept.
		/// </summary>
		public string PropText
		{
			get
			{
				return _richTextBox.Text;
			}
			set
			{
				_richTextBox.Text = value;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this._buttons = new Buttons();
			this._richTextBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// _buttons
			// 
			this._buttons.AskSaveOnFormClose = false;
			this._buttons.ButtonsFlags = (Galmeria.Studio.Forms.ButtonsFlags.OK | Galmeria.Studio.Forms.ButtonsFlags.Cancel);
			this._buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._buttons.Location = new System.Drawing.Point(0, 220);
			this._buttons.Name = "_buttons";
			this._buttons.Size = new System.Drawing.Size(363, 30);
			this._buttons.TabIndex = 0;
			// 
			// _richTextBox
			// 
			this._richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._richTextBox.Location = new System.Drawing.Point(0, 0);
			this._richTextBox.Name = "_richTextBox";
			this._richTextBox.Size = new System.Drawing.Size(363, 220);
			this._richTextBox.TabIndex = 1;
			this._richTextBox.Text = "";
			// 
			// MultiLineStringPropEditorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(363, 250);
			this.Controls.Add(this._richTextBox);
			this.Controls.Add(this._buttons);
			this.Name = "MultiLineStringPropEditorForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
