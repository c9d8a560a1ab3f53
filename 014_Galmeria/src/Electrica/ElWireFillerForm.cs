/*
 * A modal dialog lets the user choose which wire parameters should be filled in automatically, and
 * every checkbox starts ticked. The caller shows it, checks for DialogResult.OK, then reads the
 * eight boolean properties. The left button (also triggered by Enter through AcceptButton) returns
 * OK, and the right one returns Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galmeria.Electrica
{
	internal class ElWireFillerForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.CheckBox _x0;
		private System.Windows.Forms.CheckBox _r0;
		private System.Windows.Forms.CheckBox _x1;
		private System.Windows.Forms.CheckBox _r1;
		private System.Windows.Forms.CheckBox _z0;
		private System.Windows.Forms.CheckBox _isol;
		private System.Windows.Forms.CheckBox _contact;
		private System.Windows.Forms.CheckBox _longCurrent;
		private System.Windows.Forms.Button _cancelBtn;
		
		/// <summary>
		/// Designer components are released only on an explicit Dispose call, not from the
		/// finalizer, before the base form disposes its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._longCurrent = new System.Windows.Forms.CheckBox();
			this._contact = new System.Windows.Forms.CheckBox();
			this._isol = new System.Windows.Forms.CheckBox();
			this._z0 = new System.Windows.Forms.CheckBox();
			this._x0 = new System.Windows.Forms.CheckBox();
			this._r0 = new System.Windows.Forms.CheckBox();
			this._x1 = new System.Windows.Forms.CheckBox();
			this._r1 = new System.Windows.Forms.CheckBox();
			this._okButton = new System.Windows.Forms.Button();
			this._cancelBtn = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this._longCurrent);
			this.groupBox1.Controls.Add(this._contact);
			this.groupBox1.Controls.Add(this._isol);
			this.groupBox1.Controls.Add(this._z0);
			this.groupBox1.Controls.Add(this._x0);
			this.groupBox1.Controls.Add(this._r0);
			this.groupBox1.Controls.Add(this._x1);
			this.groupBox1.Controls.Add(this._r1);
			this.groupBox1.Location = new System.Drawing.Point(2, 1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(333, 115);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Список параметров для автоматического заполнения";
			// 
			// _longCurrent
			// 
			this._longCurrent.AutoSize = true;
			this._longCurrent.Checked = true;
			this._longCurrent.CheckState = System.Windows.Forms.CheckState.Checked;
			this._longCurrent.Location = new System.Drawing.Point(144, 90);
			this._longCurrent.Name = "_longCurrent";
			this._longCurrent.Size = new System.Drawing.Size(126, 17);
			this._longCurrent.TabIndex = 7;
			this._longCurrent.Text = "Длительно доп. ток";
			this._longCurrent.UseVisualStyleBackColor = true;
			// 
			// _contact
			// 
			this._contact.AutoSize = true;
			this._contact.Checked = true;
			this._contact.CheckState = System.Windows.Forms.CheckState.Checked;
			this._contact.Location = new System.Drawing.Point(144, 67);
			this._contact.Name = "_contact";
			this._contact.Size = new System.Drawing.Size(92, 17);
			this._contact.TabIndex = 6;
			this._contact.Text = "R контактов ";
			this._contact.UseVisualStyleBackColor = true;
			// 
			// _isol
			// 
			this._isol.AutoSize = true;
			this._isol.Checked = true;
			this._isol.CheckState = System.Windows.Forms.CheckState.Checked;
			this._isol.Location = new System.Drawing.Point(144, 44);
			this._isol.Name = "_isol";
			this._isol.Size = new System.Drawing.Size(123, 17);
			this._isol.TabIndex = 5;
			this._isol.Text = "Толщина изоляции";
			this._isol.UseVisualStyleBackColor = true;
			// 
			// _z0
			// 
			this._z0.AutoSize = true;
			this._z0.Checked = true;
			this._z0.CheckState = System.Windows.Forms.CheckState.Checked;
			this._z0.Location = new System.Drawing.Point(144, 19);
			this._z0.Name = "_z0";
			this._z0.Size = new System.Drawing.Size(86, 17);
			this._z0.TabIndex = 4;
			this._z0.Text = "Zфаза-ноль";
			this._z0.UseVisualStyleBackColor = true;
			// 
			// _x0
			// 
			this._x0.AutoSize = true;
			this._x0.Checked = true;
			this._x0.CheckState = System.Windows.Forms.CheckState.Checked;
			this._x0.Location = new System.Drawing.Point(11, 90);
			this._x0.Name = "_x0";
			this._x0.Size = new System.Drawing.Size(39, 17);
			this._x0.TabIndex = 3;
			this._x0.Text = "X0";
			this._x0.UseVisualStyleBackColor = true;
			// 
			// _r0
			// 
			this._r0.AutoSize = true;
			this._r0.Checked = true;
			this._r0.CheckState = System.Windows.Forms.CheckState.Checked;
			this._r0.Location = new System.Drawing.Point(11, 67);
			this._r0.Name = "_r0";
			this._r0.Size = new System.Drawing.Size(40, 17);
			this._r0.TabIndex = 2;
			this._r0.Text = "R0";
			this._r0.UseVisualStyleBackColor = true;
			// 
			// _x1
			// 
			this._x1.AutoSize = true;
			this._x1.Checked = true;
			this._x1.CheckState = System.Windows.Forms.CheckState.Checked;
			this._x1.Location = new System.Drawing.Point(11, 42);
			this._x1.Name = "_x1";
			this._x1.Size = new System.Drawing.Size(39, 17);
			this._x1.TabIndex = 1;
			this._x1.Text = "X1";
			this._x1.UseVisualStyleBackColor = true;
			// 
			// _r1
			// 
			this._r1.AutoSize = true;
			this._r1.Checked = true;
			this._r1.CheckState = System.Windows.Forms.CheckState.Checked;
			this._r1.Location = new System.Drawing.Point(11, 19);
			this._r1.Name = "_r1";
			this._r1.Size = new System.Drawing.Size(40, 17);
			this._r1.TabIndex = 0;
			this._r1.Text = "R1";
			this._r1.UseVisualStyleBackColor = true;
			// 
			// _okButton
			// 
			this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._okButton.Location = new System.Drawing.Point(179, 122);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(75, 23);
			this._okButton.TabIndex = 1;
			this._okButton.Text = "Задать";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// _cancelBtn
			// 
			this._cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._cancelBtn.Location = new System.Drawing.Point(260, 122);
			this._cancelBtn.Name = "_cancelBtn";
			this._cancelBtn.Size = new System.Drawing.Size(75, 23);
			this._cancelBtn.TabIndex = 2;
			this._cancelBtn.Text = "Отмена";
			this._cancelBtn.UseVisualStyleBackColor = true;
			this._cancelBtn.Click += new System.EventHandler(this._cancelBtn_Click);
			// 
			// ElWireFillerForm
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(337, 149);
			this.Controls.Add(this._cancelBtn);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ElWireFillerForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Автоматическое заполнение параметров";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		public ElWireFillerForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		/// <summary>
		/// Each property reads the checkbox's current Checked state live, so it reflects the user's
		/// final choice when read after ShowDialog returns.
		/// </summary>
		public bool R1
		{
			get{ return (_r1.Checked); }
		}
		public bool R0
		{
			get{ return (_r0.Checked); }
		}
		public bool X1
		{
			get{ return (_x1.Checked); }
		}
		public bool X0
		{
			get{ return (_x0.Checked); }
		}
		public bool Z
		{
			get{ return (_z0.Checked); }
		}
		public bool Isol
		{
			get{ return (_isol.Checked); }
		}
		public bool Contact
		{
			get{ return (_contact.Checked); }
		}
		public bool LongCur
		{
			get { return (_longCurrent.Checked); }
		}

		private void _okButton_Click(object sender, System.EventArgs e)
		{
			// ShowDialog returns this value to the caller.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _cancelBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

	}
}
