/*
 * Holds the fixed file names of project documents as constants and maps most of them to display
 * captions through a static dictionary filled once in the static constructor. GetText is the only
 * lookup: it returns the caption for an exact file name and throws for any name that was not
 * registered. Keys use the default ordinal, case-sensitive string comparison, so only the
 * constants themselves reliably match.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.CAE
{
	/// <summary>
	/// Abstract with only static members, so it is never instantiated and serves purely as a holder
	/// for the names and their captions.
	/// </summary>
	public abstract class CaeProjectFileTexts
	{
		/// <summary>
		/// The three .dwg drawing names are not added to the dictionary, so GetText throws for each
		/// of them.
		/// </summary>
		public const string functionalScheme = "FunctionalScheme.dwg";
		public const string principalScheme = "PricipalScheme.dwg";
		public const string pipingProfile = "PipingProfile.dwg";
		public const string specName = "Specification.xml";
		public const string draftsName = "Sketch register.xml";
		public const string docsName = "Document register.xml";
		public const string designName = "Calc data.xml";
		public const string netName = "Net.xml";
		public const string roomExplName = "Room explication.xml";
		/// <summary>
		/// Unlike most names here, ugoListName has no entry in CaeFileNameResolver's old-name
		/// table, so that resolver returns it unchanged.
		/// </summary>
		public const string ugoListName = "UgoList.xml";
		public const string hydroReportCold = "HydroColdReport.xml";
		public const string hydroReportFire = "HydroFireReport.xml";
		public const string hydroReportHot = "HydroHotReport.xml";
		public const string hydroReportReturn = "HydroReturnReport.xml";
		public const string hydroReportSewer = "HydroSewerReport.xml";
		public const string workPlaseDictName = "Work places.xml";
		public const string cabelDictWpToShellName = "Cable register (LVC).xml";
		public const string cabelDictMainLineName = "Cable register (Main connection).xml";
		public const string cabelDictWpToCrossName = "Cable dictionary (Telephony).xml";
		public const string cabelName = "Cable register.xml";
		public const string cableSignalName = "Cable signal register.xml";
		public const string cableInterfaceName = "Cable interface register.xml";
		public const string cableConnectionReportName = "Cable connection register.xml";
		public const string scsStructSchema = "schema structure.xml";
		public const string elShellReport = "shell reportDocument.xml";
		public const string elEquipSelectionReport = "equip selection document.xml";
		public const string elLightCalcReport = "light calc document.xml";
		/// <summary>
		/// The names from here down are already Cyrillic, and CaeFileNameResolver holds no old-name
		/// entry for any of them.
		/// </summary>
		public const string opsCablingReport = "Таблица прокладки кабелей.xml";
		public const string opsAddressReport = "Таблица адресов.xml";
		public const string opsTrainReport = "Таблица шлейфов.xml";
		public const string opsBoxReport = "Таблица подключений распределительных коробок.xml";
		public const string opsSchemaReport = "Структурная схема.xml";
		public const string guardAnnuciatorReport = "Таблица установки охранных извещателей.xml";
		public const string opsSoundAlarm = "Таблица звукового оповещения.xml";
		public const string wireSystemsUnitDoc = "Список трасс.xml";
		public const string wireSystemsLoadsDoc = "Расчет нагрузок.xml";
		public const string mainLineCabling = "Таблица прокладки кабелей (Магистр.).xml";
		public const string wpToCrossCabling = "Таблица прокладки кабелей (Телефония).xml";
		public const string wpToShellCabling = "Таблица прокладки кабелей (ЛВС).xml";

		/// <summary>
		/// Keyed by the constant file names above and filled entirely by the static constructor;
		/// every lookup goes through GetText.
		/// </summary>
		internal static IDictionary<string, string> _dic;

		/// <summary>
		/// Dictionary.Add throws on a repeated key, so adding a constant whose value matches an
		/// existing one would make this constructor fail and every later access to the type raise
		/// TypeInitializationException.
		/// </summary>
		static CaeProjectFileTexts()
		{
			_dic = new Dictionary<string, string>();

			_dic.Add(specName, "Спецификация");
			_dic.Add(draftsName, "Ведомость чертежей");
			_dic.Add(docsName, "Ведомость документов");
			_dic.Add(roomExplName, "Экспликация помещений");
			_dic.Add(netName, "Сеть");
			_dic.Add(designName, "Расчетные данные");
			_dic.Add(ugoListName, "Условные обозначения");
			_dic.Add(workPlaseDictName, "Рабочие места");
			_dic.Add(cabelDictWpToShellName, "Кабельный журнал (ЛВС)");
			_dic.Add(cabelDictMainLineName, "Кабельный журнал (Магистр. соединения)");
			_dic.Add(cabelDictWpToCrossName, "Кабельный журнал (Телефония)");
			// scsStructSchema and opsSchemaReport are different keys that map to the same caption,
			// so a caption alone does not identify the file.
			_dic.Add(scsStructSchema, "Структурная схема");
			_dic.Add(mainLineCabling, "Таблица прокладки кабелей (Магистр.)");
			_dic.Add(wpToCrossCabling, "Таблица прокладки кабелей (Телефония)");
			_dic.Add(wpToShellCabling, "Таблица прокладки кабелей (ЛВС)");
			_dic.Add(cableSignalName, "Кабельный журнал шлейфов сигнализации");
			_dic.Add(cableInterfaceName, "Кабельный журнал интерфейсных шлейфов");
			_dic.Add(cableConnectionReportName, "Кабельный журнал подключений");
			_dic.Add(opsCablingReport, "Таблица прокладки кабелей");
			_dic.Add(opsAddressReport, "Таблица адресов");
			_dic.Add(opsTrainReport, "Таблица шлейфов");
			_dic.Add(opsBoxReport, "Таблица подключений распределительных коробок");
			_dic.Add(opsSchemaReport, "Структурная схема");
			_dic.Add(guardAnnuciatorReport, "Таблица установки охранных извещателей");
			_dic.Add(opsSoundAlarm, "Расчет акустики");
			_dic.Add(cabelName, "Кабельный журнал");
			_dic.Add(elShellReport, "Таблица групповых щитков");
			_dic.Add(elEquipSelectionReport, "Результаты электротехнических расчетов");
			_dic.Add(elLightCalcReport, "Результаты светотехнических расчетов");
			_dic.Add(hydroReportCold, "Гидравлический расчет В1");
			_dic.Add(hydroReportFire, "Гидравлический расчет при пожаре");
			_dic.Add(hydroReportHot, "Гидравлический расчет Т3");
			_dic.Add(hydroReportReturn, "Гидравлический расчет Т4");
			_dic.Add(hydroReportSewer, "Гидравлический расчет К1");
			// The wire-system captions carry numeric prefixes such as 1.1, which become part of
			// the displayed text.
			_dic.Add(wireSystemsUnitDoc, "1.1 Список трасс");
			_dic.Add(wireSystemsLoadsDoc, "1.2 Расчет нагрузок");
		}

		/// <summary>
		/// Exact-key lookup: GetText(specName) returns the specification caption, while
		/// GetText("specification.xml") or GetText(functionalScheme) reach the throw below.
		/// </summary>
		internal static string GetText(string fileName)
		{
			if (_dic.ContainsKey(fileName))
				return _dic[fileName];

			// Throws a plain Exception naming the missing key; callers that pass an unregistered
			// name receive it unless they catch it.
			throw new Exception("Record with key " + fileName + " not found");
		}
	}
}
