namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Holds only the traversal strategy enum; the class itself has no members to call.
	/// </summary>
	public static class ContextTree
	{
		/// <summary>
		/// Стратегии обхода объектов модели в порядке вложенности
		/// </summary>
		public enum TraverseStrategy
		{
			/// <summary>
			/// Обход всех объектов модели
			/// </summary>
			FullScan,

			/// <summary>
			/// Обход только тех объектов модели, которые находятся в режиме редактирования
			/// </summary>
			OnlyPath
		}
	}
}
