/*
 * Describes the symbol-list report document: where its files live, how its data schema is built,
 * and the config tree of device types the user can tick. Both the config file and the block file
 * sit in the directory of the static ConfigPath. LoadConfig reconciles a saved tree with the
 * static ReportTypes, dropping unknown device ids and adding missing ones as checked. It falls
 * back to MakeDefault when the file is absent or is not a tree, and SaveConfig writes the tree
 * back to the same file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.CAE.Report;
using Galmeria.CAE.Report.UgoList;
using Galmeria.Data;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Core;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Solution;

namespace Galmeria.CAE
{
    /// <summary>
    /// Документ по сборке условных обозначений.
    /// </summary>
    [DocumentAttribute("Условные обозначения", "Таблицы",
        Icon = Images.таблица,
        IconSmall = Images.таблица16,
        Description = "Условные обозначения",
        DefaultFolder = "Условные обозначения",
        FileExt = new[] { "xml" },
        Serializer = typeof(DocReportSerializer<UgoList>),
        Creator = typeof(UgoListReportCreator),
        ViewTypes = new[] { typeof(Galmeria.CAE.Report.DocReportView) },
        IsAutoLoad = true)]
    public class UgoList : ReportDocument
    {
        public const string UgoListSchemaName = "UgoListPattern";
        public const string CONFIG_FILE_NAME = "UgoList.cfg";
        // Block drawing kept next to the config file; GetBlockFileName joins it with ConfigPath's
        // directory.
        private const string BLOCK_FILE_NAME = "ugolist_blocks.dwg";

        /// <summary>
        /// Возвращает полный путь к папке по умолчанию
        /// </summary>
        /// <returns></returns>
        public override string GetBaseFolder()
        {
            // Resolves to the installation folder plus Report\UgoList.
            string filderPath = CaeAddin.Studio.Directories.ProgramInstallation;
            filderPath = Path.Combine(filderPath, "Report");
            filderPath = Path.Combine(filderPath, "UgoList");
            return filderPath;
        }

        /// <summary>
        /// Возвращает схему данных необходимые для печати
        /// </summary>
        /// <returns></returns>
        public override string GetSchemaName()
        {
            return UgoListSchemaName;
        }

        /// <summary>
        /// Возвращает полный путь к файлу конфигурации
        /// </summary>
        /// <returns></returns>
        public override string GetConfigName()
        {
            return ConfigPath;
        }


        
        /// <summary>
        /// Создать схему.
        /// </summary>
        /// <param name="assemblies">Сборки.</param>
        /// <returns>Схема для документа условных обозначений.</returns>
        public static DocSchema CreateSchema(List<Assembly> assemblies)
        {
            // Registers UgoListTableAttribute and UgoListFieldAttribute as the table and field
            // markers and UgoListPatternDocumentItem as the item type, then builds the schema from
            // the given assemblies.
            DocSchema schema = DocSchema.Create(UgoListSchemaName);
            schema.Assemblies.AddRange(assemblies);

            schema.TableAttributes.Add(typeof(UgoListTableAttribute));
            schema.FieldAttributes.Add(typeof(UgoListFieldAttribute));

            schema.DocumentItemType = typeof(UgoListPatternDocumentItem);

            schema.BuildSchema();

            return schema;
        }

        /// <summary>
        /// Полный путь к файлу конфигурации.
        /// </summary>
        public static string ConfigPath { get; set; }

        // Static and shared: LoadConfig and MakeDefault build their items from it, so it must be
        // filled before either runs; an empty list gives an empty tree.
        public static List<int> ReportTypes
        {
            get { return _reportTypes; }
        }

        private static List<int> _reportTypes = new List<int>();


        public override Config ConfigItem
        {
            get { return _config; }
            // A value of any other Config type is stored as null, not rejected.
            set { _config = value as UgoListConfigItem; }
        }

        private UgoListConfigItem _config = new UgoListConfigItem();

        internal string GetBlockFileName()
        {
            string dir = Path.GetDirectoryName(ConfigPath);

            if (dir == null)
            {
                return String.Empty;
            }

            if (!Directory.Exists(dir))
            {
                return String.Empty;
            }

            string file = Path.Combine(dir, BLOCK_FILE_NAME);

            return file;
        }

        private string GetConfigFileName()
        {
            // Same rule as GetBlockFileName, with UgoList.cfg as the file name.
            string dir = Path.GetDirectoryName(ConfigPath);

            if (dir == null)
            {
                return String.Empty;
            }

            if (!Directory.Exists(dir))
            {
                return String.Empty;
            }

            string file = Path.Combine(dir, CONFIG_FILE_NAME);

            return file;
        }

        internal void LoadConfig()
        {
            ConfigRoot = null;

            string file = GetConfigFileName();

            if (!File.Exists(file))
            {
                MakeDefault();
                return;
            }

            // A file holding anything other than an UgoListItemRoot is treated like a missing
            // file.
            UgoListItemRoot configRoot = ItemSerializer.Serializer.Load(file) as UgoListItemRoot;
            if (configRoot == null)
            {
                MakeDefault();
                return;
            }

            // Copied so that removing found ids below leaves the shared static ReportTypes
            // unchanged.
            List<int> ugoTypes = new List<int>(ReportTypes);
            // Removal is done in a second loop, outside the enumeration of the children.
            List<UgoListItem> itemsToDelete = new List<UgoListItem>();

            foreach (var item in configRoot.GetChildren<UgoListItem>())
            {
                if (!ugoTypes.Contains(item.DeviceId))
                {
                    itemsToDelete.Add(item);
                }
            }

            foreach (var item in itemsToDelete)
            {
                configRoot.Children.Remove(item);
            }

            // Удаляем имеющиеся в конфигурации элементы из списка типов, в итоге в нем
            // остаются только отсутствующие в конфигурации типы.

            foreach (var item in configRoot.GetChildren<UgoListItem>())
            {
                // Example: ReportTypes 3, 5, 9 and a saved tree with 3 and 7: 7 was removed above,
                // 3 is dropped here, and 5 and 9 are added below as checked items.
                if (ugoTypes.Contains(item.DeviceId))
                {
                    ugoTypes.Remove(item.DeviceId);
                }
            }

            // Добавляем оставшиеся в списке элементы в конфигурацию.
            foreach (int ugoType in ugoTypes)
            {
                UgoListItem item = CreateUgoListItem(ugoType);
                if (item == null)
                {
                    continue;
                }

                item.IsChecked = true;
                configRoot.Children.Add(item);
            }

            // ConfigRoot is assigned only after reconciliation finishes.
            ConfigRoot = configRoot;
        }

        // Writes to the same UgoList.cfg path that LoadConfig reads.
        internal void SaveConfig()
        {
            string file = GetConfigFileName();

            ItemSerializer.Serializer.Save(file, ConfigRoot);
        }

        private void MakeDefault()
        {
            // Each report type known to UgoTypes gets an item, checked by CreateUgoListItem.
            ConfigRoot = new UgoListItemRoot();

            foreach (int ugoType in ReportTypes)
            {
                UgoListItem item = CreateUgoListItem(ugoType);
                if (item == null)
                {
                    continue;
                }
                ConfigRoot.Children.Add(item);
            }
        }

        private UgoListItem CreateUgoListItem(int reportType)
        {
            // Returns null when UgoTypes has no type for the id, and callers skip such ids; the
            // item text comes from UgoTypes.GetTypeText.
            var ugoType = UgoTypes.GetTypeById(reportType);

            if (ugoType == null)
            {
                return null;
            }

            var description = UgoTypes.GetTypeText(ugoType);

            return new UgoListItem
            {
                DeviceId = reportType,
                Description = description,
                IsChecked = true
            };
        }

        // Tree of device items; UgoListDataProvider reads its checked children to choose which
        // device ids to collect.
        public Galmeria.CAE.Report.UgoList.UgoListItemRoot ConfigRoot { get; private set; }
    }
}
