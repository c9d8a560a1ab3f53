namespace Galmeria.RBimExchangerCommon.Interfaces
{
	/// <summary>
	/// A model that carries its format id and version, so a reader can refuse data of another format.
	/// </summary>
	public interface IVersionModel
	{
		string ModelId { get; set; }
		int VersionId { get; set; }
	}
}
