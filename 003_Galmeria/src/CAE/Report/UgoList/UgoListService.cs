using System.IO;
using System.Windows;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Utils;

namespace Galmeria.CAE.Report.UgoList
{
    /// <summary>
    /// Сервис по работе с условными обозначениями.
    /// </summary>
    public sealed class UgoListService : FileBasedService, IUgoListService
    {
        #region Properties

        /// <summary>
        /// Имя файла конфигурации.
        /// </summary>
        public string ConfigName { get; set; }

        /// <summary>
        /// Конфигурация условных обозначений
        /// </summary>
        public global::Galmeria.CAE.UgoList ConfigItem { get; private set; }

        #endregion

        /// <summary>
        /// Создать файл шаблона.
        /// </summary>
        [CwCommand]
        public void CreatePatternFile()
        {
            // With no config path set, neither a template nor a configuration is created.
            if (string.IsNullOrEmpty(ConfigPath))
            {
                return;
            }

            // The file is loaded through ConfigPath.
            if (File.Exists(ConfigPath))
            {
                // Если файл шаблона существует, то загружаем его конфигурацию и сохраняем данные в базу.
                LoadConfigItem();
            }
            else
            {
                // Файл не существует, создаем конфигурацию по умолчанию.
                MakeDefaultConfigItem();
            }

            // GetBlockFileName returns an empty string when the config folder is missing, and
            // File.Exists then gives false.
            var diffFiles = ConfigItem.GetBlockFileName();

            // Export runs only when the block file is missing and the user agrees; if the file
            // already exists, nothing is exported and no message is shown.
            if (!File.Exists(diffFiles))
            {
                var info = InfoBox.Ask("Файл локальных блоков не найден. Продолжить создание шаблона?", "Условные обозначения");
                if (info)
                {
                    SimpleExport(ConfigItem);
                }
            }
        }

        #region SimpleExport

        /// <summary>
        /// Простой экспорт документа.
        /// </summary>
        /// <param name="doc">Условные обозначения.</param>
        private static void SimpleExport(global::Galmeria.CAE.UgoList doc)
        {
            //Загрузка схемы (мастера)
            DocSchema schema = Studio.IoC.Resolve<IStudioSchemaService>().CreateSchema(doc.GetSchemaName(), true, false);
            //Создание корневого элемента отчета
            var docItem = schema.CreateDocItem();
            // The items are bound to the schema before saving, so the saved file holds the filled
            // report tree.
            doc.BindItems(schema, docItem);
            var serializer = new DocReportSerializer<global::Galmeria.CAE.UgoList>();
            serializer.Save(docItem, doc.GetBlockFileName());

            InfoBox.Show("Файлы конфигурации условныз обозначений и локальных блоков сформированы.", "Информация");
        }

        #endregion

        /// <summary>
        /// Конфигурация по умолчанию.
        /// </summary>
        private void MakeDefaultConfigItem()
        {
            ConfigItem = new global::Galmeria.CAE.UgoList();
        }

        /// <summary>
        /// Сохранить состояние.
        /// </summary>
        /// <param name="fullPath">Путь к файлу</param>
        public override void SaveData(string fullPath)
        {
            // Only the item tree is saved, and ConfigItem must already be set, otherwise this
            // throws.
            ItemSerializer.Serializer.Save(fullPath, ConfigItem.ConfigRoot);
        }

        /// <summary>
        /// Создать по умолчанию.
        /// </summary>
        /// <param name="fullPath">Путь к файлу</param>
        public override void CreateDefaultConfiguration(string fullPath)
        {
        }

        #region Private

        /// <summary>
        /// Загрузка конфигурации из файла.
        /// </summary>
        private void LoadConfigItem()
        {
            bool result;
            ConfigItem = global::Galmeria.CAE.UgoList.Open(ConfigPath, out result);
            if (!result || ConfigItem == null)
            {
                MakeDefaultConfigItem();
            }
        }

        #endregion
    }
}
