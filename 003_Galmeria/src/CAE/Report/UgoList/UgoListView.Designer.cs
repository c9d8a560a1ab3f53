namespace Galmeria.CAE.Report.UgoList
{
    partial class UgoListView
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Galmeria.Studio.Forms.TreeControl _treeControl;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._treeControl = new Galmeria.Studio.Forms.TreeControl();
            this.SuspendLayout();
            // 
            // _treeControl
            // 
            this._treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.Location = new System.Drawing.Point(0, 0);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectionMode = Galmeria.Studio.Forms.SelectionModeEnum.Multitree;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowItemImage = false;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(214, 206);
            this._treeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.ASCENDING;
            this._treeControl.SortTable = null;
            this._treeControl.TabIndex = 2;
            // 
            // UgoListView
            // 
            this._treeControl.CheckBoxes = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._treeControl);
            this.Name = "UgoListView";
            this.Size = new System.Drawing.Size(214, 206);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
