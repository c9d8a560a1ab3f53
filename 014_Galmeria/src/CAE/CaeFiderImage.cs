using System;
using Galmeria.CAE;

namespace Galmeria.CAE
{
	/// <summary>
	/// Класс статических изображений для физических аппаратов
	/// </summary>
	public static class CaeFiderImage
	{
		private static Enum _appInImage;

		/// <summary>
		/// Иконка для линий входа в отходящие устройства
		/// </summary>
		public static Enum AppInImage
		{
			get { return _appInImage; }
			set { _appInImage = value; }
		}

		private static Enum _appOutImage;

		/// <summary>
		/// Иконка для линий выхода из отходящих устройств
		/// </summary>
		public static Enum AppOutImage
		{
			get { return _appOutImage; }
			set { _appOutImage = value; }
		}

		private static Enum _appSecImage;

		/// <summary>
		/// Иконка для вторичных соединений
		/// </summary>
		public static Enum AppSecImage
		{
			get
			{
				return _appSecImage;
			}
			set
			{
				_appSecImage = value;
			}
		}
	}
}
