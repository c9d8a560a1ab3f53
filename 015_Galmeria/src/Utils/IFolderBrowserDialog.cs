namespace Galmeria.Utils
{
	/// <summary>
	/// The path is only valid when the dialog returns true.
	/// </summary>
	public interface IFolderBrowserDialog
	{
		/// <summary>
		/// Выбираем папку
		/// </summary>
		/// <param name="path">Выбранный пользователем путь</param>
		/// <returns>true, если пользователь выбрал путь, false-отменил выбор</returns>
		bool ShowDialog(out string path);

		/// <summary>
		/// Выбираем папку
		/// </summary>
		/// <param name="initPath">Начальный путь</param>
		/// <param name="path">Возвращаем выбранный путь</param>
		/// <returns>true, если пользователь выбрал, false-отменил выбор</returns>
		bool ShowDialog(string initPath, out string path);
	}
}
