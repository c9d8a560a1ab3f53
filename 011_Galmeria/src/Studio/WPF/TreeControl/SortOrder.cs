namespace Galmeria.Studio.WPF.TreeControl
{
	/// <summary>
	/// NONE is the enum's default value, 0, for unset fields.
	/// </summary>
	public enum SortOrder {
		NONE,
		ASCENDING,
		DESCENDING,
		// The order of the tree's own item sorter.
		Custom,
		None = NONE
	};
}
