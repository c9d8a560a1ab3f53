/*
 * Shows import results as grid rows of ImportExportLogEntry. SetLog shows one log's entries as
 * they are. SetLogs flattens several logs into one list, putting a header row before each file's
 * entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Galmeria.Utils;

namespace Galmeria.Studio
{
	public class ExcelImporterLogForm : Form
	{
		private System.ComponentModel.IContainer components;
		private DataGridObjects _dataGridObjects;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			this._dataGridObjects = new DataGridObjects();
			this.SuspendLayout();
			// 
			// _dataGridObjects
			// 
			this._dataGridObjects.AllowUserToAddRows = false;
			this._dataGridObjects.AllowUserToResizeColumns = false;
			this._dataGridObjects.AllowUserToResizeRows = false;
			this._dataGridObjects.BackgroundColor = SystemColors.AppWorkspace;
			this._dataGridObjects.ColumnHeadersVisible = true;
			this._dataGridObjects.ColumnSizeType = DataGridObjects.ColumnSizeTypeEnum.AutoSize;
			this._dataGridObjects.ConfigPath = null;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle1.BackColor = SystemColors.Window;
			dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
			this._dataGridObjects.DefaultCellStyle = dataGridViewCellStyle1;
			this._dataGridObjects.Dock = DockStyle.Fill;
			this._dataGridObjects.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			this._dataGridObjects.HasPropertiesBtn = false;
			this._dataGridObjects.Location = new Point(0, 0);
			this._dataGridObjects.MultiSelect = true;
			this._dataGridObjects.Name = "_dataGridObjects";
			this._dataGridObjects.RowHeadersVisible = false;
			this._dataGridObjects.RowHeadersWidth = 41;
			this._dataGridObjects.SelectedObject = null;
			this._dataGridObjects.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			this._dataGridObjects.ShowHeaders = true;
			this._dataGridObjects.ShowPopupMenu = false;
			this._dataGridObjects.ShowPropertyPage = false;
			this._dataGridObjects.ShowToolStrip = false;
			this._dataGridObjects.Size = new Size(798, 400);
			this._dataGridObjects.TabIndex = 0;
			// 
			// ExcelImporterLogForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(798, 400);
			this.Controls.Add(this._dataGridObjects);
			this.Name = "ExcelImporterLogForm";
			this.Text = "Результат импортирования из Excel";
			this.ResumeLayout(false);
		}

		public ExcelImporterLogForm()
		{
			InitializeComponent();
			
		}

		public void SetLog(ImportExportLog log)
		{
			_dataGridObjects.SetData(typeof(ImportExportLogEntry), log.Entries);
			this.Text = "Результат импортирования из Excel";
		}
		public void SetLogs(List<ImportExportLog> logs)
		{
			List<ImportExportLogEntry> col = new List<ImportExportLogEntry>();
			foreach (ImportExportLog log in logs)
			{
				// The header row has code None, so RecordColor draws it blue. Its Message, shown
				// in the "Статус" column, holds the file name. For example, logs with 3 and 0
				// entries give 5 rows.
				col.Add(new ImportExportLogEntry(ImportExportErrorCode.None, "Файл", log.FileName));
				col.AddRange(log.Entries);
			}
			_dataGridObjects.SetData(typeof(ImportExportLogEntry), col);
			this.Text = "Результат импортирования из Excel";
		}
	}
}
