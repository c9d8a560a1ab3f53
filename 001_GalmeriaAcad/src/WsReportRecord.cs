/* ----------------------------------
   File For Report Classes
   ---------------------------------- */

using System;
using System.IO;
using System.Windows;



namespace Galmeria.Acad
{
    // ======================================================
    //  Record For Report Record
    // ------------------------------------------------------
    public class WsReportRecord
    {
        /// <summary>
        /// Values aligned by position with columnData; null until setTable runs.
        /// </summary>
        protected String[] dataArr;
        /// <summary>
        /// Column names, shared by reference with the child records that addNewRecord creates.
        /// </summary>
        protected String[] columnData;
        bool isNumerical;
        bool isSpace;
        bool isUnderline;
        bool isChapter;
        public WsReportRecord()
        {
            columnData = null;
            // A record counts as numerical by default; the other three flags start false.
            isNumerical = true;
            isSpace = false;  
            isUnderline = false;  
            isChapter = false;  
        }
        /// <summary>
        /// Needs a non-null array. It allocates a fresh value array of the same length, so any
        /// values set earlier are discarded.
        /// </summary>
        public void setTable(String[] columnData)
        {
            dataArr = new String[columnData.Length];
            this.columnData = columnData;
        }
        public bool IsNumerical
        {
            get { return isNumerical; }
            set { isNumerical = value; }
        }
        public bool IsSpace
        {
            get { return isSpace; }
            set { isSpace = value; }
        }
        public bool IsUnderline
        {
            get { return isUnderline; }
            set { isUnderline = value; }
        }
        public bool IsChapter
        {
            get { return isChapter; }
            set { isChapter = value; }
        }
        /// <summary>
        /// Returns the array itself, so writes through it change the record.
        /// </summary>
        public String[] DataArr
        {
            get { return dataArr; }
        }
        /// <summary>
        /// The getter returns the value of the first column with that name, or null if there is
        /// none. The setter writes every matching column and ignores unknown names. Both throw
        /// NullReferenceException before setTable has run.
        /// </summary>
        public String this[String name]
        {  // Индексатор записи
            get
            {
                for (int i = 0; i < columnData.Length; i++)
                    if (columnData[i] == name)
                        return dataArr[i];
                return null;
            }
            set
            {
                for (int i = 0; i < columnData.Length; i++)
                    if (columnData[i] == name)
                        dataArr[i] = value;
            }
        }
    }
}
