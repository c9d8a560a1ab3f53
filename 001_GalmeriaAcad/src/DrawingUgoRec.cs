/*
 * Builds report data as nested record lists. WsReportRecordColl extends a single named-column
 * record with a list of child records and a cursor for walking them, WsReportTable adds column
 * management plus page and text-style settings, and RpRect is a plain rectangle. Columns are
 * registered on the table first; each record made by addNewRecord then receives the parent's
 * column-name array and a value array of matching length. To read the children, call start, then
 * call next while isDone is false.
 */
using System;

namespace  Galmeria.Acad
{

    // контейнера для списка данных УГО в формате ASCII
	public class WsReportRecordColl : WsReportRecord
	{
        /// <summary>
        /// Holds the child records; items are added only by addNewRecord, so each one is a
        /// WsReportRecordColl.
        /// </summary>
        private System.Collections.ArrayList reportRecords;
        /// <summary>
        /// Cursor used by start, isDone and next; adding records does not reset it.
        /// </summary>
        private int pos;

		public WsReportRecordColl()
		{
            pos = 0;
            reportRecords = new System.Collections.ArrayList();
        }
        public void start()
        {
            pos = 0;
        }

        public bool isDone()
        {
            if (pos < reportRecords.Count)
                return false;
            else return true;
        }

        /// <summary>
        /// Returns the child at the cursor and advances the cursor. Calling it past the end throws
        /// ArgumentOutOfRangeException from the ArrayList indexer, so check isDone first.
        /// </summary>
        public WsReportRecordColl next()
        {
            WsReportRecordColl report =
                reportRecords[pos] as WsReportRecordColl;
            pos++;
            return report;
        }

        public int getCount()
        {
            return reportRecords.Count;
        }

        /// <summary>
        /// The child shares this record's current column-name array by reference and gets its own
        /// empty value array of that length. On a bare WsReportRecordColl, columnData stays null
        /// until setTable is called, and setTable throws when it reads Length on null.
        /// </summary>
        public WsReportRecordColl addNewRecord()
        {
            WsReportRecordColl report = new WsReportRecordColl();
            report.setTable(this.columnData);
            reportRecords.Add(report);
            return report;
        }
	}
    // Контейнер для ReportRecodr'ов - список станций с данными для спецификации
    public class WsReportTable : WsReportRecordColl
    {
        private System.Collections.ArrayList colNames;
        private String rowPath;
        private String headerPath;
        private int perStartLines;    // строк на стартовую страницу
        private int perNextLines;     // строк на стандартную страницу

        private String numberColName; // имя колонки с нумерацией

        private String pageFormat;     // шаблон (формат) страницы
        private String firstPage;      // первая страница
        private String otherPage;      // все остальные

        // Параметры однотипных объектов в документе
        private String headerStyle;    // стиль заголовка
        private String chapterStyle;   // стиль подзаголовка
        private String contentStyle;   // стиль содержания

        private Double headerHeight;    // высота заголовка
        private Double chapterHeight;   // высота подзаголовка
        private Double contentHeight;   // высота содержания


        /// <summary>
        /// Starting from an empty column array lets addNewRecord work before any column exists;
        /// such records simply have no fields.
        /// </summary>
        public WsReportTable()
        {
            colNames = new System.Collections.ArrayList();
            this.columnData = (string[])colNames.ToArray(typeof(string));
            perStartLines = 10;
            perNextLines = 10;
        }

        // добавление имени колонки
        public void addColumn(String colName)
        {
            // Each call rebuilds the column array and reallocates this table's own value array,
            // which drops its stored values. Records made earlier keep the old array, so add every
            // column before calling addNewRecord. A repeated name is appended again, and the
            // indexer then reads the first match.
            int indSt = getColumnIndex(colName);
            colNames.Add(colName);
            setTable((string[])colNames.ToArray(typeof(string)));
        }
        /// <summary>
        /// Linear search by exact string equality; returns -1 when the name is absent.
        /// </summary>
        private int getColumnIndex(String name)
        {
            for (int i = 0; i < colNames.Count; i++)
                if ((String)colNames[i] == name)
                    return i;
            return -1;
        }

        // свойства
        public String RowPath
        {
            get { return rowPath; }
            set { rowPath = value; }
        }
        public String HeaderPath
        {
            get { return headerPath; }
            set { headerPath = value; }
        }
        public int PerStartLines
        {
            get { return perStartLines; }
            set { perStartLines = value; }
        }
        public int PerNextLines
        {
            get { return perNextLines; }
            set { perNextLines = value; }
        }
        public String NumberColName
        {
            get { return numberColName; }
            set { numberColName = value; }
        }
        public String PageFormat
        {
            get { return pageFormat; }
            set { pageFormat = value; }
        }
        public String FirstPage
        {
            get { return firstPage; }
            set { firstPage = value; }
        }
        public String OtherPage
        {
            get { return otherPage; }
            set { otherPage = value; }
        }
        public String HeaderStyle
        {
            get { return headerStyle; }
            set { headerStyle = value; }
        }
         public String ChapterStyle
        {
            get { return chapterStyle; }
            set { chapterStyle = value; }
        }
       public String ContentStyle
        {
            get { return contentStyle; }
            set { contentStyle = value; }
        }
        public Double HeaderHeight
        {
            get { return headerHeight; }
            set { headerHeight = value; }
        }
        public Double ChapterHeight
        {
            get { return chapterHeight; }
            set { chapterHeight = value; }
        }
        public Double ContentHeight
        {
            get { return contentHeight; }
            set { contentHeight = value; }
        }

        public System.Collections.ArrayList ColNames { get { return colNames; } }

    }
    /// <summary>
    /// Rectangle stored as four independent edges; nothing checks the order of left and right or of
    /// top and bottom.
    /// </summary>
    public class RpRect
    {
        private double _left;
        private double _top;
        private double _right;
        private double _bottom;
        public RpRect() { }
        public RpRect(double l, double t, double r, double b)
        {
            Left = l; Top = t; Right = r; Bottom = b;
        }
        public double Left { get { return _left; } set { _left = value; } }
        public double Top { get { return _top; } set { _top = value; } }
        public double Right { get { return _right; } set { _right = value; } }
        public double Bottom { get { return _bottom; } set { _bottom = value; } }
    }
}
