namespace Galmeria.CAE.GUI {
    partial class ListToolStrip {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose( bool disposing ) {
            if ( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent() {
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._listBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.Location = new System.Drawing.Point( 0, 0 );
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Size = new System.Drawing.Size( 150, 25 );
            this._toolStrip.TabIndex = 1;
            this._toolStrip.Text = "toolStrip1";
            // 
            // _listBox
            // 
            this._listBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listBox.FormattingEnabled = true;
            this._listBox.Location = new System.Drawing.Point( 0, 25 );
            this._listBox.Name = "_listBox";
            this._listBox.Size = new System.Drawing.Size( 150, 121 );
            this._listBox.TabIndex = 2;
            this._listBox.SelectedIndexChanged += new System.EventHandler( this._listBox_SelectedIndexChanged );
            // 
            // ListToolStrip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this._listBox );
            this.Controls.Add( this._toolStrip );
            this.Name = "ListToolStrip";
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip _toolStrip;
        private System.Windows.Forms.ListBox _listBox;
    }
}
