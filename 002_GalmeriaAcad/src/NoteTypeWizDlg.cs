/*
 * Shows a modal dialog where the user picks one of five callout types from check boxes that act as
 * a single choice. Each box's Click handler clears all boxes, checks its own and stores the
 * matching NoteTypeEnum value. The two buttons close the form as OK or Cancel, and the caller then
 * reads the choice through getUserNoteType.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galmeria.Acad
{
    public class NoteTypeWizDlg : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private CheckBox planHightNote;
        private CheckBox planNote;
        private CheckBox diamNote;
        private CheckBox planDiamNote;
        private Button button1;
        private Button button2;
        private CheckBox levelNote;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.levelNote = new System.Windows.Forms.CheckBox();
            this.diamNote = new System.Windows.Forms.CheckBox();
            this.planDiamNote = new System.Windows.Forms.CheckBox();
            this.planHightNote = new System.Windows.Forms.CheckBox();
            this.planNote = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.levelNote);
            this.groupBox1.Controls.Add(this.diamNote);
            this.groupBox1.Controls.Add(this.planDiamNote);
            this.groupBox1.Controls.Add(this.planHightNote);
            this.groupBox1.Controls.Add(this.planNote);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(298, 139);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Выноски";
            // 
            // levelNote
            // 
            this.levelNote.AutoSize = true;
            this.levelNote.Location = new System.Drawing.Point(20, 111);
            this.levelNote.Name = "_level";
            this.levelNote.Size = new System.Drawing.Size(109, 17);
            this.levelNote.TabIndex = 4;
            this.levelNote.Text = "Выноска уровня";
            this.levelNote.UseVisualStyleBackColor = true;
            this.levelNote.Click += new System.EventHandler(this._level_Click);
            // 
            // diamNote
            // 
            this.diamNote.AutoSize = true;
            this.diamNote.Location = new System.Drawing.Point(20, 88);
            this.diamNote.Name = "diamNote";
            this.diamNote.Size = new System.Drawing.Size(72, 17);
            this.diamNote.TabIndex = 3;
            this.diamNote.Text = "Диаметр";
            this.diamNote.UseVisualStyleBackColor = true;
            this.diamNote.Click += new System.EventHandler(this.diamNote_Click);
            // 
            // planDiamNote
            // 
            this.planDiamNote.AutoSize = true;
            this.planDiamNote.Location = new System.Drawing.Point(20, 65);
            this.planDiamNote.Name = "planDiamNote";
            this.planDiamNote.Size = new System.Drawing.Size(212, 17);
            this.planDiamNote.TabIndex = 2;
            this.planDiamNote.Text = "Обозначение на плане/усл. диаметр";
            this.planDiamNote.UseVisualStyleBackColor = true;
            this.planDiamNote.Click += new System.EventHandler(this.planDiamNote_Click);
            // 
            // planHightNote
            // 
            this.planHightNote.AutoSize = true;
            this.planHightNote.Location = new System.Drawing.Point(20, 42);
            this.planHightNote.Name = "planHightNote";
            this.planHightNote.Size = new System.Drawing.Size(238, 17);
            this.planHightNote.TabIndex = 1;
            this.planHightNote.Text = "Обозначение на плане/высота установки";
            this.planHightNote.UseVisualStyleBackColor = true;
            this.planHightNote.Click += new System.EventHandler(this.planHightNote_Click);
            // 
            // planNote
            // 
            this.planNote.AutoSize = true;
            this.planNote.Checked = true;
            this.planNote.CheckState = System.Windows.Forms.CheckState.Checked;
            this.planNote.Location = new System.Drawing.Point(20, 19);
            this.planNote.Name = "planNote";
            this.planNote.Size = new System.Drawing.Size(186, 17);
            this.planNote.TabIndex = 0;
            this.planNote.Text = "Обозначение объекта на плане";
            this.planNote.UseVisualStyleBackColor = true;
            this.planNote.Click += new System.EventHandler(this.planNote_Click);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(153, 172);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Выбрать";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(235, 172);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Отмена";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // NoteTypeWizDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 207);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.Name = "NoteTypeWizDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Выбор типа выноски";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The starting value matches planNote being checked in InitializeComponent, so a dialog
        /// closed without clicks reports the plan label type.
        /// </summary>
        NoteTypeEnum noteType = NoteTypeEnum.WS_LABEL_NOTE;

        public NoteTypeWizDlg()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns the last selection whether the dialog closed with OK or Cancel, so callers check
        /// the ShowDialog result first.
        /// </summary>
        public NoteTypeEnum getUserNoteType()
        {
            return noteType;
        }

        /// <summary>
        /// Clearing all five boxes before one is checked keeps exactly one checked at a time.
        /// </summary>
        private void resetTypeData()
        {
            this.planDiamNote.Checked = false;
            this.planHightNote.Checked = false;
            this.planNote.Checked = false;
            this.diamNote.Checked = false;
            this.levelNote.Checked = false;
        }

        private void planNote_Click(object sender, EventArgs e)
        {
            resetTypeData();
            this.planNote.Checked = true;
            noteType = NoteTypeEnum.WS_LABEL_NOTE;
        }

        private void planHightNote_Click(object sender, EventArgs e)
        {
            resetTypeData();
            this.planHightNote.Checked = true;
            noteType = NoteTypeEnum.WS_LABEL_HEIGHT_NOTE;
        }

        private void planDiamNote_Click(object sender, EventArgs e)
        {
            resetTypeData();
            this.planDiamNote.Checked = true;
            noteType = NoteTypeEnum.WS_LABEL_DIAM_NOTE;
        }

        private void diamNote_Click(object sender, EventArgs e)
        {
            resetTypeData();
            this.diamNote.Checked = true;
            noteType = NoteTypeEnum.WS_DIAM_NOTE;
        }

        private void _level_Click(object sender, EventArgs e)
        {
            resetTypeData();
            this.levelNote.Checked = true;
            noteType = NoteTypeEnum.WS_LEVEL_NOTE;
        }
    }
}
