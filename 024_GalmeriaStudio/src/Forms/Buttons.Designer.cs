namespace Galmeria.Studio.Forms
{
    partial class Buttons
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._OK = new System.Windows.Forms.Button();
            this._Cancel = new System.Windows.Forms.Button();
            this._Help = new System.Windows.Forms.Button();
            this._FlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this._Yes = new System.Windows.Forms.Button();
            this._No = new System.Windows.Forms.Button();
            this._Retry = new System.Windows.Forms.Button();
            this._Ignore = new System.Windows.Forms.Button();
            this._Abort = new System.Windows.Forms.Button();
            this._FlowLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _OK
            // 
            this._OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._OK.Location = new System.Drawing.Point(408, 3);
            this._OK.Name = "_OK";
            this._OK.Size = new System.Drawing.Size(75, 23);
            this._OK.TabIndex = 6;
            this._OK.Text = "ОК";
            this._OK.UseVisualStyleBackColor = true;
            this._OK.Click += new System.EventHandler(this._OK_Click);
            // 
            // _Cancel
            // 
            this._Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._Cancel.Location = new System.Drawing.Point(489, 3);
            this._Cancel.Name = "_Cancel";
            this._Cancel.Size = new System.Drawing.Size(75, 23);
            this._Cancel.TabIndex = 7;
            this._Cancel.Text = "Отмена";
            this._Cancel.UseVisualStyleBackColor = true;
            this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
            // 
            // _Help
            // 
            this._Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._Help.Location = new System.Drawing.Point(570, 3);
            this._Help.Name = "_Help";
            this._Help.Size = new System.Drawing.Size(75, 23);
            this._Help.TabIndex = 8;
            this._Help.Text = "Справка";
            this._Help.UseVisualStyleBackColor = true;
            this._Help.Click += new System.EventHandler(this._Help_Click);
            // 
            // _FlowLayout
            // 
            this._FlowLayout.Controls.Add(this._Yes);
            this._FlowLayout.Controls.Add(this._No);
            this._FlowLayout.Controls.Add(this._Retry);
            this._FlowLayout.Controls.Add(this._Ignore);
            this._FlowLayout.Controls.Add(this._Abort);
            this._FlowLayout.Controls.Add(this._OK);
            this._FlowLayout.Controls.Add(this._Cancel);
            this._FlowLayout.Controls.Add(this._Help);
            this._FlowLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FlowLayout.Location = new System.Drawing.Point(0, 0);
            this._FlowLayout.Name = "_FlowLayout";
            this._FlowLayout.Size = new System.Drawing.Size(672, 30);
            this._FlowLayout.TabIndex = 3;
            this._FlowLayout.WrapContents = false;
            // 
            // _Yes
            // 
            this._Yes.Location = new System.Drawing.Point(3, 3);
            this._Yes.Name = "_Yes";
            this._Yes.Size = new System.Drawing.Size(75, 23);
            this._Yes.TabIndex = 1;
            this._Yes.Text = "Да";
            this._Yes.UseVisualStyleBackColor = true;
            this._Yes.Click += new System.EventHandler(this._Yes_Click);
            // 
            // _No
            // 
            this._No.Location = new System.Drawing.Point(84, 3);
            this._No.Name = "_No";
            this._No.Size = new System.Drawing.Size(75, 23);
            this._No.TabIndex = 2;
            this._No.Text = "Нет";
            this._No.UseVisualStyleBackColor = true;
            this._No.Click += new System.EventHandler(this._No_Click);
            // 
            // _Retry
            // 
            this._Retry.Location = new System.Drawing.Point(165, 3);
            this._Retry.Name = "_Retry";
            this._Retry.Size = new System.Drawing.Size(75, 23);
            this._Retry.TabIndex = 3;
            this._Retry.Text = "Повторить";
            this._Retry.UseVisualStyleBackColor = true;
            this._Retry.Click += new System.EventHandler(this._Retry_Click);
            // 
            // _Ignore
            // 
            this._Ignore.Location = new System.Drawing.Point(246, 3);
            this._Ignore.Name = "_Ignore";
            this._Ignore.Size = new System.Drawing.Size(75, 23);
            this._Ignore.TabIndex = 4;
            this._Ignore.Text = "Пропустить";
            this._Ignore.UseVisualStyleBackColor = true;
            this._Ignore.Click += new System.EventHandler(this._Ignore_Click);
            // 
            // _Abort
            // 
            this._Abort.Location = new System.Drawing.Point(327, 3);
            this._Abort.Name = "_Abort";
            this._Abort.Size = new System.Drawing.Size(75, 23);
            this._Abort.TabIndex = 5;
            this._Abort.Text = "Прервать";
            this._Abort.UseVisualStyleBackColor = true;
            this._Abort.Click += new System.EventHandler(this._Abort_Click);
            // 
            // Buttons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._FlowLayout);
            this.Name = "Buttons";
            this.Size = new System.Drawing.Size(672, 30);
            this.Load += new System.EventHandler(this.DialogButtons_Load);
            this.Resize += new System.EventHandler(this.DialogButtons_Resize);
            this._FlowLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button _OK;
        private System.Windows.Forms.Button _Cancel;
        private System.Windows.Forms.Button _Help;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayout;
        private System.Windows.Forms.Button _No;
        private System.Windows.Forms.Button _Yes;
        private System.Windows.Forms.Button _Retry;
        private System.Windows.Forms.Button _Abort;
        private System.Windows.Forms.Button _Ignore;
    }
}
