/*
 * A text table node that moves table data between an in-memory AcadTableData and the drawing's
 * table object. Attach builds a fresh AcadTableData from the wrapper's sizes, header fields,
 * column widths, alignments and content. OnSave writes back only the content. The static CreateWo
 * pushes a complete AcadTableData into a wrapper. Creation of the drawing object is handed to
 * ObjFactory.createTextTable.
 */
using System;

using Galmeria.Studio;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using System.Collections.Generic;

namespace Galmeria.Acad
{
    [UgoType(100, Text = @"Таблица текстовая", Version = 2, IsVisibleInUgoEditor = false)]
    public class AcadTextTable : AcadNode
    {
        public new const int version = 2;

        #region Constructor

        public AcadTextTable():base()
        {
        }
        
        #endregion

        #region Public methods

        public void CreateTable()
        {
            ToolwareModule.ObjFactory.createTextTable(this, true);
        }

        public void CreateTable(Point3d point)
        {
            // This differs from the parameterless overload only in passing false instead of true
            // to createTextTable.
            ToolwareModule.ObjFactory.createTextTable(this, false);
        }

        #endregion
        
        #region Overrided methods of ToolObjectBase

        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            IAcadTextTable txtTable = wo;
            // Each attach replaces any earlier table data rather than merging into it.
            _tableData.Value = new AcadTableData();
            _tableData.Value.TextSize = txtTable.GetTextSize();
            _tableData.Value.ContentLineHeight = txtTable.GetContentHeight();
            _tableData.Value.HeaderLineHeight = txtTable.GetHeadHeight();

            AcadTableLineData header   = txtTable.getHeadLine();
            List<Double>  columnSizes = txtTable.GetColumnSizes();            
            List<Int32>   itemAligment = txtTable.GetColumnAligment();

            // The header field count drives the loop, and columnSizes and itemAligment are read at
            // the same index, so they need at least as many entries as the header has fields; for
            // a 3-field header, entries 0 to 2 are read.
            for (int i = 0; i < header.Fields.Count; ++i)
            {
                String fldName = header.Fields[i];                
                AcadTableColumn column = new AcadTableColumn();
                column.Name = fldName;
                column.Width = columnSizes[i];
                // The integer alignment is cast to AcadTableAligment here, and CreateWo casts it
                // back to Int32.
                column.Aligment = (AcadTableAligment)itemAligment[i];
                _tableData.Value.Columns.Add(column);
            }

            _tableData.Value.Content = txtTable.getTextData();
        }

        public override void OnSave(IWsWoWrapper wo)
        {
            IAcadTextTable txtTable = wo;
            // Only the content is written back, so column, size or header changes made to
            // TableData are not sent to the drawing on save.
            txtTable.setTextData(_tableData.Value.Content);
            base.OnSave(wo);
        }

        #endregion

        public static void CreateWo(IWsWoWrapper wo, AcadTableData tableData)
        {
            IAcadTextTable txtTable = wo;

            List<Double> columnSizes = new List<Double>();
            List<String> columnNames = new List<String>();
            List<Int32>  columnAligment = new List<Int32>();

            // The three lists are filled in column order, so index i in each list describes the
            // same column.
            foreach (AcadTableColumn tableColumn in tableData.Columns)
            {
                columnAligment.Add((Int32)tableColumn.Aligment);
                columnNames.Add(tableColumn.Name);
                columnSizes.Add(tableColumn.Width);
            }

            // Sizes and alignments are set first, then the header line built from the column
            // names, then the content rows.
            txtTable.SetSizes(tableData.HeaderLineHeight, tableData.ContentLineHeight, tableData.TextSize, columnSizes, columnAligment);

            AcadTableLineData header = new AcadTableLineData();
            header.Fields.AddRange(columnNames);

            txtTable.setHeadLine(header);
            txtTable.setTextData(tableData.Content);
        }

        #region Public properties

        public AcadTableData TableData
        {
            set { _tableData.Value = value; }
            get { return _tableData.Value; }
        }

        #endregion

        #region Private members
        private ClearableEmpty<AcadTableData> _tableData = new ClearableEmpty<AcadTableData>();

        #endregion
    }   
}
