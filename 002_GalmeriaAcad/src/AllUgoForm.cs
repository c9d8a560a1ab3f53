/*
 * Shows every UGO entry from ToolwareModule.UgoBase in an editable grid and writes edits back to
 * the drawing. The constructor builds the controls, then LoadUGO reloads the base and adds one row
 * per entry, keeping the entry object in the row's Tag. The loaded flag stops the change handler
 * from acting while rows are being filled. After that, each cell edit updates the tagged entry and
 * pushes it to its block.
 */
using Galmeria.Acad;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galmeria.Acad {
    /// <summary>
    /// Форма отображения всех УГО
    /// </summary>
    public class AllUgoForm : Form {
        /// <summary>
        /// Stays false until LoadUGO finishes, so the change handler ignores the values set while
        /// rows are being filled.
        /// </summary>
        private bool loaded;
        private System.ComponentModel.IContainer components;
        private DataGridView dataGridView;
        private DataGridViewTextBoxColumn typeNameColumn;
        private DataGridViewTextBoxColumn blockNameColumn;
        private DataGridViewTextBoxColumn CategoryColumn;
        private DataGridViewTextBoxColumn DescColumn;
        private DataGridViewCheckBoxColumn isLineColumn;
        private DataGridViewImageColumn imageColumn;

        /// <summary>
        /// Конструктор
        /// </summary>
        public AllUgoForm() {
            InitializeComponent();

            // Must follow InitializeComponent, because it uses the grid and columns created there.
            LoadUGO();
        }

        private void LoadUGO() {
            ToolwareModule.UgoBase.ReloadUgoBase();
            var ugos = ToolwareModule.UgoBase.UgoList;
            foreach (var ugo in ugos) {
                var row = dataGridView.Rows[dataGridView.Rows.Add()];
                row.Cells[typeNameColumn.Index].Value = ToolwareModule.UgoDataBank.GetUgoText(ugo.UgoElemTypeId);
                row.Cells[blockNameColumn.Index].Value = ugo.UgoName;
                row.Cells[CategoryColumn.Index].Value = ugo.UgoCatalogPath;
                row.Cells[isLineColumn.Index].Value = ugo.UgoModifier;
                row.Cells[DescColumn.Index].Value = ugo.UgoElemDesc;
                row.Cells[imageColumn.Index].Value = ugo.PreviewImage;
                // The edit handler casts this Tag back to WoUgoData, so every row needs it.
                row.Tag = ugo;
            }
            loaded = true;
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (!loaded) {
                return;
            }
            // A negative row index means a header cell, which has no entry behind it.
            if (e.RowIndex < 0) {
                return;
            }
            var column = dataGridView.Columns[e.ColumnIndex];
            var row = dataGridView.Rows[e.RowIndex];

            var ugoData = (WoUgoData)row.Tag;

                // Name and block cells are not copied back, but the block is still written below.
                if (!ReferenceEquals(column, typeNameColumn) && !ReferenceEquals(column, blockNameColumn)) {
                    if (ReferenceEquals(column, CategoryColumn)) {
                        ugoData.UgoCatalogPath = Convert.ToString(row.Cells[column.Index].Value);
                    }
                    if (ReferenceEquals(column, isLineColumn)) {
                        ugoData.UgoModifier = (bool)row.Cells[column.Index].Value;
                    }
                    if (ReferenceEquals(column, DescColumn)) {
                        ugoData.UgoElemDesc = row.Cells[column.Index].Value.ToString().Trim();
                    }
                }
                // The block is found by the entry's file name and block name, and the whole entry
                // is written to it.
                ObjectId ugoId = ToolwareModule.AcadServices.Ugo.getUgoId(ugoData.FileName, ugoData.UgoName);
                ToolwareModule.AcadServices.Ugo.setBlockUgoData(ugoId, ugoData);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// CellValueChanged is hooked up here, before LoadUGO adds rows, which is why the loaded
        /// flag is needed.
        /// </summary>
        private void InitializeComponent() {
            dataGridView = new DataGridView();
            typeNameColumn = new DataGridViewTextBoxColumn();
            blockNameColumn = new DataGridViewTextBoxColumn();
            CategoryColumn = new DataGridViewTextBoxColumn();
            DescColumn = new DataGridViewTextBoxColumn();
            isLineColumn = new DataGridViewCheckBoxColumn();
            imageColumn = new DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)dataGridView).BeginInit();
            SuspendLayout();
            //
            // dataGridView
            //
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.AllowUserToOrderColumns = true;
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                typeNameColumn,
                blockNameColumn,
                CategoryColumn,
                DescColumn,
                isLineColumn,
                imageColumn});
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.Location = new Point(0, 0);
            dataGridView.Name = "dataGridView";
            dataGridView.Size = new Size(788, 422);
            dataGridView.TabIndex = 0;
            dataGridView.CellValueChanged += new DataGridViewCellEventHandler(dataGridView_CellValueChanged);
            //
            // typeNameColumn
            //
            typeNameColumn.HeaderText = "Наименование";
            typeNameColumn.Name = "nameColumn";
            //
            // blockNameColumn
            //
            blockNameColumn.HeaderText = "Блок";
            blockNameColumn.Name = "blockNameColumn";
            //
            // CategoryColumn
            //
            CategoryColumn.HeaderText = "Категория";
            CategoryColumn.Name = "CategoryColumn";
            //
            // DescColumn
            //
            DescColumn.HeaderText = "Описание";
            DescColumn.Name = "DescColumn";
            //
            // isLineColumn
            //
            isLineColumn.HeaderText = "Линия";
            isLineColumn.Name = "isLineColumn";
            //
            // imageColumn
            //
            imageColumn.HeaderText = "Вид";
            imageColumn.Name = "imageColumn";
            //
            // AllUgoForm
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(788, 422);
            Controls.Add(dataGridView);
            Name = "AllUgoForm";
            Text = "Условно-графические обозначения";
            ((System.ComponentModel.ISupportInitialize)dataGridView).EndInit();
            ResumeLayout(false);
        }
    }
}
