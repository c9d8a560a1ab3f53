using Galmeria.Data;
using Galmeria.ModuleBase;
using Galmeria.Platform;

namespace Galmeria.Data
{
	/// <summary>
	/// Класс, реализующий модуль Data.
	/// </summary>
	public class DbModule : CwModule
	{
		/// <summary>
		/// Основной сервис модуля Data
		/// </summary>
		public static DataBaseManager DataBaseManagerSrv
		{
			get
			{
				return _dataBaseManagerSrv; 
			}
		}

		/// <summary>
		/// Настройки БД
		/// </summary>
		public static ScsDataBaseSettings DbSetting
		{
			get
			{
				return _dbSett;
			}
		}

		/// <summary>
		/// Для загрузки/сохранения библиотечной таблицы
		/// </summary>
		public static ScsGlbDbLoader GlbDbLoader
		{
			get
			{
				return _glbDbLoader;
			}
		}
		#region Fields

		/// <summary>
		/// The services are created once with the type and shared statically for the life of the
		/// process.
		/// </summary>
		private static DataBaseManager _dataBaseManagerSrv = new DataBaseManager();
		private static ScsDataBaseSettings _dbSett = new ScsDataBaseSettings();
		private static ScsGlbDbLoader _glbDbLoader = new ScsGlbDbLoader();

		#endregion

	}
}
