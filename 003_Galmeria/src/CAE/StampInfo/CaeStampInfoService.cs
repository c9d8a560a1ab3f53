using System;
using System.Collections.Generic;
using Galmeria.ModuleBase;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.CAE.StampInfo
{
    /// <summary>
    /// Holds the title-block data for the project, loads and saves it as a file, and supplies it as
    /// custom field values.
    /// </summary>
    public class CaeStampInfoService : CwComponent, ICustomFieldValuesSource, IAppProjectService
    {
        /// <summary>
        /// Данные штампа
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private CaeStampInfo _stampInfo;

        /// <summary>
        /// Данные штампа
        /// </summary>
        private CaeStampInfo StampInfo 
        {
            get { return _stampInfo; }
        }

        /// <summary>
        /// Создает новый объект данных штампа
        /// </summary>
        /// <returns></returns>
        private CaeStampInfo CreateNewStampInfo()
        {
            if (StampType == null) return new CaeStampInfo();
            // The type is created by its full name through its assembly, so it needs a
            // parameterless constructor; if it is not a CaeStampInfo, the result is null.
            return StampType.Assembly.CreateInstance(StampType.FullName) as CaeStampInfo;
        }

        /// <summary>
        /// Тип данных штампа.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private Type _stampType;

        /// <summary>
        /// Тип данных штампа.
        /// </summary>
        public Type StampType
        {
            get { return _stampType; }
            set { _stampType = value; }
        }

        #region ICustomFieldValuesSource Members

        IDictionary<string, string> ICustomFieldValuesSource.GetCustomFieldValues()
        {
            // Before any load there is no data, and an empty dictionary is returned instead of
            // null.
            if (StampInfo == null) return new Dictionary<string, string>();
            IDictionary<string, string> result = StampInfo.GetData(ReportType);
            // The report type is used for one call only and is then reset, so it has to be set
            // again before each request.
            ReportType = null;
            return result;
        }

        #endregion

        /// <summary>
        /// Тип отчета, для которого необходимо выгрузить данные
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private object _reportType;

        /// <summary>
        /// Тип отчета, для которого необходимо выгрузить данные
        /// </summary>
        public object  ReportType
        {
            get { return _reportType; }
            set { _reportType = value; }
        }

        #region IAppProjectService Members


        /// <summary>
        /// Загрузить данные из файла.
        /// </summary>
        /// <param name="fullPath">Полный путь к файлу.</param>
        public void LoadData(string fullPath)
        {
            // A new object is created first because its runtime type tells TableFile which type to
            // read.
            _stampInfo = CreateNewStampInfo();
            try
            {
                System.Collections.IList list = TableFile.Open(StampInfo.GetType(), fullPath);
                // The file is accepted only when it holds exactly one stamp record; zero records
                // or several records fall back to defaults.
                if (list.Count == 1 && list[0] is CaeStampInfo)
                {
                    _stampInfo = list[0] as CaeStampInfo;
                }
                else
                {
                    _stampInfo = CreateNewStampInfo();
                }
            }
            catch (Exception ex)
            {
                // A read failure is logged and replaced with defaults, so loading never throws to
                // the caller.
                ExceptionLogger.Log(ex, "Невозможно загрузить файл настроек штампа");
                _stampInfo = CreateNewStampInfo();
            }

        }

        /// <summary>
        /// Сохранить данные в фаил.
        /// </summary>
        /// <param name="fullPath">Полный путь к файлу.</param>
        public void SaveData(string fullPath)
        {
            // With no data, defaults are created but nothing is written, so the file on disk stays
            // unchanged.
            if (StampInfo == null)
            {
                // Нечего сохранять
                _stampInfo = CreateNewStampInfo();
                return;
            }

            try
            {
                List<CaeStampInfo> list = new List<CaeStampInfo>();
                list.Add(StampInfo);
                TableFile.Save(StampInfo.GetType(), list, fullPath);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, "Невозможно сохранить файл настроек штампа ");
            }
        }

        /// <summary>
        /// Создать конфигурацию по умолчанию и сохранить ее в файле.
        /// </summary>
        /// <param name="fullPath">Полный путь к файлу.</param>
        public void CreateDefaultConfiguration(string fullPath)
        {
            
        }
        #endregion
    }
}
