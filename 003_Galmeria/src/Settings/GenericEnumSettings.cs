using System;
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Studio.Utils;
using System.Windows.Forms;

namespace Galmeria.Settings
{
    /// <summary>
    /// Класс предназначен для инкапсуляции настроек проекта и организации их загрузки
    /// </summary>
    public class GenericEnumSettings<T, TE> : Settings
    {
        #region Fields

        /// <summary>
        /// Коллекция инкапсулированных настроек проекта
        /// </summary> 
        private readonly List<EnumSettingsRecord<T>> _settings = new List<EnumSettingsRecord<T>>();
        /// <summary>
        /// Set only by LoadSettings, so GetValue calls LoadDelegate again on every read until a
        /// load with a non-empty path has run.
        /// </summary>
        private bool _isLoaded;
                
        #endregion
        
        #region Constructors

        /// <summary>
        /// Конструктор инициализирует класс
        /// </summary> 
        public GenericEnumSettings(object editor = null)
        {
            Editor = editor;
            // Editor must be assigned before FillSettings, because AddValue copies Editor into
            // every record it creates.
            FillSettings();
        }

        #endregion

        #region Public Properties
        public object Editor
        {
            get; private set;
        }
        /// <summary>
        /// Called lazily by GetValue before the first read; it is expected to end in LoadSettings,
        /// otherwise it runs on each read.
        /// </summary>
        public MethodInvoker LoadDelegate
        {
            get; set;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Функция возвращает значение настроек 
        /// </summary> 
        /// <param name="enumType">Значение перечисления настройки</param>
        /// <returns>Значение настроек</returns>
        public T GetValue(TE enumType)
        {
            // Lazy load: without a LoadDelegate the first read throws instead of silently
            // returning defaults.
            if (!_isLoaded)
            {
                if (LoadDelegate == null)
                    throw new Exception("GenericEnumSettings.LoadDelegate cannot be null");
                LoadDelegate();
            }
            // Records are matched by the enum member name, so renaming a member loses its saved
            // value.
            var name = Enum.GetName(typeof(TE), enumType);
            foreach (var setting in _settings)
            {
                if (setting.Name == name)
                {
                    return setting.Value;
                }
            }
            // An enum member with no record, for example one passed to Remove, reads as
            // default(T), not as its attribute default.
            return default(T);
        }

        /// <summary>
        /// Функция устанавливает значение настроек
        /// </summary> 
        /// <param name="name">Имя запоминанмого параметра</param>
        /// <param name="text">Текст параметра</param>
        public void AddValue(string name, string text)
        {
            // Records are appended without a duplicate check; GetValue and LoadSettings only see
            // the first record with a given name.
            AddValue(name, text, default(T));
        }

        /// <summary>
        /// Функция устанавливает значение настроек
        /// </summary> 
        /// <param name="name">Имя запоминанмого параметра</param>
        /// <param name="text">Текст параметра</param>
        /// <param name="value">Значение по умолчанию</param>
        public void AddValue(string name, string text, T value)
        {
            _settings.Add(new EnumSettingsRecord<T>(name, text, value, Editor));
        }

        /// <summary>
        /// Процедура сохраняет настройки в указанный файл
        /// </summary>
        /// <param name="path">Имя файла конфигурации</param>
        internal void SaveSettings(string path)
        {
            // A null or empty path is ignored and leaves _isLoaded false.
            if (string.IsNullOrEmpty(path)) return;
            TableFile.Save(typeof(EnumSettingsRecord<T>), _settings, path);
        }

        /// <summary>
        /// Процедура загружает настройки из указанного файла
        /// </summary>
        /// <param name="path">Имя файла конфигурации</param>
        internal void LoadSettings(string path)
        {
            if (string.IsNullOrEmpty(path)) return;
            // Only names already filled from the enum receive values; unknown names in the file
            // are dropped, and names missing from the file keep their defaults.
            var settings = TableFile.Open(typeof(EnumSettingsRecord<T>), path);
            foreach (EnumSettingsRecord<T> newSetting in settings)
            {
                foreach (EnumSettingsRecord<T> oldSetting in _settings)
                {
                    if (oldSetting.Name == newSetting.Name)
                    {
                        oldSetting.Value = newSetting.Value;
                        break;
                    }
                }
            }
            _isLoaded = true;
        }

        /// <summary>
        /// The live list is returned, so callers that add or remove items change the stored
        /// settings directly.
        /// </summary>
        public List<EnumSettingsRecord<T>> Settings
        {
            get { return _settings; }
        }

        #endregion

        /// <summary>
        /// Builds one record per enum name in Enum.GetNames order, taking the title and default
        /// value from EnumManager metadata.
        /// </summary>
        private void FillSettings()
        {
            _settings.Clear();
            var comp = new List<string>(Enum.GetNames(typeof(TE)));
            var titles = new string[comp.Count];
            var defaults = new T[comp.Count];
            foreach (var item in EnumManager.GetEnumManager(typeof(TE)).Values)
            {
                // IndexOf returns -1 if EnumManager yields a value whose name is not in the list,
                // and the array write then throws.
                var index = comp.IndexOf(Enum.GetName(typeof(TE), item.Value));
                titles[index] = item.Title;
                var attrib = (GenericEnumSettingsDefaultValueAttribute[])item.GetAttribute(typeof(GenericEnumSettingsDefaultValueAttribute));
                // The attribute value is cast straight to T, so an attribute whose type does not
                // match T throws here during construction.
                defaults[index] = (attrib.Length > 0) ? (T)attrib[0].Value : default(T);
            }

            // Names that EnumManager did not return still get a record, with a null title and
            // default(T).
            for (int i = 0; i < comp.Count; i++)
            {
                AddValue(comp[i], titles[i], defaults[i]);
            }
        }
        public override void Save(string path)
        {
            SaveSettings(path);
        }
        public override void Load(string path)
        {
            LoadSettings(path);
        }
        /// <summary>
        /// Процедура удаляет настройки из набора
        /// </summary> 
        /// <param name="valueType">Значение перечисления удаляемой настройки</param>
        public void Remove(TE valueType)
        {
            var name = Enum.GetName(typeof(TE), valueType);
            foreach (var settingse in _settings)
            {
                if (settingse.Name == name)
                {
                    // Removing inside foreach is allowed only because the break leaves the loop
                    // before the enumerator moves again.
                    _settings.Remove(settingse);   
                    break;
                }                
            }
        }
    }
}
