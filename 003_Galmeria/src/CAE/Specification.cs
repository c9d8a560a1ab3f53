using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Galmeria.Acad;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Utils;
using Galmeria.Studio.Reflection;

namespace Galmeria.CAE
{
    /// <summary>
    /// Спецификация оборудования.
    /// </summary>
    [DocumentAttribute("Спецификация", "Документация",
        Icon = Images.Specification,
        IconSmall = Images.Specification16,
        Description = "Спецификация оборудования.",
        FileName = "Specification.xml",
        FileExt = new[] { "xml" },
        DefaultFolder = "Спецификация",
        Serializer = typeof(DocReportSerializer<Specification>),
        Creator = typeof(DocReportCreator<Specification>),
        ViewTypes = new[] { typeof(Galmeria.CAE.Report.DocReportView) },
        IsAutoLoad = true)]
    public class Specification : ReportDocument
    {
        /// <summary>
        /// Имя схемы данных необходимые для построения спецификации
        /// </summary>
        public const string SpecSchemaName = "SpecificationPattern";

        /// <summary>
        /// Имя схемы данных необходимые для построения документа, который включает в себя спецификации по всем замещениям оборудования.
        /// </summary>
        public const string SpecSchemaRootName = "SpecificationRootSchema";

        /// <summary>
        /// Возвращает полный путь к папке по умолчанию
        /// </summary>
        /// <returns></returns>
        public override string GetBaseFolder()
        {
            // The folder is always under the installation directory, for example
            // <install>\Report\Equip, not under the project.
            string filderPath = CaeAddin.Studio.Directories.ProgramInstallation;
            filderPath = Path.Combine(filderPath, "Report");
            filderPath = Path.Combine(filderPath, "Equip");
            return filderPath;
        }

        /// <summary>
        /// Возвращает схему данных необходимые для печати
        /// </summary>
        /// <returns></returns>
        public override string GetSchemaName()
        {
            return SpecSchemaName;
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
        /// Создает схему данных для печати спецификации отдельного документа.
        /// </summary>
        /// <param name="assemblies">Список сборок, в которых записаны данные</param>
        /// <param name="rootAttrType">Тип атрибута, который обозначает корень спецификации.</param>
        /// <returns> Схема данных для спецификации.</returns>
        public static DocSchema CreateSchema(List<Assembly> assemblies, Type rootAttrType)
        {
            // The child provider and the attribute sets must be in place before BuildSchema, which
            // reads them to find tables and fields.
            DocSchema schema = DocSchema.Create(SpecSchemaName);
            schema.ChildProvider = new DbSpecificationChildProvider();
            schema.Assemblies.AddRange(assemblies);

            schema.TableAttributes.Add(typeof(SpecTableAttribute));
            schema.FieldAttributes.Add(typeof(Data.DataFieldPrimitiveAttribute));
            schema.FieldAttributes.Add(typeof(Data.DataFieldParentAttribute));
            schema.FieldAttributes.Add(typeof(SpecFieldAttribute));

            schema.DocumentItemType = typeof(SpecPatternDocumentItem);

            schema.BuildSchema();

            // A second schema is built for the combined document over the root attribute type;
            // only the first schema is returned.
            DocSchema rootSchema = DocSchema.Create(SpecSchemaRootName);
            rootSchema.Assemblies.AddRange(assemblies);
            rootSchema.TableAttributes.Add(rootAttrType);
            rootSchema.BuildSchema();
            return schema;
        }

        /// <summary>
        /// Полный путь к файлу конфигурации.
        /// </summary>
        public static string ConfigPath { get; set; }

        // Sub-documents are excluded from XML so that only the report itself is serialized.
        List<IDocument> _docs = new List<IDocument>();
        [XmlIgnore]
        public List<IDocument> SubDocs
        {
            get { return _docs; }
        }

        /// <summary>
        /// Определяет, будет ли добавлять отчет по замещениям (например, спецификация для всех вентиляторов) во вторичной документации.
        /// </summary>
        public static bool HasChildReports
        {
            get { return _hasChildReports; }
            set { _hasChildReports = value; }
        }

        // Static and on by default, so the setting is shared by every specification in the
        // process.
        private static bool _hasChildReports = true;
    }
}
