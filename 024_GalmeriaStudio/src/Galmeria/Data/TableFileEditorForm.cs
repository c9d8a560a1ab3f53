/*
 * A form that edits a list of objects in a grid above OK and Cancel buttons. The caller supplies
 * the item type and the list through SetData.
 */
namespace Galmeria.Data
{
    using System;
    using System.Windows.Forms;
    using Galmeria.Studio.Forms;

    public class TableFileEditorForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Buttons _okCancelButtons;
        private DataGridObjects _dataGridObjects;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _okCancelButtons = new Buttons();
            _dataGridObjects = new DataGridObjects();
            SuspendLayout();
            // _okCancelButtons
            _okCancelButtons.AskSaveOnFormClose = true;
            _okCancelButtons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
            _okCancelButtons.Dock = DockStyle.Bottom;
            _okCancelButtons.Location = new System.Drawing.Point(0, 247);
            _okCancelButtons.Name = "_okCancelButtons";
            _okCancelButtons.Size = new System.Drawing.Size(302, 30);
            _okCancelButtons.TabIndex = 0;
            // _dataGridObjects
            _dataGridObjects.Dock = DockStyle.Fill;
            _dataGridObjects.Location = new System.Drawing.Point(0, 0);
            _dataGridObjects.Name = "_dataGridObjects";
            _dataGridObjects.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            _dataGridObjects.Size = new System.Drawing.Size(302, 247);
            _dataGridObjects.TabIndex = 1;
            // TableFileEditorForm
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(302, 277);
            Controls.Add(_dataGridObjects);
            Controls.Add(_okCancelButtons);
            Name = "TableFileEditorForm";
            Text = "Таблица";
            ResumeLayout(false);

        }
        public TableFileEditorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes both arguments straight to the grid, which does the display and editing.
        /// </summary>
        public void SetData(Type itemsType, System.Collections.IList list)
        {
            _dataGridObjects.SetData(itemsType, list);
        }
    }
}
