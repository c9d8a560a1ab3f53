/*
 * Saves and loads lists of setting items at a path, given the record Type used for the records.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

namespace Galmeria.Utils
{
	public interface ISettingsSerializer
	{
		void Save(string path, List<ISettingItem> settings, Type recordType);
		void Load(List<ISettingItem> settings, string path, Type recordType);
	}
}
