namespace Galmeria.Studio
{
	/// <summary>
	/// The log of one import from, or export to, a file.
	/// </summary>
	public interface IImportExportLog
	{
		string FileName { get; set; }
	}
}
