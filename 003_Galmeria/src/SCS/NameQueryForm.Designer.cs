namespace Galmeria.SCS
{
    partial class NameQueryForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._textBox = new System.Windows.Forms.TextBox();
            this._applyBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _textBox
            // 
            this._textBox.Location = new System.Drawing.Point(6, 19);
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(206, 20);
            this._textBox.TabIndex = 0;
            // 
            // _applyBtn
            // 
            this._applyBtn.Location = new System.Drawing.Point(230, 19);
            this._applyBtn.Name = "_applyBtn";
            this._applyBtn.Size = new System.Drawing.Size(75, 23);
            this._applyBtn.TabIndex = 1;
            this._applyBtn.Text = "Применить";
            this._applyBtn.UseVisualStyleBackColor = true;
            this._applyBtn.Click += new System.EventHandler(this._applyBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._applyBtn);
            this.groupBox1.Controls.Add(this._textBox);
            this.groupBox1.Location = new System.Drawing.Point(12, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(311, 59);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Введите имя новой конфигурации";
            // 
            // NameQueryForm
            // 
            this.AcceptButton = this._applyBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 74);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkPlaceNameQueryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Имя конфигурации рабочего места";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox _textBox;
        public string NameOfWP = "";
        private System.Windows.Forms.Button _applyBtn;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
