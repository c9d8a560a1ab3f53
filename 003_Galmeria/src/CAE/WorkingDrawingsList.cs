namespace Galmeria.CAE
{
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Windows.Controls;
    
    using Galmeria.CAE.Report;
    using Galmeria.Studio.Attributes;
    using Galmeria.Studio.DocCore;

    /// <summary>
    /// Ведомость рабочих чертежей
    /// </summary>
    [DocumentAttribute("Ведомость рабочих чертежей", "Документация",
        Icon = Images.List, IconSmall = Images.List16,
        Description = "Ведомость рабочих чертежей основного комплекта.",
        FileName = "DocumentList.xml", FileExt = new[] { "xml" },
        DefaultFolder = "Ведомость рабочих чертежей",
        Serializer = typeof(DocReportSerializer<WorkingDrawingsList>),
        Creator = typeof(DocReportCreator<WorkingDrawingsList>),
        ViewTypes = new[] { typeof(DocReportView) },
        IsAutoLoad = true)]
    public class WorkingDrawingsList : ReportDocument
    {
        /// <summary>
        /// Наименование схемы документа в редакторе схем
        /// </summary>
        public const string WorkingDrawingListSchemaName = "WorkingDrawingListPattern";

        /// <summary>
        /// Возвращает путь к файлу с конфигурацией для формирования документа
        /// </summary>
        public static string ConfigPath
        {
            get; set;
        }

        /// <summary>
        /// Возвращает базовую папку для документа
        /// </summary>
        /// <returns>
        /// Базовую папку для документа
        /// </returns>
        public override string GetBaseFolder()
        {
            // Base folder is the install directory plus Report\Register.
            string sPath = CaeAddin.Studio.Directories.ProgramInstallation;

            sPath = Path.Combine(sPath, "Report");
            sPath = Path.Combine(sPath, "Register");
            return sPath;
        }

        /// <summary>
        /// Возвращает наименование схемы данного типа документа
        /// </summary>
        /// <returns>
        /// Наименование схемы данного типа документа
        /// </returns>
        public override string GetSchemaName()
        {
            return WorkingDrawingListSchemaName;
        }

        /// <summary>
        /// Возвращает путь к файлу с конфигурацией для формирования документа
        /// </summary>
        /// <returns>
        /// Путь к файлу с конфигурацией для формирования документа
        /// </returns>
        public override string GetConfigName()
        {
            // Returns the static path, which is empty until it is set elsewhere.
            return ConfigPath;
        }
        
        /// <summary>
        /// Создает схему DocSchema
        /// </summary>
        /// <param name="assemblies">Сборки, требуемые при построении схемы</param>
        /// <returns>Схема документа</returns>
        public static DocSchema CreateSchema(List<Assembly> assemblies)
        {
            // The table and field attributes and the item type must be registered before
            // BuildSchema runs.
            var schema = DocSchema.Create(WorkingDrawingListSchemaName);

            schema.Assemblies.AddRange(assemblies);

            schema.TableAttributes.Add(typeof(Report.WorkingDrawingList.WorkingDrawingListTableAttribute));
            schema.FieldAttributes.Add(typeof(Report.WorkingDrawingList.WorkingDrawingListFieldAttribute));

            schema.DocumentItemType = typeof(Report.WorkingDrawingList.WorkingDrawingListPatternDocumentItem);
            schema.BuildSchema();

            return schema;
        }
    }
}
