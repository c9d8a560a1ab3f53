namespace Galmeria.Utils
{
	/// <summary>
	/// Both methods return the chosen path through an out parameter that is only meaningful when
	/// the call returns true.
	/// </summary>
	public interface IBvFileDialog
	{
		/// <summary>
		/// Выбираем файл для сохранения информации
		/// Если файл существует, пользователь выбирает да, отменяет или заменяет файл
		/// </summary>
		/// <param name="fileName">Возвращаем выбранный пользователем путь</param>
		/// <param name="filter">Фильтр файлов</param>
		/// <param name="defaultName">Имя файла по умолчанию</param>
		/// <param name="initialDir">Директория по умолчанию</param>
		/// <returns>true, если пользователь выбрал файл, false-отменил выбор</returns>
		bool ShowSaveDialog(out string fileName, string filter, string defaultName = null, string initialDir = null);

		/// <summary>
		/// Выбираем файл, в котором храним нужную информацию
		/// </summary>
		/// <param name="fileName">Возвращаем выбранный пользователем путь</param>
		/// <param name="filter">Фильтр файлов</param>
		/// <param name="defaultName">Имя файла по умолчанию</param>
		/// <param name="initialDir">Директория по умолчанию</param>
		/// <returns>true, если пользователь выбрал файл, false - отменил выбор</returns>
		bool ShowOpenDialog(out string fileName, string filter, string defaultName = null, string initialDir = null);

	 }
}
