/*
 * Shows two lists side by side in two grids and marks where they differ. RecordType must be set
 * before Report1 and Report2, because each report setter passes it to its grid's SetData. When the
 * form is first shown, cells at the same row and column index are compared once, and differences
 * are coloured. Scrolling either grid moves the other to the same first visible row and column.
 * Resizing the form gives the left grid half of each width change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galmeria.CAE
{
    public partial class ReportCompareForm : Form
    {
        /// <summary>
        /// The three highlight styles copy the left grid's default style so that only BackColor
        /// differs, and one instance is shared by both grids.
        /// </summary>
        private DataGridViewCellStyle _highlightCellStyle;
        private DataGridViewCellStyle _highlightRowStyle;
        private DataGridViewCellStyle _highlightColumnStyle;
        /// <summary>
        /// Last recorded form width, which SizeChanged uses as the baseline for the next width
        /// change.
        /// </summary>
        int _width;
        private Type recordType;
        private IList report1;
        private IList report2;

        public ReportCompareForm()
        {
            InitializeComponent();
            dataGridObjects1.DataGridView.Scroll += dataGridObjects1_Scroll;
            dataGridObjects2.DataGridView.Scroll += dataGridObjects2_Scroll;

            _highlightCellStyle = new DataGridViewCellStyle(dataGridObjects1.DataGridView.DefaultCellStyle);
            _highlightRowStyle = new DataGridViewCellStyle(dataGridObjects1.DataGridView.DefaultCellStyle);
            _highlightColumnStyle = new DataGridViewCellStyle(dataGridObjects1.DataGridView.DefaultCellStyle);

            _highlightCellStyle.BackColor = Color.Red;
            _highlightRowStyle.BackColor = Color.Pink;
            _highlightColumnStyle.BackColor = Color.Pink;
            UpdateWidth();
            Shown += new EventHandler(ReportCompareForm_Shown);
        }

        void UpdateWidth()
        {
            _width = this.Width;
        }

        /// <summary>
        /// Runs once, on Shown, so reports assigned after the form is displayed are not compared.
        /// </summary>
        void ReportCompareForm_Shown(object sender, EventArgs e)
        {
            int rowCount1 = dataGridObjects1.DataGridView.RowCount;
            int rowCount2 = dataGridObjects2.DataGridView.RowCount;
            // Rows and columns are matched by position, not by key, so with 10 rows against 8 only
            // the first 8 are compared and the extra rows stay unmarked.
            int minRowCount = rowCount1 < rowCount2? rowCount1 : rowCount2;

            int columnCount1 = dataGridObjects1.DataGridView.ColumnCount;
            int columnCount2 = dataGridObjects2.DataGridView.ColumnCount;
            int minColumnCount = columnCount1 < columnCount2 ? columnCount1 : columnCount2;

            for (int i = 0; i < minRowCount; ++i)
            {
                for (int j = 0; j < minColumnCount; ++j)
                {
                    var value1 = dataGridObjects1.DataGridView[j, i].Value;
                    var value2 = dataGridObjects2.DataGridView[j, i].Value;
                    if (!CompareValues(value1, value2))
                    {
                        // A cell's own Style takes precedence over its row and column defaults, so
                        // the differing cell shows red while the rest of its row and column show
                        // pink.
                        dataGridObjects1.DataGridView[j, i].Style = _highlightCellStyle;
                        dataGridObjects2.DataGridView[j, i].Style = _highlightCellStyle;
                        dataGridObjects1.DataGridView.Columns[j].DefaultCellStyle = _highlightColumnStyle;
                        dataGridObjects2.DataGridView.Columns[j].DefaultCellStyle = _highlightColumnStyle;
                        dataGridObjects1.DataGridView.Rows[i].DefaultCellStyle = _highlightRowStyle;
                        dataGridObjects2.DataGridView.Rows[i].DefaultCellStyle = _highlightRowStyle;
                    }

                }
            }
        }

        /// <summary>
        /// Equal only if both are null; strings use string.Compare; value types use object.Equals,
        /// so a boxed int 5 and a long 5 are unequal; other objects are compared by reference.
        /// </summary>
        static bool CompareValues(object obj1, object obj2)
        {
            if (obj1 == null || obj2 == null)
            {
                return obj1 == obj2;
            }
            if (obj1.GetType() == typeof(string))
            {
                return string.Compare(((string)obj1),(string)obj2) == 0;
            }
            if (obj1.GetType().IsValueType)
            {
                return object.Equals(obj1, obj2);
            }
            return obj1 == obj2;
        }

        public Type RecordType
        {
            get { return recordType; }
            set { recordType = value; }
        }

        public IList Report1
        {
            get { return report1; }
            set 
            { 
                report1 = value;
                dataGridObjects1.SetData(RecordType, Report1);
            }
        }

        public IList Report2
        {
            get { return report2; }
            set
            {
                report2 = value;
                dataGridObjects2.SetData(RecordType, Report2);
            }
        }

        void dataGridObjects1_Scroll(object sender, ScrollEventArgs e)
        {
            SynchroScroll(dataGridObjects2, dataGridObjects1);
        }

        void dataGridObjects2_Scroll(object sender, ScrollEventArgs e)
        {
            SynchroScroll(dataGridObjects1, dataGridObjects2);
        }

        /// <summary>
        /// The parameters shadow the fields: the first is the grid being moved and the second is
        /// the grid that scrolled. A source at row 50 against a 20-row target clamps the target to
        /// row 19.
        /// </summary>
        void SynchroScroll(Galmeria.Studio.Forms.DataGridObjects dataGridObjects1, Galmeria.Studio.Forms.DataGridObjects dataGridObjects2)
        {
            try
            {
                int rowCount1 = dataGridObjects1.DataGridView.RowCount;
                int rowCount2 = dataGridObjects2.DataGridView.RowCount;

                int columnCount1 = dataGridObjects1.DataGridView.ColumnCount;
                int columnCount2 = dataGridObjects2.DataGridView.ColumnCount;

                // Setting a first-displayed index on an empty grid is skipped by returning early.
                if (rowCount1 <= 0 || rowCount2 <= 0 || columnCount1 <= 0 || columnCount2 <= 0)
                {
                    return;
                }

                int col = dataGridObjects2.DataGridView.FirstDisplayedScrollingColumnIndex;
                if (col >= columnCount1)
                {
                    col = columnCount1 - 1;
                }
                dataGridObjects1.DataGridView.FirstDisplayedScrollingColumnIndex = col;

                int row = dataGridObjects2.DataGridView.FirstDisplayedScrollingRowIndex;
                if (row >= rowCount1)
                {
                    row = rowCount1 - 1;
                }
                dataGridObjects1.DataGridView.FirstDisplayedScrollingRowIndex = row;
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a failed sync leaves the grids out of
                // step.
                Galmeria.Studio.Utils.ExceptionLogger.Log(ex);
            }
        }

        private void ReportCompareForm_SizeChanged(object sender, EventArgs e)
        {
            // An arithmetic shift halves the change and rounds down, so widening by 100 grows the
            // left grid by 50, and narrowing by 101 shrinks it by 51. The right grid fills the
            // remaining space.
            int deltaWidth = this.Width - _width;
            deltaWidth >>= 1;
            dataGridObjects1.Width = dataGridObjects1.Width + deltaWidth;
            UpdateWidth();
        }
    }
}
