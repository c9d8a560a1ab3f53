/*
 * Registry of named settings sets. Each set has a list of ISettingItem records and a SettingInfo
 * with its record type, serializer type and a loaded flag. AddSettigs must register a name first;
 * the other methods return silently, or return null, for unknown names. Each set is stored in a
 * file named after the set in the user settings folder. Reads load that file on first access, and
 * saving a set that was never loaded merges the file in first. Load and save errors are swallowed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Galmeria.Studio.Core;

namespace Galmeria.Utils
{
    public static class SettingsManager
    {
        /// <summary>
        /// Both dictionaries are keyed by set name and kept in step: adds and removes touch both.
        /// </summary>
        private static Dictionary<string, List<ISettingItem>> _settings = new Dictionary<string, List<ISettingItem>>();
        private static Dictionary<string, SettingInfo> _settingInfos = new Dictionary<string, SettingInfo>();
        
        public static void AddSettigs<TSettingType, TSerializerType>(String setName, ISettingInitializer initializer = null, TSerializerType serializer = null) 
            where TSettingType : class, ISettingItem, new()
            where TSerializerType : class, ISettingsSerializer, new()
        {
            // Registering a name again drops its records and its loaded state.
            if (_settings.Keys.Contains(setName))
            {
                _settings.Remove(setName);
            }

            if (_settingInfos.Keys.Contains(setName))
            {   
                _settingInfos.Remove(setName);
            }

            var settingInfo = new SettingInfo { Serializer = serializer, SerializerType = typeof(TSerializerType), RecordType = typeof(TSettingType) };
            settingInfo.Initializer = initializer;
            _settingInfos.Add(setName, settingInfo);
            _settings.Add(setName, new List<ISettingItem>());
            if (initializer != null)
            {
                // The set is already registered when InitSetting runs, so records it adds for this
                // name are kept.
                initializer.InitSetting();
            }
        }

        public static void AddSettingRecord(String name, ISettingItem record)
        {
            List<ISettingItem> list;
            if (!_settings.TryGetValue(name, out list)) return;
            SettingInfo setInfo;
            if (!_settingInfos.TryGetValue(name, out setInfo)) return;
            // The record type must match exactly; a record of any other type, subclasses included,
            // is ignored.
            if (record.GetType() != setInfo.RecordType) return;
            list.Add(record);
        }

        public static void AddSettingRecords(String name, List<ISettingItem> records)
        {
            List<ISettingItem> list;
            if (!_settings.TryGetValue(name, out list)) return;
            SettingInfo setInfo;
            if (!_settingInfos.TryGetValue(name, out setInfo)) return;
            // Only the first record's type is checked. An empty list adds nothing.
            if (records.Count == 0 || records[0].GetType() != setInfo.RecordType) return;
            list.AddRange(records);
        }

        public static TSetType GetSettingRecord<TSetType>(String name, String valueName) where TSetType : class, ISettingItem, new()
        {
            List<ISettingItem> list;
            if (!_settings.TryGetValue(name, out list)) return null;
            SettingInfo setInfo;
            if (!_settingInfos.TryGetValue(name, out setInfo)) return null;
            // Loads the file on first use. If loading throws, IsLoaded stays false and the next
            // call tries again.
            if (!setInfo.IsLoaded)
                LoadSetting(name);
            foreach (ISettingItem item in list)
            {
                // Returns the first record that has both the requested type and the requested
                // SettingName.
                if (item is TSetType && item.SettingName == valueName)
                {
                    return item as TSetType;
                }
            }

            return null;
        }

        public static List<TSetType> GetSettingRecords<TSetType>(String name) where TSetType : class, ISettingItem, new()
        {
            List<ISettingItem> list;
            // An unregistered name returns null, while a registered set with no matching records
            // returns an empty list.
            if (!_settings.TryGetValue(name, out list)) return null;
            SettingInfo setInfo;
            if (!_settingInfos.TryGetValue(name, out setInfo)) return null;
            if (!setInfo.IsLoaded)
                LoadSetting(name);
            List<TSetType> retVal = new List<TSetType>();
            foreach (ISettingItem item in list)
            {
                if (item is TSetType)
                {
                    retVal.Add(item as TSetType);
                }
            }
            return retVal;
        }

        public static void SaveSetting(String name)
        {
            try
            {
                SettingInfo setInfo;
                if (!_settingInfos.TryGetValue(name, out setInfo)) return;
                List<ISettingItem> list;
                if (!_settings.TryGetValue(name, out list)) return;
                var fileName = Path.Combine(SettingsDirectory, name);
                // Each save creates a new serializer from SerializerType, so that type needs a
                // public parameterless constructor.
                var serializer = Activator.CreateInstance(setInfo.SerializerType) as ISettingsSerializer;
                if (serializer == null) return;
                // For a set never loaded, the file is read into a separate list and only names
                // absent from memory are added. With {A} in memory and {A,B} in the file, the
                // saved set is memory A plus file B. If reading fails, the memory list is saved as
                // it is.
                if (!setInfo.IsLoaded)
                {
                    try
                    {
                        var saved = new List<ISettingItem>();
                        serializer.Load(saved, fileName, setInfo.RecordType);
                        list.AddRange(saved.Where(s => !list.Any(r => r.SettingName == s.SettingName)).ToList());
                        setInfo.IsLoaded = true;
                    }
                    catch (Exception)
                    {
                    }
                }
                serializer.Save(fileName, list, setInfo.RecordType);
            }
            catch (Exception)
            {
            }
        }

        public static void LoadSetting(String name)
        {
            try
            {
                SettingInfo setInfo;
                if (!_settingInfos.TryGetValue(name, out setInfo)) return;
                List<ISettingItem> list;
                if (!_settings.TryGetValue(name, out list)) return;
                var fileName = Path.Combine(SettingsDirectory, name);
                var serializer = Activator.CreateInstance(setInfo.SerializerType) as ISettingsSerializer;
                if (serializer == null) return;
                // Saved records replace records already there with the same name.
                var existing = new List<ISettingItem>(list);
                serializer.Load(list, fileName, setInfo.RecordType);
                // Records Load added are those not in the snapshot. With {A1,C} before and {A2,B}
                // loaded, A1 is removed, leaving C, A2 and B.
                var loaded = list.Where(l => !existing.Contains(l)).ToList();
                list.RemoveAll(r => existing.Contains(r) && loaded.Any(l => l.SettingName == r.SettingName));
                // Set only when Load did not throw, so a failed load is retried on the next read.
                setInfo.IsLoaded = true;
            }
            catch (Exception)
            {
            }
        }


        public static String SettingsDirectory
        {
            get
            {
                return Directories.directories.LocalUserSettings;
            }
        }

        /// <summary>
        /// Forgets the set in memory only; its file is left in place.
        /// </summary>
        public static void RemoveSetting(String setName)
        {
            if (_settings.Keys.Contains(setName))
            {
                _settings.Remove(setName);
            }
            if (_settingInfos.Keys.Contains(setName))
            {
                _settingInfos.Remove(setName);
            }
        }

        public static void RemoveSettingRecord(String setName, String recName)
        {
            List<ISettingItem> list;
            if (!_settings.TryGetValue(setName, out list)) return;
            // Removes only the first record with that name; any later duplicates stay.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].SettingName == recName)
                {
                    list.RemoveAt(i);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Per-set metadata. LoadSetting and SaveSetting use RecordType and SerializerType, and
    /// IsLoaded records whether the file has been read.
    /// </summary>
    public class SettingInfo
    {
        public Type RecordType { get; set; }
        public Type SerializerType { get; set; }

        public Object Serializer { get; set; }

        public Object Initializer { get; set; }

        public bool IsLoaded { get; set; }
    }
}
