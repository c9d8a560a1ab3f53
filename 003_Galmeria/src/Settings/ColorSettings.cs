/*
 * Keeps color records in Colors.config keyed by ColorTypes member names: InitSetting adds one
 * record per member with its display title and a default CwColor, and RemoveColor deletes a record
 * by member name.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.Reflection;
using Galmeria.Utils;

namespace Galmeria.Settings
{
	public class ColorSettings : ISettingInitializer
	{
		/// <summary>
		/// Удаляет цвет
		/// </summary>
		public void RemoveColor(ColorTypes colorTypes)
		{
			string record = System.Enum.GetName(typeof(ColorTypes), colorTypes);
			SettingsManager.RemoveSettingRecord("Colors.config", record);
		}

		public void InitSetting()
		{
			
			var names = new List<string>(System.Enum.GetNames(typeof(ColorTypes)));
			var captions = new string[names.Count];
			
			var items = EnumManager.GetEnumManager(typeof (ColorTypes)).Values.ToList();
			
			foreach (var item in items)
			{
				// Each EnumManager value is placed at its member name's index, so captions line up
				// with names; a member with no entry keeps a null caption.
				int index = names.IndexOf(System.Enum.GetName(typeof(ColorTypes), item.Value));
				captions[index] = item.Title;
			}
			
			for (int i = 0; i < names.Count; i++)
				SettingsManager.AddSettingRecord("Colors.config", new ColorSettingsRecord(names[i], captions[i], new CwColor()));
		}

	}
}
