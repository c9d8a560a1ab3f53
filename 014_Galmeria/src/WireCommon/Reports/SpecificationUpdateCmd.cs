/*
 * Regenerates a top-level specification document together with a tree of child specification
 * documents. There is one child per building, each with one child per floor, plus a document for
 * equipment not attached to any floor. Each run builds a fresh net and attaches objects to floors.
 * A builder supplied by the subclass then models the buildings, and each report is produced with
 * extra equipment merged in from a matching .sxd file. Extra items of child documents roll up into
 * the parent by file name through _extraData. For that reason floors are built before their
 * building, and buildings before the root. A lazily loaded static cache maps data object types to
 * specification row types taken from a schema.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.SCS;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Forms;
using Galmeria.Utils;

namespace Galmeria.WireCommon.Reports
{
	public abstract class SpecificationUpdateCmd : DocReportCommand<Galmeria.CAE.Specification>
	{
		public override bool Supported
		{
			get
			{
				bool supported = base.Supported;
				if (!supported)
				{
					return false;
				}
				// A specification with no parent document, or one nested under another
				// specification item, cannot run this command.
				if (GetDocumentObject().Document.Parent == null)
				{
					return false;
				}
				if (GetDocumentObject().Document.Parent is IItemObject && ((GetDocumentObject().Document.Parent as IItemObject).Object is Galmeria.CAE.Specification))
				{
					return false;
				}
				return true;
			}
		}

		private string _specPath = string.Empty;

		private List<ExtraDataContainer> _extraData = new List<ExtraDataContainer>();

		private Specification _rootSpecification;

		public override void DoImpl()
		{
			// _extraData accumulates during a run so that parents can find their children's items.
			// Clearing it here keeps results from a previous run out.
			_extraData.Clear();
			if (DocumentObject.Document.Parent is IDocument)
			{
				return; //Это не верхняя спецификация!
			}
			_specPath = DocumentObject.Document.Path;
			_rootSpecification = DocumentObject;
			// Only file-not-found and argument errors are shown to the user. Any other exception
			// propagates.
			try
			{
				FillChildren();
			}
			catch (FileNotFoundException exception)
			{
				GalvaRio.Utils.MessageBox.Show(exception.Message, "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Hand);
			}
			catch (ArgumentException exception)
			{
				GalvaRio.Utils.MessageBox.Show(exception.Message, "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Hand);
			}
		}

		private void FillChildren()
		{
			IDocumentType documentType = CaeApplication.Studio.DocTypes[typeof(Specification)];
			// All documents under the specification are closed before CreateBuildingSpecifications
			// clears and recreates its children.
			CloseAllDocument(DocumentObject.Document);
			CreateBuildingSpecifications(documentType);
		}

		private void CreateBuildingSpecifications(IDocumentType type)
		{
			_rootSpecification.Document.Children.Clear();
			Galmeria.Acad.AcadNet net = Galmeria.Acad.AcadNet.NewNet();
			CustomInitNet(net);
			// Objects must be attached to floors before the builder models the buildings, because
			// it groups spec objects by building and floor.
			Galmeria.Acad.ToolwareModule.AreaContourAttacher.AttachObjectsToFloor(net, true);
			CaeSpecificationBuilder specBuilder = CreateBuilder();
			specBuilder.InitBuildingModel(net);
			// Per-building and per-floor documents are produced only when child reports are
			// enabled. The root report is always rebuilt.
			if (Specification.HasChildReports)
			{
				CreateSpecificationForEachBuilding(type, specBuilder);
			}
			CreateSpecationForAllBuildings(specBuilder);
		}

		private void CreateSpecationForAllBuildings(CaeSpecificationBuilder specBuilder)
		{
			_rootSpecification.Report = null;
			// At this point the root's children are the building documents and the optional
			// unconnected-equipment document. AddExtraData merges their collected extra items into
			// the root's report.
			ExtraDataContainer extraData = AddExtraData(_rootSpecification.Document.Name, _rootSpecification.Document);
			_rootSpecification.Report = specBuilder.BuildDocument(specBuilder.BuildingModel.SpecObjects, extraData.SpecificationObjects, GetPattern());
			_rootSpecification.OnChange();
		}

		private void CreateSpecificationForEachBuilding(IDocumentType type, CaeSpecificationBuilder specBuilder)
		{
			foreach (SpecificationBuilding building in specBuilder.BuildingModel.Buildings.Values)
			{
				IDocument root = CreateChild(type, _rootSpecification.Document, _rootSpecification.ConfigItem);
				// Floors come first: their documents get their Text set, and their extra data is
				// added to _extraData. The building's AddExtraData below finds them by matching
				// those names.
				CreateFloorSpecifications(type, specBuilder, building, root);
				Specification spec = root.Object as Specification;
				if (spec != null)
				{
					// If the specification file is D\Spec.ext and the building id is 2, the result
					// is "D\Спецификация по зданию 2.ext".
					string docName = string.Format("{0}\\Спецификация по зданию {1}{2}", Path.GetDirectoryName(_specPath), building.BuildingId, Path.GetExtension(_specPath));
					ExtraDataContainer extraData = AddExtraData(docName, root);
					spec.Report = specBuilder.BuildDocument(building.SpecObjects, extraData.SpecificationObjects, GetPattern());
					spec.OnChange();
					root.SaveAs(docName);
					root.Text = Path.GetFileNameWithoutExtension(docName);
					_extraData.Add(extraData);
				}
			}
			//Не подключенное оборудование
			string docNameError = Path.GetDirectoryName((DocumentObject.Document).Path) + "\\Не подключенное оборудование" + Path.GetExtension(_specPath);
			// A null document means no child documents are merged here. Only extra equipment from
			// a matching .sxd file is added.
			ExtraDataContainer extraDataUnknown = AddExtraData(docNameError, null);
			DocReport report = specBuilder.BuildDocument(specBuilder.BuildingModel.UnknownFloor.SpecObjects, extraDataUnknown.SpecificationObjects, GetPattern());
			// The document is created, saved and registered in _extraData only when the report has
			// records. Without records the root finds nothing to roll up from it.
			if (report.DocRecords.Count != 0)
			{
				IDocument root = CreateChild(type, DocumentObject.Document, _rootSpecification.ConfigItem);
				Specification spec = root.Object as Specification;
				spec.Report = report;
				spec.OnChange();
				root.SaveAs(docNameError);
				root.Text = Path.GetFileNameWithoutExtension(docNameError);
				_extraData.Add(extraDataUnknown);
			}
		}

		private void CreateFloorSpecifications(IDocumentType type, CaeSpecificationBuilder specBuilder, SpecificationBuilding building, IDocument root)
		{
			foreach (SpecificationFloor floor in building.FloorList.Values)
			{
				IDocument child = CreateChild(type, root, _rootSpecification.ConfigItem);
				Specification spec = child.Object as Specification;
				if (spec != null)
				{
					// For example, building 1, floor 3 and a specification file D\Spec.ext give
					// "D\Здание 1 Этаж 3.ext".
					string docName = string.Format("{0}\\Здание {1} Этаж {2}{3}", Path.GetDirectoryName(_specPath), floor.BuildingId, floor.FloorId, Path.GetExtension(_specPath));
					ExtraDataContainer extraData = AddExtraData(docName, child);
					spec.Report = specBuilder.BuildDocument(floor.SpecObjects, extraData.SpecificationObjects, GetPattern());
					spec.OnChange();
					child.SaveAs(docName);
					child.Text = Path.GetFileNameWithoutExtension(docName);
					_extraData.Add(extraData);
				}
			}
		}

		private ExtraDataContainer AddExtraData(string path, IDocument doc)
		{
			ExtraDataContainer extraData = new ExtraDataContainer();
			extraData.SpecName = path;
			// Extra equipment is loaded grouped by the name of its data source.
			Dictionary<string, Dictionary<IDataObject, int>> extra = new Dictionary<string, Dictionary<IDataObject, int>>();
			LoadExtraData(extraData.SpecName, extra);
			if (doc != null)
			{
				foreach (IDocument child in doc.Children)
				{
					// A child is matched to collected data by file name without extension. Only
					// the first match is taken, because of the break.
					string docName = Path.GetFileNameWithoutExtension(child.Text);
					foreach (ExtraDataContainer data in _extraData)
					{
						if (Path.GetFileNameWithoutExtension(data.SpecName) == docName)
						{
							extraData.SpecificationObjects.AddRange(data.SpecificationObjects);
							break;
						}
					}
				}
			}
			// Entries from the .sxd file whose type has no mapped specification row type are
			// dropped, since CreateSpecificationObject returns null for them.
			if (extra.Count != 0)
			{
				foreach (Dictionary<IDataObject, int> extraDict in extra.Values)
				{
					foreach (KeyValuePair<IDataObject, int> pair in extraDict)
					{
						IDbSpecificationObject specObj = CreateSpecificationObject(pair);
						if (specObj != null)
						{
							extraData.SpecificationObjects.Add(specObj);
						}
					}
				}
			}
			return extraData;
		}

		private class ExtraDataContainer
		{
			public string SpecName { get; set; }

			public List<IDbSpecificationObject> SpecificationObjects
			{
				get
				{
					return _specificationObjects;
				}

				set
				{
					_specificationObjects = value;
				}
			}

			private List<IDbSpecificationObject> _specificationObjects = new List<IDbSpecificationObject>();
		}

		public static string SchemaName { get; set; }

		/// <summary>
		/// Entries added here override the schema-derived cache, because they are checked first.
		/// </summary>
		private static Dictionary<Type, Type> _forceCachedTypes = new Dictionary<Type, Type>();

		private static Dictionary<Type, Type> _cachedTypes = null;

		public static Type GetRefToDbObjectType(Type key)
		{
			if (key == null)
			{
				return null;
			}
			if (ForceCachedTypes.ContainsKey(key))
			{
				return ForceCachedTypes[key];
			}
			// The cache loads once, on first use. Changing SchemaName afterwards has no effect on
			// it.
			if (_cachedTypes == null)
			{
				LoadCachedTypes();
			}
			if (CachedTypes.ContainsKey(key))
			{
				return CachedTypes[key];
			}
			return null;
		}

		private static void LoadCachedTypes()
		{
			_cachedTypes = new Dictionary<Type, Type>();
			DocSchema schema;
			// With no schema name set, the "SpecificationPattern" schema is used.
			if (String.IsNullOrEmpty(SchemaName))
			{
				schema = DocSchema.GetSchema("SpecificationPattern");
			}
			else
			{
				schema = DocSchema.GetSchema(SchemaName);
			}
			foreach (DocSchemaTable table in schema.SchemaTables)
			{
				// One instance is created per table. A table whose rows reference the database is
				// keyed by the type of its empty reference, and the first table found for that key
				// wins. The continue skips the check for a direct specification object.
				IRefToDb data = Activator.CreateInstance(table.TableType) as IRefToDb;
				if (data != null)
				{
					if (data.EmptyDbRef != null)
					{
						Type key = data.EmptyDbRef.GetType();
						if (!_cachedTypes.ContainsKey(key))
						{
							_cachedTypes.Add(key, table.TableType);
						}
					}
					continue;
				}
				IDbSpecificationObject specObj = Activator.CreateInstance(table.TableType) as IDbSpecificationObject;
				if (specObj != null)
				{
					// A table that is itself a specification object maps to its own type.
					_cachedTypes.Add(table.TableType, table.TableType);
				}
			}
		}

		public static Dictionary<Type, Type> ForceCachedTypes
		{
			get
			{
				return _forceCachedTypes;
			}
		}

		public static Dictionary<Type, Type> CachedTypes
		{
			get
			{
				return _cachedTypes;
			}
		}

		private static IDbSpecificationObject CreateSpecificationObject(KeyValuePair<IDataObject, int> pair)
		{
			// Looks up the row type by the runtime type of the data object, which is the same key
			// the cache uses.
			Type objectType = GetRefToDbObjectType(pair.Key.Object.GetType());
			if (objectType == null)
			{
				return null;
			}
			IDbSpecificationObject dbSpecObj = Activator.CreateInstance(objectType) as IDbSpecificationObject;
			if (dbSpecObj == null)
			{
				return null;
			}
			dbSpecObj.DbId = pair.Key.Id;
			dbSpecObj.SpecCount = pair.Value;
			// Rows that only reference the database keep the id. Other rows load their fields from
			// the database by that id.
			if (!(dbSpecObj is IRefToDb))
			{
				Galmeria.Acad.ToolwareModule.DatabaseProxy.GetDb(dbSpecObj.GetType()).LoadObject(dbSpecObj, dbSpecObj.DbId, false);
			}
			return dbSpecObj;
		}

		private void LoadExtraData(string specName, IDictionary<string, Dictionary<IDataObject, int>> data)
		{
			// The .sxd file is looked for first in the project folder, then in the folder of the
			// current document. If it is in neither place, the method returns with nothing loaded.
			string extraName = Path.GetFileNameWithoutExtension(specName) + ".sxd";
			string projectPath = SpecAddExtraEqpCmd.PrjPath;
			if (String.IsNullOrEmpty(projectPath))
			{
				return;
			}
			string specPath = Path.Combine(Path.GetDirectoryName(projectPath), extraName);
			if (!File.Exists(specPath))
			{
				if (Document == null)
				{
					return;
				}
				if (String.IsNullOrEmpty(Document.Path))
				{
					return;
				}
				string path = Path.Combine(Path.GetDirectoryName(Document.Path), extraName);
				if (!File.Exists(path))
				{
					return;
				}
				specPath = path;
			}
			IDataSource dataSource = GetActiveDataSource();
			SpecExtraEquipment provider = new SpecExtraEquipment();
			Dictionary<IDataObject, int> dictionary = provider.GetExtraEquipment(specPath, dataSource);
			foreach (KeyValuePair<IDataObject, int> pair in dictionary)
			{
				Dictionary<IDataObject, int> specDictionary;
				// Groups the entries by data source name, creating each group on first use.
				if (!data.TryGetValue(pair.Key.DataTypedSource.Name, out specDictionary))
				{
					specDictionary = new Dictionary<IDataObject, int>();
					data.Add(pair.Key.DataTypedSource.Name, specDictionary);
				}
				specDictionary.Add(pair.Key, pair.Value);
			}
		}

		/// <summary>
		/// The subclass supplies the builder, the data source used to read .sxd files, and any
		/// extra setup of the net before floors are attached.
		/// </summary>
		protected abstract CaeSpecificationBuilder CreateBuilder();

		protected abstract IDataSource GetActiveDataSource();

		protected abstract void CustomInitNet(AcadNet acadNet);
	}
}
