/*
 * Provides a text output pane: a UserControl whose only child is a multiline, non-wrapping TextBox
 * that fills it. Write, WriteLine and Clear append to that box or empty it. Text builds up until
 * Clear is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galmeria.Studio.UI
{
	/// <summary>
	/// Summary description for Output.
	/// </summary>
    [ToolboxItem(false)] 
	public class Output : UserControl, IOutput
	{
		private TextBox _TextBox;
		private System.ComponentModel.Container components = null;

		public Output()
		{
			InitializeComponent();
			try
			{
				// Switches to a monospaced font after the designer setup. An exception while
				// creating the font is swallowed, so the default font stays.
				_TextBox.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			}
			catch(Exception)
			{
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._TextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _TextBox
            // 
            this._TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TextBox.HideSelection = false;
            this._TextBox.Location = new System.Drawing.Point(0, 0);
            this._TextBox.Multiline = true;
            this._TextBox.Name = "_TextBox";
            this._TextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._TextBox.Size = new System.Drawing.Size(416, 192);
            this._TextBox.TabIndex = 0;
            this._TextBox.Text = "";
            this._TextBox.WordWrap = false;
            // 
            // Output
            // 
            this.Controls.Add(this._TextBox);
            this.Name = "Output";
            this.Size = new System.Drawing.Size(416, 192);
            this.ResumeLayout(false);

		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		//---------------------------------------------------------------------
		public void Write(string text)
		{
			_TextBox.AppendText(text);
		}
		//---------------------------------------------------------------------
		public void WriteLine(string text)
		{
			_TextBox.AppendText(text);
			// Each line ends with CR LF, the line break a Windows multiline TextBox shows.
			_TextBox.AppendText("\r\n");
		}
		//---------------------------------------------------------------------
		public void Clear()
		{
			_TextBox.Clear();
		}
	}
}
