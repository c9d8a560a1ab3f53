/*
 * Holds static state shared by every instance of the data add-in: the studio reference, one data
 * model, the database created from it, and a map from each reflected assembly to its active data
 * source. OnConnect stores the studio, registers two converters for old field attributes and
 * builds the model from the studio's reflector. OnStartUp reads that stored studio, so OnConnect
 * must run first; it then creates the database and refreshes empty objects. The lookup helpers
 * search the model's data types by type assignability to return table names or the active source.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Core;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using Galmeria.Utils;

namespace Galmeria.Data
{

	public class AddIn : IExtension
	{
		#region Fields

		/// <summary>
		/// Created on first read of TypeService rather than when the type loads.
		/// </summary>
		private static TypeService _typeSrv = null;
		private static IExcelGenerator _excelGenerator = null;
		private static IStudio _studio; 

		/// <summary>
		/// Created when the type loads, so DataModel is never null; OnConnect fills this same
		/// instance.
		/// </summary>
		private static IDataModel _dataModel = new DataModel();
		/// <summary>
		/// Null until OnStartUp creates it from the model, unless a caller assigns DataBase first.
		/// </summary>
		private static IDataBase _dataBase = null;

		#endregion

		#region Properties

		public static TypeService TypeService
		{
			get
			{
				if (_typeSrv == null) _typeSrv = new TypeService();
				return _typeSrv;
			}
		}
		
		public static IExcelGenerator ExcelGenerator
		{
		  get { return AddIn._excelGenerator; }
		  set { AddIn._excelGenerator = value; }
		}
		
		public static IStudio Studio
		{
			get { return _studio; }
		}

		public static IDataModel DataModel
		{
			get { return _dataModel; }
		}

		public static IDataBase DataBase
		{
			get { return _dataBase; }
			set { _dataBase = value; }
		}

        public static int ProductCode { get; set; }
		#endregion

		#region Static methods


		
		/// <summary>
		/// Scans each active source's data types and returns the first source where type is a base
		/// of a data type's CLR type or the data type accepts type. If several sources match,
		/// dictionary enumeration order decides. Returns null when none match.
		/// </summary>
		public static IDataSource GetActiveSource(Type type)
		{
			foreach (KeyValuePair<Assembly, IDataSource> item in _activeSources)
				foreach (IDataType dataType in item.Value.DataAssembly.DataTypes)
					if (type.IsAssignableFrom(dataType.Type) || dataType.IsTypeAssignableFrom(type)) return item.Value;
			return null;
		}

		public static IDataSource GetActiveSource(Assembly assembly)
		{
			if (_activeSources.ContainsKey(assembly)) return _activeSources[assembly];
			return null;
		}

		public static IDataSource GetActiveSource(IDataAssembly dataAssembly)
		{
			// Only reflection-backed assemblies can map to a key, so any other IDataAssembly
			// yields null.
			ReflectionDataAssembly refl = dataAssembly as ReflectionDataAssembly;
			if (refl == null) return null;
			if (_activeSources.ContainsKey(refl.Object)) return _activeSources[refl.Object];
			return null;
		}

		/// <summary>
		/// Keyed by the reflected assembly, so each assembly has at most one active source.
		/// </summary>
		private static readonly Dictionary<Assembly, IDataSource> _activeSources = new Dictionary<Assembly, IDataSource>();

		///<summary>
		/// Получает имя таблицы для указанного типа данных.
		/// </summary>
		public static string GetTableName(Type type)
		{
			// Returns an empty string, not null, when no data type in the model matches.
			IDataType dt = GetDataType(type);
			if (dt == null) return "";
			return dt.Name;
		}

		///<summary>
		/// Получает имя таблицы в SQL для указанного типа данных.
		/// </summary>
		public static string GetTableText(Type type)
		{
			IDataType dt = GetDataType(type);
			if (dt == null) return "";
			return dt.Text;
		}

		///<summary>
		/// Получает IDataType для указанного типа.
		/// </summary>
		private static IDataType GetDataType(Type type)
		{
			// The first match in model order wins, so a base type or interface that several data
			// types implement returns the earliest one.
			foreach (IDataAssembly da in DataModel.DataAssemblies)
				foreach (IDataType dt in da.DataTypes)
					if (type.IsAssignableFrom(dt.Type)) return dt;
			return null;
		}

		/// <summary>
		/// Устанавливает новый активный источник
		/// </summary>
		public static void SetActiveSource(IDataSource source, IDataAssembly dataAssembly)
		{
			// A null source clears the assembly's mapping instead of setting a new one.
			if (source == null)
			{
			   ReflectionDataAssembly dataAssemblyRef = dataAssembly as ReflectionDataAssembly;

			   if(dataAssemblyRef == null)
				  return;

			   ResetActiveSource(dataAssemblyRef.Object);
			   return;
			}
			SetActiveSource(source);
		}
		/// <summary>
		/// Устанавливает новый активный источник
		/// </summary>
		public static void SetActiveSource(IDataSource source)
		{
			if (source == null) return;
			Assembly assembly = (source.DataAssembly as ReflectionDataAssembly).Object;
			if (assembly == null) return;
			// A source already registered under any assembly is left as it is, so setting the same
			// source again does nothing. Otherwise it replaces or adds the entry for its assembly.
			if (_activeSources.ContainsValue(source)) return;
			if (_activeSources.ContainsKey(assembly))
				_activeSources[assembly] = source;
			else _activeSources.Add(assembly, source);
		}

		///<summary>
		/// Сбрасывает соответствие сборки ее источнику данных.
		/// Подразумевается, что из _activeSources убирается ключ, содержащий ссылку на переданную assembly.
		/// </summary>
		public static void ResetActiveSource(Assembly assembly)
		{
			// An assembly that is not mapped is ignored.
			if(_activeSources.ContainsKey(assembly))
				_activeSources.Remove(assembly);
		}
		#endregion

		#region IExtension Members

		public void OnConnect(IStudio studio)
		{
			_studio = studio;
			_dataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldImageFieldNameAttribute), DataBaseConverter.ConvertImages);
			_dataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldPrimitiveTableFieldNameAttribute), DataBaseConverter.ConvertPrimitiveTableField);
			// Fills the shared _dataModel in place from the studio's reflector, after the
			// converters above are registered.
			DataModelBuilder builder = new DataModelBuilder(_studio.Reflector, _dataModel);
			builder.Build();
		}

		public void OnStartUp(IStudio studio)
		{
			// Reads _studio, which OnConnect sets. The settings directory is assigned before the
			// database is created.
			Galmeria.Data.DataBase.ConfigPathDir = _studio.Directories.LocalUserSettings;
			_dataBase = _dataModel.CreateDataBase();
			DbEmptyObjectManager.RefreshEmptyObjects();
			PerfomanceMeasurement.DoPerfomanceRecord("DataBaseAddIn: OnStartUp", 0);
		}

		private void AddIn_SelectedItemChanged(object sender, EventArgs e)
		{
		}

		public void OnAddInsUpdate(IStudio studio, IPlugIn addin)
		{ }

		public void OnShutDown(IStudio studio)
		{}

		public void OnDisconnect(IStudio studio)
		{}

		#endregion

		#region Ограничения на отображение таблиц

		/// <summary>
		/// Список таблиц, которые исключаются из SelectionManager
		/// </summary>
		public static List<string> FiltredTables
		{
			get
			{
				return _filtredTables;
			}
		}

		/// <summary>
		/// Список read-only таблиц
		/// </summary>
		public static List<string> ReadOnlyTables
		{
			get
			{
				return _readOnlyTables;
			}
		}

		/// <summary>
		/// Both lists are returned by reference, so callers change the shared lists directly.
		/// </summary>
		static readonly List<string> _filtredTables = new List<string>();

		static readonly List<string> _readOnlyTables = new List<string>();
		#endregion
	}
}
