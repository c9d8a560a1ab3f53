using System.Collections.Generic;
using System.IO;

namespace Galmeria.CAE
{
	abstract class CaeFileNameResolver
	{
		private static IDictionary<string, string> _dic;

		static CaeFileNameResolver()
		{
			_dic = new Dictionary<string, string>();
			// Maps current English file names to the older localized names they replaced. The keys
			// must match the CaeProjectFileTexts constants exactly, including the "Pricipal"
			// spelling.
			_dic.Add("Specification.xml", "Спецификация.xml");
			_dic.Add("Sketch register.xml", "Ведомость чертежей.xml");
			_dic.Add("Document register.xml", "Ведомость документов.xml");
			_dic.Add("Room explication.xml", "Экспликация помещений.xml");
			_dic.Add("Net.xml", "Сеть.xml");
			_dic.Add("Calc data.xml", "Расчетные данные.xml");
			_dic.Add("Work places.xml", "Рабочие места.xml");
			_dic.Add("Cable register (LVC).xml", "Кабельный журнал (ЛВС).xml");
			_dic.Add("Cable register (Main connection).xml", "Кабельный журнал (Магистр. соединения).xml");
			_dic.Add("Cable dictionary (Telephony).xml", "Кабельный журнал (Телефония).xml");
			_dic.Add("Cable signal register.xml", "Кабельный журнал шлейфов сигнализации.xml");
			_dic.Add("Cable interface register.xml", "Кабельный журнал интерфейсных шлейфов.xml");
			_dic.Add("Cable register.xml", "Кабельный журнал.xml");
			_dic.Add("HydroColdReport.xml", "Гидравлический расчет В1.xml");
			_dic.Add("HydroFireReport.xml", "Гидравлический расчет при пожаре.xml");
			_dic.Add("HydroHotReport.xml", "Гидравлический расчет Т3.xml");
			_dic.Add("HydroReturnReport.xml", "Гидравлический расчет Т4.xml");
			_dic.Add("HydroSewerReport.xml", "Гидравлический расчет К1.xml");
			// In these entries the old name has an .xml extension while the new one is .dwg.
			_dic.Add("FunctionalScheme.dwg", "Функциональная схема.xml");
			_dic.Add("PricipalScheme.dwg", "Принципиальная схема.xml");
			_dic.Add("PipingProfile.dwg", "Схема трубопроводов.xml");
		}

		public static string GetFileName(string newName, string path)
		{
			// Only the directory of path is used; the file name part of path is ignored.
			string dir = Path.GetDirectoryName(path);

			string fName = Path.Combine(dir, newName);

			// Если файл c новым именем существует, то новое имя возвращаем без изменений
			if (File.Exists(fName))
				return newName;

			// если файла c новым именем не существует, то проверяем существование файла c Старым именем
			// если файл с таким именем существует, то возвращаем имя старого файла
			if (_dic.ContainsKey(newName))
			{
				string oldFileName = Path.Combine(dir, _dic[newName]);
				if (File.Exists(oldFileName))
					return _dic[newName];
			}

			// Если файл с старым именем не существует то считаем, что задано новое имя, которое уже не нужно преобразовывать
			return newName;
		}

		/// <summary>
		/// Returns the old localized name without its extension when one is mapped, e.g. "Net.xml"
		/// gives "Сеть". Otherwise the given name is stripped of its extension.
		/// </summary>
		public static string GetText(string name)
		{
			if (!_dic.ContainsKey(name))
				return Path.GetFileNameWithoutExtension(name);

			return Path.GetFileNameWithoutExtension(_dic[name]);
		}

		// фактически возвращается имя для старого файла
		// старое имя никогда не может изменяться
		// Метод помогает как правило при создании старого файла, для обеспечения обратной совместимости.
		internal static string GetOldName(string name)
		{
			if (!_dic.ContainsKey(name))
				return name;

			return _dic[name];
		}
	}
}
