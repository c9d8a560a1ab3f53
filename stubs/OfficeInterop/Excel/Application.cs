// Stand-in for Microsoft Excel's automation interface (Excel cannot run here): an application holds its workbooks in
// memory; the members are only those 020's ExcelGenerator calls, plus SaveAs so that a written workbook can be read back.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Keeps Excel applications, their workbooks and their sheets in memory. Each application joins
    /// a shared list when made and leaves it on Quit. A workbook belongs to its application's
    /// Workbooks and leaves it on Close. Sheets are found by a one-based index or by name.
    /// </summary>
    public enum XlHAlign
    {
        xlHAlignCenter = -4108,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152
    }

    public enum XlWBATemplate
    {
        xlWBATWorksheet = -4167
    }

    /// <summary>
    /// One running Excel. Started applications stay in <see cref="Running"/> until they quit, as the running-object
    /// table keeps a visible Excel that the caller has let go of.
    /// </summary>
    public class ApplicationClass
    {
        private static readonly List<ApplicationClass> _running = new List<ApplicationClass>();
        private readonly Workbooks _workbooks;

        public ApplicationClass()
        {
            _workbooks = new Workbooks(this);
            lock (_running)
                _running.Add(this);
        }

        public static IList<ApplicationClass> Running
        {
            get { lock (_running) return _running.ToArray(); }
        }

        public bool Visible { get; set; }

        public Workbooks Workbooks
        {
            get { return _workbooks; }
        }

        public void Quit()
        {
            _workbooks.Clear();
            lock (_running)
                _running.Remove(this);
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> _items = new List<Workbook>();

        internal Workbooks(ApplicationClass application)
        {
            Application = application;
        }

        public ApplicationClass Application { get; private set; }

        public int Count
        {
            get { return _items.Count; }
        }

        public Workbook this[int index]
        {
            // Only a one-based number is taken, and an index out of range throws the list's
            // ArgumentOutOfRangeException; Excel also accepts a workbook name and reports a bad
            // index as a COMException.
            get { return _items[index - 1]; }
        }

        /// <summary>A new workbook of one empty worksheet (the template is always a plain worksheet here).</summary>
        public Workbook Add(object Template)
        {
            var workbook = new Workbook(this);
            workbook.Worksheets.Add("Sheet1");
            _items.Add(workbook);
            return workbook;
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local)
        {
            // Only Filename is used; every other argument, such as ReadOnly or Password, is
            // ignored here, whereas Excel honours them.
            if (!File.Exists(Filename))
                throw new COMException("'" + Filename + "' could not be found.");
            var workbook = new Workbook(this);
            WorkbookFile.Load(workbook, Filename);
            _items.Add(workbook);
            return workbook;
        }

        internal void Remove(Workbook workbook)
        {
            _items.Remove(workbook);
        }

        internal void Clear()
        {
            _items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public interface _Workbook
    {
        Sheets Worksheets { get; }

        string FullName { get; }

        void SaveAs(string Filename);

        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public class Workbook : _Workbook
    {
        private readonly Workbooks _owner;
        private readonly Sheets _sheets;

        internal Workbook(Workbooks owner)
        {
            _owner = owner;
            _sheets = new Sheets(this);
        }

        public Sheets Worksheets
        {
            get { return _sheets; }
        }

        public string FullName { get; internal set; }

        /// <summary>Writes every sheet's cell values to a plain text file (see <see cref="WorkbookFile"/>).</summary>
        public void SaveAs(string Filename)
        {
            WorkbookFile.Save(this, Filename);
            FullName = Filename;
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
                SaveAs(Filename as string ?? FullName);
            _owner.Remove(this);
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly List<Worksheet> _items = new List<Worksheet>();

        internal Sheets(Workbook workbook)
        {
            Parent = workbook;
        }

        public Workbook Parent { get; private set; }

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>A sheet by its one-based index or by its name.</summary>
        public object this[object Index]
        {
            get
            {
                var name = Index as string;
                if (name != null)
                {
                    var found = _items.Find(s => s.Name == name);
                    if (found == null)
                        throw new COMException("No sheet '" + name + "'.");
                    return found;
                }
                int i = System.Convert.ToInt32(Index);
                if (i < 1 || i > _items.Count)
                    throw new COMException("Invalid index.");
                return _items[i - 1];
            }
        }

        internal Worksheet Add(string name)
        {
            var sheet = new Worksheet(name);
            _items.Add(sheet);
            return sheet;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
