namespace Galmeria.Studio.Solution
{
    partial class WorkspaceSaveForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceSaveForm));
            this._buttons = new Galmeria.Studio.Forms.Buttons();
            this._askLabel = new System.Windows.Forms.Label();
            this._items = new Galmeria.Studio.Forms.TreeControl();
            this.SuspendLayout();
            // 
            // _buttons
            // 
            this._buttons.ButtonsFlags = Galmeria.Studio.Forms.ButtonsFlags.Yes | Galmeria.Studio.Forms.ButtonsFlags.No | Galmeria.Studio.Forms.ButtonsFlags.Cancel;
            this._buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttons.Location = new System.Drawing.Point(0, 336);
            this._buttons.Name = "_buttons";
            this._buttons.Size = new System.Drawing.Size(492, 30);
            this._buttons.TabIndex = 0;
            this._buttons.Yes += new System.ComponentModel.CancelEventHandler(this._buttons_Yes);
            // 
            // _askLabel
            // 
            this._askLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._askLabel.Location = new System.Drawing.Point(0, 0);
            this._askLabel.Name = "_askLabel";
            this._askLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this._askLabel.Size = new System.Drawing.Size(492, 25);
            this._askLabel.TabIndex = 1;
            this._askLabel.Text = "Сохранить выбранные файлы?";
            this._askLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // _items
            // 
            this._items.Dock = System.Windows.Forms.DockStyle.Fill;
            this._items.Location = new System.Drawing.Point(0, 25);
            this._items.Name = "_items";
            this._items.Padding = new System.Windows.Forms.Padding(3);
            this._items.ShowImages = true;
            this._items.Size = new System.Drawing.Size(492, 311);
            this._items.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;
            this._items.TabIndex = 2;
            this._items.CheckBoxes = true;
            // 
            // WorkspaceSaveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 366);
            this.Controls.Add(this._items);
            this.Controls.Add(this._askLabel);
            this.Controls.Add(this._buttons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(450, 350);
            this.Name = "WorkspaceSaveForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Сохранение";
            this.ResumeLayout(false);
        }

        #endregion

        private Galmeria.Studio.Forms.Buttons _buttons;
        private System.Windows.Forms.Label _askLabel;
        private Galmeria.Studio.Forms.TreeControl _items;
    }
}
