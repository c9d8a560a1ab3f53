/*
 * Finds unit tests by reflection and runs them, either in a window or silently into a result list.
 * Each Run rebuilds one static root tree. It scans loaded assemblies marked CwTestAssembly for
 * types marked CwTestClassAttribute, and each such type becomes a group whose CwTestAttribute
 * methods become items. The test box path is static and round-trips through an XML file in the
 * local user settings folder.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Galmeria.Utils;
using Galmeria.Kit;
using System.IO;
using System.Windows;
using System.Xml;
using Galmeria.Studio.Core;
using Galmeria.Studio.Settings;
using Galmeria.Studio.Tree;


namespace Galmeria.Studio.UnitTest
{
	[CwSingletone(Iface = typeof (IBvUnitTestService))]
	class UnitTest : IBvUnitTestService
	{

		#region UnitTestBoxPath
		static private string _testBoxPath;
		public static string DefaultTestBoxPath { get; set; }

		string IBvUnitTestService.TestBoxPath
		{
			get { return TestBoxPath; }
			// The interface setter stores an absolute path, resolving a relative value against the
			// current directory, while the static setter stores the value unchanged.
			set { TestBoxPath = Path.GetFullPath(value); }
		}

		string IBvUnitTestService.DefaultTestBoxPath
		{
			get { return DefaultTestBoxPath; }
			set { DefaultTestBoxPath = value; }
		}

		#endregion


		List<UnitTestResultRecord> IBvUnitTestService.Run(bool silent)
		{
			return Run(silent);
		}


		static UnitTestWindow UnitTestWindow;

		/// <summary>
		/// Discovery always runs first. Only the silent path returns a report; the windowed path
		/// returns null.
		/// </summary>
		public static List<UnitTestResultRecord> Run(bool silent)
		{
			ReflectUnitTest();
			var bvUnitTest = new UnitTest();
			if (silent)
			{
				return bvUnitTest.RunUnitTestsSilent();
			}
			bvUnitTest.RunUnitTests();
			return null;
		}

		public static string TestBoxPath
		{
			get
			{
				// A null or empty stored path falls back to DefaultTestBoxPath, which may itself
				// be unset.
				if (String.IsNullOrEmpty(_testBoxPath))
					return DefaultTestBoxPath;
				return _testBoxPath;
			}
			set
			{
				_testBoxPath = value;
			}
		}

		private List<UnitTestResultRecord> RunUnitTestsSilent()
		{
			try
			{
				// Silent stays raised for the whole run, and the finally block lowers it again
				// even when a test throws.
				CwPlatform.Silent = true;

				GroopItem.RunUnitTest();

				var UnitTestResultsReport = new List<UnitTestResultRecord>();
				GroopItem.BuildUnitTestResultReport(UnitTestResultsReport);

				return UnitTestResultsReport;
			}
			finally
			{
				CwPlatform.Silent = false;
			}
		}

		private void RunUnitTests()
		{
			// The static field keeps only one window; a previous one is closed before it is
			// replaced.
			if (UnitTestWindow != null)
			{
				UnitTestWindow.Close();
			}
			UnitTestWindow = new UnitTestWindow();
			UnitTestWindow.Name = "UnitTestWindow";
			UnitTestWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			UnitTestWindow.SetData(GroopItem);
			UnitTestWindow.Show();
		}



		#region ReflectBUnitTest
		static UnitTestRootItem _groopItem = new UnitTestRootItem();

		public static UnitTestRootItem GroopItem
		{
			get { return _groopItem; }
		}

		public static List<ISettingsControl> Settings = new List<ISettingsControl>();


		private static void ResetUnitTests()
		{
			GroopItem.Children.Clear();
			Settings.Clear();
		}



		private static void ReflectUnitTest()
		{
			var domain = AppDomain.CurrentDomain;
			// Clearing first keeps repeated runs from duplicating groups and settings pages.
			ResetUnitTests();
			foreach (var ass in domain.GetAssemblies())
			{
				var assAttr = ass.GetCustomAttributes(typeof (CwTestAssembly), true);
				if (assAttr.Length > 0)
				{
					ReflectAssembly(ass);
				}
			}
		}


		private static void ReflectAssembly(Assembly assembly)
		{

			foreach (var type in assembly.GetTypes())
			{
				var classAttr = type.GetCustomAttributes(typeof(CwTestClassAttribute), true);
				if (classAttr.Length > 0)
				{
					AddTestClass(type, classAttr[0] as CwTestClassAttribute);
				}
			}
		}

		private static void AddTestClass(Type testClass, CwTestClassAttribute attr)
		{
			// Each test class gets one instance from its parameterless constructor. The group
			// keeps it as TargetObj, and set-up methods run against it.
			var testClassGroop = new UnitTestGroopItem(Activator.CreateInstance(testClass), testClass)
			{
				TypeAttr = attr,
				Text = testClass.Name
			};
			GroopItem.Children.Add(testClassGroop);

			foreach (var mi in testClass.GetMethods())
			{
				// Only public methods are seen, and a method counts when exactly one
				// CwTestAttribute is found.
				if (mi.GetCustomAttributes(typeof(CwTestAttribute), true).Length == 1)
				{
					var bvUnitTestItem = new UnitTestItem(mi)
					{ 
						Text = mi.Name, 
						DispatcherInvoke = (mi.GetCustomAttributes(typeof(CwDispatcherInvoke), true).Length == 1)
					};
					testClassGroop.Children.Add(bvUnitTestItem);
				}
				// Set-up methods run here during discovery, once per run, not before each test. A
				// method carrying both attributes is listed and also invoked now.
				if (mi.GetCustomAttributes(typeof(CwSetUpAttribute), true).Length == 1)
				{
					mi.Invoke(testClassGroop.TargetObj, null);
				}
			}

			// The settings type must implement ISettingsControl, or the cast throws.
			if (attr.SettingsControlType != null)
			{
				ISettingsControl control = (ISettingsControl)Activator.CreateInstance(attr.SettingsControlType);
				Settings.Add(control);
			}
		}
		#endregion

		#region store data

		static private string FileName
		{
			get { return "UnitTestSettings.xml"; }
		}

		internal static void SaveSettings()
		{
			string fileName = Path.Combine(Directories.directories.LocalUserSettings, FileName);
			var settings = new XmlWriterSettings { Indent = true };
			using (XmlWriter writer = XmlWriter.Create(fileName, settings))
			{
				writer.WriteStartDocument();
				writer.WriteStartElement("unittests");
				writer.WriteElementString("UnitTestBoxPath", TestBoxPath);
				// WriteEndDocument also closes the still-open unittests element.
				writer.WriteEndDocument();
			}
		}

		internal static void LoadSettings()
		{
			string fileName = Path.Combine(Directories.directories.LocalUserSettings, FileName);
			if (!File.Exists(fileName))
				return;

			var xmlDocument = new XmlDocument();
			// With no resolver, Load does not fetch external DTDs or entities.
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(fileName);

			if (xmlDocument.DocumentElement == null)
				return;
			XmlNode testBoxPathNode = xmlDocument.DocumentElement.SelectSingleNode("UnitTestBoxPath");
			if (testBoxPathNode != null)
			{
				// This goes through the static setter, so the loaded path is stored without
				// full-path conversion.
				TestBoxPath = testBoxPathNode.InnerText;
			}
		}



		#endregion

	}
}
