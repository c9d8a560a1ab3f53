namespace Galmeria.Utils
{
	/// <summary>
	/// Outcome of one row of an import or export (ImportExportLogEntry.ErrorCode; it picks the row colour).
	/// </summary>
	public enum ImportExportErrorCode
	{
		None,
		Successful,
		Added,
		Exist,
		Ignored,
		Error
	}
}
