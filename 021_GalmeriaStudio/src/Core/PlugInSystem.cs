/*
 * Discovers add-ins and turns each reflected assembly into a connected PlugIn. LoadPlugins
 * reflects this assembly first, then each assembly named in the add-in XML file beside it. For
 * every row, PreLoadAssembly loads the named assembly and, recursively, its referenced assemblies.
 * LoadAssemblies then reflects them in reverse order, so dependencies go before the assemblies
 * that use them. The reflector is given AddInAttribute and two handlers. The first creates the
 * PlugIn, and the second creates its extensions, adds it to PlugIns and connects it. _dictionary
 * spans all rows, so an assembly shared by several add-ins is reflected once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Core
{
	/// <summary>
	/// PlugInSystem Class
	/// </summary>
	internal sealed class PlugInSystem : ItemComposite, IPlugInSystem
	{
		private const string _AddinDatasetXmlFileName = "studio-addins.xml";
		private const string _AddinDebugDatasetXmlFileName = "studio-addins-debug.xml";

		private PlugInCollection _plugIns;
		/// <summary>
		/// Scratch list for one XML row: the root assembly first, then references depth first. It
		/// is cleared after every row.
		/// </summary>
		private readonly List<Assembly> _assemblies = new List<Assembly>();
		/// <summary>
		/// Keyed by FullName; it records every assembly handed to the reflector.
		/// </summary>
		private readonly Dictionary<string, Assembly> _dictionary = new Dictionary<string, Assembly>();
		private IReflector _reflector;

		public PlugInSystem(IReflector reflector)
		{
			_reflector = reflector;
			// ItemComposite (012) makes its collection on the first use of Children; the plug-ins are kept in it.
			_plugIns = (PlugInCollection)Children;
			InitReflector();
		}

		public void LoadPlugins()
		{
			ReflectorBuilders.Build(_reflector);
			_reflector.StartReflection();
			// The studio's own assembly is reflected before any add-in listed in the XML.
			LoadAssembly(GetType().Assembly);
			var set = new AddinDataset();
			set.ReadXml(XmlFileName);
			foreach (AddinDataset.AddInRow row in set.AddIn.Rows)
			{
				// The Path column is passed to Assembly.Load, which treats it as an assembly name.
				LoadPlugIn(row.Path);
			}
			_reflector.EndReflection();
		}

		public PlugInCollection PlugIns
		{
			get { return _plugIns; }
		}

		#region ItemComposite Members

		protected override IItemCollection<IItem> CreateItemCollection()
		{
			// Setting the field here as well keeps _plugIns and Children the same collection
			// object.
			_plugIns = new PlugInCollection(this);
			return _plugIns;
		}

		#endregion

		#region IPlugInSystem Members

		IItemCollection<IPlugIn> IPlugInSystem.PlugIns
		{
			get { return _plugIns; }
		}

		#endregion

		private void InitReflector()
		{
			IAssemblyReflection assemblyReflection = _reflector.AddAssemblyReflection();
			assemblyReflection.AttributeType = typeof (AddInAttribute);
			assemblyReflection.ReflectAction += AssemblyReflectAction;
			assemblyReflection.PostReflectAction += AssemblyPostReflectAction;
		}

		private void AssemblyReflectAction(object sender, ReflectionEventArgs<Assembly> e)
		{
			var plugIn = new PlugIn();
			// The PlugIn stored in e.Item is what AssemblyPostReflectAction reads back as e.Item.
			e.Item = plugIn;
			plugIn.Assembly = e.ReflectionInfo;
		}

		private void AssemblyPostReflectAction(object sender, ReflectionEventArgs<Assembly> e)
		{
			var plugIn = e.Item as PlugIn;
			var addIn = e.Attribute as AddInAttribute;
			plugIn.InitializeExtensions(addIn.Types);
			// The plug-in is added before Connect, so it is already in PlugIns when Connect walks
			// that list up to itself.
			_plugIns.Add(plugIn);
			plugIn.Connect();
		}

		private void LoadPlugIn(string path)
		{
			PerfomanceMeasurement.StartPerfomanceAccumulator("PreLoadAssembly");
			PreLoadAssembly(path);
			PerfomanceMeasurement.StopPerfomanceAccumulator("PreLoadAssembly");
			PerfomanceMeasurement.StartPerfomanceAccumulator("LoadAssemblies");
			LoadAssemblies();
			PerfomanceMeasurement.StopPerfomanceAccumulator("LoadAssemblies");
			// By now the row's assemblies are recorded in _dictionary, so clearing the list loses
			// nothing for later rows.
			_assemblies.Clear();
		}

		private void LoadAssemblies()
		{
			// For add-in X referencing Galmeria.A, which references Galmeria.B, the list is X, A,
			// B and is reflected as B, A, X.
			_assemblies.Reverse();
			foreach (Assembly assembly in _assemblies)
			{
				LoadAssembly(assembly);
			}
		}

		private void LoadAssembly(Assembly assembly)
		{
			// Duplicates from the recursive preload, or from earlier rows, stop here.
			if (_dictionary.ContainsKey(assembly.FullName))
				return;
			_dictionary.Add(assembly.FullName, assembly);
			_reflector.Reflect(assembly);
		}

		private void PreLoadAssembly(string path)
		{
			try
			{
				// If loading fails, the error is logged, nothing is added and the assembly's
				// references are not followed. The remaining rows still load.
				Assembly assembly = Assembly.Load(path);
				_assemblies.Add(assembly);

				PreLoadReferencedAssemblies(assembly);
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}

		private void PreLoadReferencedAssemblies(Assembly assembly)
		{
			// Only references whose simple name starts with "Galmeria" are followed, recursively,
			// without a visited check, so a shared reference may be added more than once and is
			// deduplicated later by LoadAssembly.
			foreach (AssemblyName name in assembly.GetReferencedAssemblies())
				if (name.Name.StartsWith("Galmeria"))
					PreLoadAssembly(name.Name);
		}

		private static string XmlFileName
		{
			get
			{
				return
					Path.Combine(Path.GetDirectoryName(typeof(PlugInSystem).Assembly.Location),
								 _AddinDatasetXmlFileName);
			}
		}

		private static string XmlDebugFileName
		{
			get
			{
				return
					Path.Combine(Path.GetDirectoryName(typeof(PlugInSystem).Assembly.Location),
								 _AddinDebugDatasetXmlFileName);
			}
		}
	}
}
