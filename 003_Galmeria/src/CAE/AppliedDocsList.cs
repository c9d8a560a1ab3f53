/*
 * Declares the applied and reference documents list as a report document type that loads
 * automatically. The attribute gives its file name, serializer, creator and view. The class
 * supplies the folder, schema name and config name that ReportDocument uses to find and build its
 * pattern. CreateSchema builds the matching schema under the same name. ConfigPath is static, so
 * every instance returns the same config name, and that name is null until it is assigned.
 */
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using Galmeria.Studio.DocCore;
using Galmeria.Reflection;
using Galmeria.CAE.Report.AppliedDocsList;
using Galmeria.DocumentReport;
using Galmeria.Studio.Attributes;

namespace Galmeria.CAE
{
    [DocumentAttribute(
            "Ведомость ссылочных и прилагаемых документов",
            "Документация",
            Icon = Images.List,
            IconSmall = Images.List16,
            Description = "Ведомость ссылочных и прилагаемых документов.",
            FileName = "ReferenceList.xml",
            FileExt = new[] { "xml" },
            DefaultFolder = "Ведомость ссылочных и прилагаемых документов",
            Serializer = typeof(DocReportSerializer<AppliedDocsList>),
            Creator = typeof(DocReportCreator<AppliedDocsList>),
            ViewTypes = new[] { typeof(Galmeria.CAE.Report.DocReportView) },
            IsAutoLoad = true)]
    public class AppliedDocsList : ReportDocument
    {
        public const string AppliedDocsListSchemaName = "AppliedDocsListPattern";


        // The result is the program installation directory with Report and then DocRegister
        // appended.
        public override string GetBaseFolder()
        {
            string baseDir = CaeAddin.Studio.Directories.ProgramInstallation;
            baseDir = Path.Combine(baseDir, "Report");
            baseDir = Path.Combine(baseDir, "DocRegister");
            return baseDir;
        }

        public override string GetSchemaName()
        {
            return AppliedDocsListSchemaName;
        }

        public override string GetConfigName()
        {
            return ConfigPath;
        }
        // Assemblies and the table and field attribute types have to be registered before
        // BuildSchema runs. The name is the same constant that GetSchemaName returns, so default
        // patterns built for this document match this schema.
        public static DocSchema CreateSchema(List<Assembly> assemblies)
        {
            var schema = DocSchema.Create(AppliedDocsListSchemaName);
            schema.Assemblies.AddRange(assemblies);
            schema.TableAttributes.Add(typeof(AppliedDocsListTableAttribute));
            schema.FieldAttributes.Add(typeof(AppliedDocsListFieldAttribute));
            schema.DocumentItemType = typeof(AppliedDocsListPatternDocumentItem);
            schema.BuildSchema();
            return schema;
        }

        public static string ConfigPath { get; set; }
    }
}
