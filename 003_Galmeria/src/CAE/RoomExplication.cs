/*
 * Declares the room explication report document: the attribute registers its serializer, creator,
 * view and default folder, and the overrides tell the report base where its templates live and
 * which schema name and config to use. CreateSchema builds the matching document schema from the
 * assemblies the caller supplies.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Solution;
using System.IO;
using System.Reflection;
using Galmeria.CAE.Report;

namespace Galmeria.CAE
{
	[DocumentAttribute("Экспликация помещений", "Таблицы",
		Icon = Images.таблица,
		IconSmall = Images.таблица16,
		Description = "Экспликация помещений.",
		FileExt = new string[] { "xml" },
		DefaultFolder = "Экспликация помещений",
		Serializer = typeof(DocReportSerializer<RoomExplication>),
		Creator = typeof(DocReportCreator<RoomExplication>),
		ViewTypes = new Type[] { typeof(DocReportView) },
		IsAutoLoad = true)]
	public class RoomExplication : ReportDocument
	{
		public const string RoomExplSchemaName = "RoomExplPattern";

		public static string ConfigPath { get; set; }

		#region IReportDocument Members

		public override string GetBaseFolder()
		{
            // Yields the install directory plus Report and RoomExpl, with Path.Combine inserting
            // separators as needed.
            string dir = CaeAddin.Studio.Directories.ProgramInstallation;
			dir = Path.Combine(dir, "Report");
			dir = Path.Combine(dir, "RoomExpl");
			return dir;
		}

		public override string GetSchemaName()
		{
			return RoomExplSchemaName;
		}

		public override string GetConfigName()
		{
			// ConfigPath is static and set from outside; until it is assigned this returns null.
			return ConfigPath;
		}

		#endregion

		// XmlIgnore keeps the sub-document list out of XmlSerializer output.
		[System.Xml.Serialization.XmlIgnore]
		public List<IDocument> SubDocs
		{
			get { return _docs; }
		}

		List<IDocument> _docs = new List<IDocument>();

		public static DocSchema CreateSchema(List<Assembly> assemblies)
		{
			DocSchema schema = DocSchema.Create(RoomExplSchemaName);
			schema.Assemblies.AddRange(assemblies);
			// Registers the same table and field attribute types that mark
			// CaeRoomExplicationRecord, before BuildSchema runs.
			schema.TableAttributes.Add(typeof(Galmeria.CAE.Report.RoomExplication.RoomExplTableAttribute));
			schema.FieldAttributes.Add(typeof(Galmeria.CAE.Report.RoomExplication.RoomExplFieldAttribute));
			schema.DocumentItemType = typeof(Galmeria.CAE.Report.RoomExplication.RoomExplPatternDocumentItem);
			schema.BuildSchema();
			return schema;
		}
	}
}
