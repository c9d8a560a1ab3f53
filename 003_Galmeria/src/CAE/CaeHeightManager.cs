/*
 * Stores default heights per device name in the "Height.config" settings file. CaeDefHeightRecord
 * is one row, keyed by Name through SettingName, and CaeHeightManager adds, looks up, loads and
 * saves these rows through SettingsManager, always under the same file name.
 */
using System;
using System.Collections.Generic;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Core;
using Galmeria.Utils;
using Galmeria.Settings;
using Galmeria.Reflection;

namespace Galmeria.CAE
{
    /// <summary>
    /// Setting row for one device: a hidden key, a read-only description and an editable height in
    /// metres, as the column attributes set them.
    /// </summary>
    public class CaeDefHeightRecord : ISettingItem
    {
        string _name;
        string _descName;
        double _height;

        /// <summary>
        /// Leaves all fields at their defaults; properties are set afterwards.
        /// </summary>
        public CaeDefHeightRecord() { }
        public CaeDefHeightRecord(string name, string descName, double defHeight)
        {
            _name = name;
            _descName = descName;
            _height = defHeight;
        }

        [ColumnInfo(Name = "Name", Text = "Имя", ColumnNumber = 1, Visible = false)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ColumnInfo(Name = "DescName", Text = "Описание", ColumnNumber = 2, ReadOnly = true, Width = 85)]
        public string DescName
        {
            get { return _descName; }
            set { _descName = value; }
        }

        [ColumnInfo(Name = "Height", Text = "Высота, м", ColumnNumber = 3, Width = 15)]
        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// Key by which the settings manager finds this row; GetHeightRecord passes a device name
        /// as this key.
        /// </summary>
        public string SettingName
        {
            get { return Name; }
        }
    }

    public class CaeHeightManager : CwComponent
    {
        #region Method
        public void AddHeight(string name, string descName, double defHeight)
        {
            SettingsManager.AddSettingRecord(HeightConfigFileName,
                new CaeDefHeightRecord(name, descName, defHeight));
        }

        /// <summary>
        /// Looks up the row whose key equals deviceName.
        /// </summary>
        public CaeDefHeightRecord GetHeightRecord(string deviceName)
        {
            return SettingsManager.GetSettingRecord<CaeDefHeightRecord>(HeightConfigFileName, deviceName);
        }

        /// <summary>
        /// Any exception while loading is caught and dropped; Save has no such guard, so its
        /// failures reach the caller.
        /// </summary>
        public void Load()
        {
            try
            {
                SettingsManager.LoadSetting(HeightConfigFileName);
            }
            catch (Exception) { }
        }

        public void Save()
        {
            SettingsManager.SaveSetting(HeightConfigFileName);
        }
        #endregion Method

        #region Property
        /// <summary>
        /// Every call here uses this one name, so all height rows live in a single settings file.
        /// </summary>
        public static string HeightConfigFileName
        {
            get
            {
                return "Height.config";
            }
        }

        internal List<CaeDefHeightRecord> Records
        {
            get
            {
                return SettingsManager.GetSettingRecords<CaeDefHeightRecord>(HeightConfigFileName);
            }
        }

        public static IDirectories Directories
        {
            get
            {
                return SettingsService.Directories;
            }
        }
        #endregion Property
    }
}
