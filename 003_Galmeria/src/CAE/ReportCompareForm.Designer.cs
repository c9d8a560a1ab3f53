namespace Galmeria.CAE
{
    partial class ReportCompareForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridObjects1 = new Galmeria.Studio.Forms.DataGridObjects();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.dataGridObjects2 = new Galmeria.Studio.Forms.DataGridObjects();
            this.SuspendLayout();
            // 
            // dataGridObjects1
            // 
            this.dataGridObjects1.AllowUserToAddRows = false;
            this.dataGridObjects1.AllowUserToResizeColumns = true;
            this.dataGridObjects1.AllowUserToResizeRows = true;
            this.dataGridObjects1.ColumnHeadersVisible = true;
            this.dataGridObjects1.ColumnSizeType = Galmeria.Studio.Forms.DataGridObjects.ColumnSizeTypeEnum.DisplayedCellsExceptHeader;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridObjects1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridObjects1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dataGridObjects1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystrokeOrF2;
            this.dataGridObjects1.HasPropertiesBtn = false;
            this.dataGridObjects1.Location = new System.Drawing.Point(0, 0);
            this.dataGridObjects1.Name = "dataGridObjects1";
            this.dataGridObjects1.RowHeadersVisible = true;
            this.dataGridObjects1.RowHeadersWidth = 41;
            this.dataGridObjects1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
            this.dataGridObjects1.ShowPopupMenu = false;
            this.dataGridObjects1.ShowPropertyPage = false;
            this.dataGridObjects1.ShowToolStrip = false;
            this.dataGridObjects1.Size = new System.Drawing.Size(394, 516);
            this.dataGridObjects1.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(394, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 516);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // dataGridObjects2
            // 
            this.dataGridObjects2.AllowUserToAddRows = false;
            this.dataGridObjects2.AllowUserToResizeColumns = true;
            this.dataGridObjects2.AllowUserToResizeRows = true;
            this.dataGridObjects2.ColumnHeadersVisible = true;
            this.dataGridObjects2.ColumnSizeType = Galmeria.Studio.Forms.DataGridObjects.ColumnSizeTypeEnum.DisplayedCellsExceptHeader;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridObjects2.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridObjects2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridObjects2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystrokeOrF2;
            this.dataGridObjects2.HasPropertiesBtn = false;
            this.dataGridObjects2.Location = new System.Drawing.Point(397, 0);
            this.dataGridObjects2.Name = "dataGridObjects2";
            this.dataGridObjects2.RowHeadersVisible = true;
            this.dataGridObjects2.RowHeadersWidth = 41;
            this.dataGridObjects2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
            this.dataGridObjects2.ShowPopupMenu = false;
            this.dataGridObjects2.ShowPropertyPage = false;
            this.dataGridObjects2.ShowToolStrip = false;
            this.dataGridObjects2.Size = new System.Drawing.Size(394, 516);
            this.dataGridObjects2.TabIndex = 2;
            // 
            // ReportCompareForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(791, 516);
            this.Controls.Add(this.dataGridObjects2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.dataGridObjects1);
            this.Name = "ReportCompareForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ReportCompareForm";
            this.SizeChanged += new System.EventHandler(this.ReportCompareForm_SizeChanged);
            this.ResumeLayout(false);

        }

        #endregion

        private Galmeria.Studio.Forms.DataGridObjects dataGridObjects1;
        private Galmeria.Studio.Forms.DataGridObjects dataGridObjects2;
        private System.Windows.Forms.Splitter splitter1;

    }
}
