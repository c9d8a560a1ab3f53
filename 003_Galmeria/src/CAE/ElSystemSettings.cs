/*
 * Loads, migrates and saves the user's system settings as one SystemSettings object held in a
 * single-row XML table file. ReadValuesFromFile picks the file path from the user directory. It
 * then either reads the current-format file or, when that file is absent, copies values from an
 * older file of numbered on/off records. Save writes the object back to the path chosen during
 * reading, so UserLocalDirectoryPath must be set and ReadValuesFromFile called before Save.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using static GalvaRio.Utils;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.CAE
{
    public class ElSystemSettings : CwComponent
    {
        /// <summary>
        /// Row of the older settings file: a setting number from 0 to 7 and its on/off value,
        /// mapped to columns 0 and 1 by the ColumnInfo attributes.
        /// </summary>
        private class Record
        {
            private int _number;
            private bool _isSelected;

            public Record() { }
            public Record(int number, bool state)
            {
                _number = number;
                _isSelected = state;
            }

            [ColumnInfo(Name = "Number", ColumnNumber = 0)]
            public int Number
            {
                get { return _number; }
                set { _number = value; }
            }
            [ColumnInfo(Name = "IsSelected", ColumnNumber = 1)]
            public bool IsSelected
            {
                get { return _isSelected; }
                set { _isSelected = value; }
            }
        }

        [NotCheckedFieldOrPropCwComponent]
        private SystemSettings _systemSettings;

        [NotCheckedFieldOrPropCwComponent]
        private string _userLocalDirectoryPath;

        [NotCheckedFieldOrPropCwComponent]
        private string _filePath;

        public ElSystemSettings()
        {
            // Starts with a fresh object so SystemSettings is not null even when no settings file
            // exists and nothing is read.
            SystemSettings = new SystemSettings();
        }

        public void ReadValuesFromFile()
        {
            // The path is fixed on the first call and reused by later reads and by Save;
            // Path.Combine needs UserLocalDirectoryPath set beforehand.
            if (string.IsNullOrEmpty(_filePath))
                _filePath = Path.Combine(_userLocalDirectoryPath, "SystemSettingsV2.xml");
            // Without the new file, values are migrated from the old one; nothing is written here,
            // so the new file appears only after Save.
            if (File.Exists(_filePath) == false)
            {
                RestoreFromOldSettings();
                return;
            }

            ReadFromFile();
        }

        public SystemSettings SystemSettings
        {
            get { return _systemSettings; }
            private set { _systemSettings = value; }
        }

        /// <summary>
        /// If the old file is missing too, the values of the constructed object stay as they are.
        /// </summary>
        private void RestoreFromOldSettings()
        {
            string filePath = Path.Combine(_userLocalDirectoryPath, "SystemSettings.xml");
            if (File.Exists(filePath) == false)
                return;

            IList lst = TableFile.Open(typeof(Record), filePath);
            // More records than SystemSettingsCount (8) are treated as an outdated format: the
            // user is told defaults are used, and the object is left as constructed without
            // calling SetDefaultValue.
            if (lst.Count > SystemSettingsCount)
            {
                MessageBox.Show("Формат файла настроек устарел.\nУстановлены значения настроек системы по умолчанию.",
                    "Настройки системы", BvMessageBoxButton.OK, BvMessageBoxImage.Information);
                return;
            }

            foreach (object item in lst)
            {
                Record record = item as Record;
                if (record == null)
                    continue;

                // Numbers outside 0 to 7 are ignored, and if a number repeats the last row wins; a
                // file holding only records 0 and 3 changes just OsnapMode and CpVisConnMode.
                switch (record.Number)
                {
                    case 0:     // включается режим привязки на объекте
                        SystemSettings.OsnapMode = record.IsSelected;
                        break;

                    case 1:     // учитывать угол присоединения объекта
                        SystemSettings.ConnectorAngleMode = record.IsSelected;
                        break;

                    case 2:     // режим вызова диалога при учете угла присоединения объекта
                        SystemSettings.ConnectorAngleDlgMode = record.IsSelected;
                        break;

                    case 3:     // режим визуализации связей 
                        SystemSettings.CpVisConnMode = record.IsSelected;
                        break;

                    case 4:     // режим визуализации наведения на объект
                        SystemSettings.CpVisElemMode = record.IsSelected;
                        break;

                    case 5:     // Вызывать окно вставки объекта при создании
                        SystemSettings.IsShowPropPageOnCreate = record.IsSelected;
                        break;

                    case 6:     // Показывать контур вставляемого объекта
                        SystemSettings.IsShowContourCircleOnCreate = record.IsSelected;
                        break;

                    case 7:
                        SystemSettings.IsUseUgoFilters = record.IsSelected;
                        break;

                }
            }
        }

        /// <summary>
        /// Wraps the object in a one-element list because the table file stores rows; ReadFromFile
        /// expects exactly that one row back.
        /// </summary>
        public void Save()
        {
            List<SystemSettings> lst = new List<SystemSettings>()
                {
                    SystemSettings
                };
            TableFile.Save(typeof(SystemSettings), lst, _filePath);
        }

        private void ReadFromFile()
        {
            IList lst = TableFile.Open(typeof(SystemSettings), _filePath);
            // Anything but exactly one row, including an empty file, is reported as outdated and
            // the current object is reset to defaults.
            if (lst.Count != 1)
            {
                MessageBox.Show("Формат файла настроек устарел.\nУстановлены значения настроек системы по умолчанию.",
                    "Настройки системы", BvMessageBoxButton.OK, BvMessageBoxImage.Information);
                SetDefaultValue();
                return;
            }

            SystemSettings settings = lst[0] as SystemSettings;
            // A row of another type resets to defaults without a message.
            if (settings == null)
            {
                SetDefaultValue();
                return;
            }
            // Replaces the instance, so references taken from SystemSettings before reading keep
            // pointing at the old object.
            SystemSettings = settings;
        }

        private void SetDefaultValue()
        {
            SystemSettings.OsnapMode = true; // включается режим привязки на объекте
            SystemSettings.ConnectorAngleMode = true; // учитывать угол присоединения объекта
            SystemSettings.ConnectorAngleDlgMode = false; // режим вызова диалога при учете угла присоединения объекта
            SystemSettings.CpVisConnMode = true; // режим визуализации связей 
            SystemSettings.CpVisElemMode = false; // режим визуализации наведения на объект
            SystemSettings.IsShowPropPageOnCreate = true; // Вызывать окно вставки объекта при создании
            // The room contour page defaults to on only when the application type is SPDS.
            SystemSettings.IsShowPropPageOnCreateRoomContour = CaeApplication.ApplicationType == ApplicationTypeEnum.SPDS;
            SystemSettings.IsShowContourCircleOnCreate = true; // Показывать контур вставляемого объекта
            SystemSettings.IsUseUgoFilters = true;
            SystemSettings.DocMode = Galmeria.DocumentReport.DocumentMode.MS_WORD;
            SystemSettings.TableMode = Galmeria.DocumentReport.TableMode.MS_EXCEL;
            SystemSettings.IsAutoUpdate = true; // Автоматическое обновление
        }

        /// <summary>
        /// Matches the eight record numbers 0 to 7 handled in RestoreFromOldSettings.
        /// </summary>
        public int SystemSettingsCount
        {
            get { return 8; }
        }

        /// <summary>
        /// Write-only; must be set before ReadValuesFromFile, which builds both file paths from it.
        /// </summary>
        public string UserLocalDirectoryPath
        {
            set { _userLocalDirectoryPath = value; }
        }
    }
}
