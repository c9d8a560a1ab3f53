/*
 * Discovers test classes in the loaded assemblies by attribute, builds them into a static tree,
 * and runs them either silently for a list of results or in a window. Each Run first clears the
 * shared tree and settings list. It then scans every assembly marked CwTestAssembly, adds one
 * group per CwTestClassAttribute type with a child per CwTest method, and invokes CwSetUp methods
 * during that scan. The tree, settings list, window and TestBoxPath are all static, so the
 * IBvUnitTestService members only forward to them and every instance shares one state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Galmeria.Studio.Settings;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Studio.UnitTest
{
    [CwSingletone(Iface= typeof(IBvUnitTestService))]
    class UnitTest : IBvUnitTestService
    {
        string IBvUnitTestService.TestBoxPath
        {
            get
            {
                return TestBoxPath;
            }
            set
            {
                TestBoxPath = value;
            }
        }

        List<UnitTestResultRecord> IBvUnitTestService.Run(bool silent)
        {
            return Run(silent);
        }

        public static List<ISettingsControl> Settings = new List<ISettingsControl>();

        /// <summary>
        /// Silent mode returns the result report; interactive mode shows the window and returns
        /// null, so callers have to check for null.
        /// </summary>
        public static List<UnitTestResultRecord> Run(bool silent)
        {
            ReflectUnitTest();

            var curTest = new UnitTest();

            if (silent)
            {
                return curTest.RunUnitTestsSilent();
            }

            curTest.RunUnitTests();
            return null;
        }

        public static string TestBoxPath { get; set; }

        private List<UnitTestResultRecord> RunUnitTestsSilent()
        {
            (GroopItem as UnitTestGroopItem).RunUnitTest();

            var report = new List<UnitTestResultRecord>();
            (GroopItem as UnitTestGroopItem).BuildUnitTestResultReport(report);
            return report;
        }

        private void RunUnitTests()
        {
            // Only one window is kept: a second interactive run closes the earlier one before
            // opening a new one bound to the freshly rebuilt tree.
            if(UnitTestWindow != null)
            {
                UnitTestWindow.Close();
            }
            
            UnitTestWindow = new UnitTestWindow();
            UnitTestWindow.Name = "UnitTestWindow";
            UnitTestWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

            UnitTestWindow.SetData(GroopItem);

            UnitTestWindow.Show();
        }

        static UnitTestWindow UnitTestWindow = null;

        private static UnitTestRootItem _groopItem = new UnitTestRootItem();
        public static UnitTestRootItem GroopItem
        {
            get
            {
                return _groopItem;
            }
        }

        private static void ResetUnitTests()
        {
            (GroopItem as ItemComposite).Children.Clear();
            Settings.Clear();
        }

        private static void ReflectUnitTest()
        {
            var domen = AppDomain.CurrentDomain;

            // Clearing first keeps repeated runs from adding each test class again.
            ResetUnitTests();
            foreach (var assembly in domen.GetAssemblies())
            {
                var attrs = assembly.GetCustomAttributes(typeof(CwTestAssembly), true);
                if (attrs.Length>0)
                {
                    ReflectAssembly(assembly);
                }
            }
        }

        private static void ReflectAssembly(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes())
            {
                var attrs = type.GetCustomAttributes(typeof(CwTestClassAttribute), true);
                if (attrs.Length>0)
                {
                    AddTestClass(type, attrs[0] as CwTestClassAttribute);
                }
            }
        }

        private static void AddTestClass(Type testClass, CwTestClassAttribute attr)
        {
            // The test class needs a public parameterless constructor; the single instance made
            // here serves all of its tests and setup methods.
            var item = new UnitTestGroopItem(Activator.CreateInstance(testClass), testClass);
            item.TypeAttr = attr;
            item.Text = testClass.Name;
            (GroopItem as ItemComposite).Children.Add(item);
            foreach (var method in testClass.GetMethods())
            {
                var attrs = method.GetCustomAttributes(typeof(CwTestAttribute), true);
                // Only a method carrying exactly one CwTest attribute becomes a test item.
                if (attrs.Length==1)
                {
                    var child = new UnitTestItem(method);
                    child.Text = method.Name;
                    var linear = method.GetCustomAttributes(typeof(CwDispatcherInvoke), true);
                    if (linear.Length == 1)
                    {
                        child.DispatcherInvoke = true;
                    }                    
                    (item as ItemComposite).Children.Add(child);
                }

                // Setup runs here, once at discovery and in GetMethods order, not before each
                // test; it is invoked with no arguments, so a setup method that takes parameters
                // throws.
                if(method.GetCustomAttributes(typeof(CwSetUpAttribute),true).Length == 1)
                {
                    method.Invoke(item.TargetObj, null);
                }
            }

            // One settings control is created for each test class that names a control type, in
            // discovery order.
            if(attr.SettingsControlType != null)
            {
                var ctrl = (ISettingsControl)Activator.CreateInstance(attr.SettingsControlType);
                Settings.Add(ctrl);
            }
        }
    }

    [CwTestClass(Text="test unit test", Category = "Acad.Toolware")]
    public class TestUnitTest
    {
        [CwTest]
        public void CheckTestFailed()
        {
            // Both assertions are given values that do not meet their checks.
            Assert.IsNotNull(null, "Assert.IsNotNull(null)");
            Assert.True(false, "Assert.True(false)");
        }
    }
}
