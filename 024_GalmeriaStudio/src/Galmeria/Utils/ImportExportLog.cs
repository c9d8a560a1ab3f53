/*
 * ImportExportLogEntry records one import or export event: an error code, an object name and a
 * message. Its ColumnInfo attributes set the grid columns, with "Имя" first and "Статус" second,
 * and RecordColor turns the code into a row color. ImportExportLog collects entries in order. It
 * also carries the name of the file they came from.
 */
using System.Collections.Generic;
using Galmeria.Reflection;
namespace Galmeria.Utils
{
	public class ImportExportLogEntry:IRecordColor
	{
		/// <summary>
		/// Both shorter constructors pass an empty string for each omitted part, ending in the
		/// three-argument constructor.
		/// </summary>
		public ImportExportLogEntry(ImportExportErrorCode errCode)
			: this(errCode,string.Empty)
		{ }
		public ImportExportLogEntry(ImportExportErrorCode errCode, string msg)
			: this(errCode, string.Empty,msg)
		{ }

		/// <summary>
		/// The default Error value is always overwritten, because every constructor path ends by
		/// assigning errCode.
		/// </summary>
		ImportExportErrorCode _errCode = ImportExportErrorCode.Error;
		string _Message = string.Empty;
		string _objectName;
		public ImportExportLogEntry(ImportExportErrorCode errCode, string objName, string msg)
		{			
			_errCode = errCode;
			_Message = msg;
			_objectName = objName;
		}
		public ImportExportErrorCode ErrorCode
		{
			get { return _errCode; }
			set { _errCode = value; }
		}
		[ColumnInfo(Name = "Статус", ReadOnly = true,  ColumnNumber = 2, Width = 100)]
		public string Message
		{
			get { return _Message; }
			set { _Message = value; }
		}
		[ColumnInfo( Name = "Имя", ReadOnly = true,  ColumnNumber = 1, Width = 30)]
		public string ObjectName
		{
			get { return _objectName; }
			set { _objectName = value; }
		}
		public CwColor RecordColor
		{
			get
			{
				// Added and Exist give green, Error gives red, None gives blue, and any other code
				// falls through to black.
				switch (_errCode)
				{
					case ImportExportErrorCode.Added:
					case ImportExportErrorCode.Exist:
						return CwColors.Green;
					case ImportExportErrorCode.Error:
						return CwColors.Red;
					case ImportExportErrorCode.None:
						return CwColors.Blue;									
				}
				return CwColors.Black;
			}
			// The setter ignores its value, because the color is always derived from the error
			// code.
			set { }
		}
	}

	public class ImportExportLog:Galmeria.Studio.IImportExportLog
	{
		List<ImportExportLogEntry> _entries = new List<ImportExportLogEntry>();
		/// <summary>
		/// Returns the live list, so anything that changes it changes this log directly.
		/// </summary>
		public System.Collections.Generic.List<ImportExportLogEntry> Entries
		{
			get { return _entries; }
		}

		public void AddEntry(ImportExportErrorCode errCode)
		{
			AddEntry(errCode, string.Empty);
		}
		public void AddEntry(ImportExportErrorCode errCode, string msg)
		{
			AddEntry(errCode, string.Empty, msg);
		}

		/// <summary>
		/// The shorter overloads end here with empty strings for the omitted parts.
		/// </summary>
		public void AddEntry(ImportExportErrorCode errCode, string objName, string msg)
		{
			_entries.Add(new ImportExportLogEntry(errCode, objName, msg));
		}

		public void Clear()
		{
			_entries.Clear();
		}

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                this._fileName = value;
            }
        }

        private string _fileName;
	}
}
