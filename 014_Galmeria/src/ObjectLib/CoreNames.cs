namespace Galmeria.Core
{
	/// <summary>
	/// Category names shared by the property attributes.
	/// </summary>
	public static class CoreNames
	{
		public const string Параметры = "Параметры";
	}
}
