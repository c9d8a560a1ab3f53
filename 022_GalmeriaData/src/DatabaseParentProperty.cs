/*
 * Runs as a test over every data domain's assembly, checking each property that carries
 * DataFieldParentAttribute on a type marked with DataTypeAttribute. Such a property passes only
 * when all its accessors are virtual and it reads null on a freshly created instance. Checks
 * continue after a failure so every problem is reported as an error message, passing properties
 * are counted and reported, and the test asserts once at the end.
 */
using System;
using Galmeria.Studio;
using System.Windows;
using System.Data;
using System.Data.SqlClient;

using Galmeria.Studio.UnitTest;

namespace Galmeria.Data
{
    public class DatabaseParentProperty
    {
        private int _numOfSuccessFields;

        [CwTest]
        public void CheckParentFields()
        {
            // Reset per run so the reported count covers only this run.
            _numOfSuccessFields = 0;
            bool result = true;
            foreach (IDataDomain itemDataDomain in AddIn.DataBase.DataDomains)
            {
                if (!TestAssembly(itemDataDomain.DataAssembly.Assembly))
                    result = false;
            }
            Assert.Message(new TestMessage(string.Format("Число корректных полей: {0}", _numOfSuccessFields), TestMessageType.InfoExt));
            Assert.True(result);
        }

        private bool TestAssembly(System.Reflection.Assembly assembly)
        {
            bool result = true;
            // Both attribute lookups pass true, so attributes inherited from base types also
            // count.
            foreach (Type item in assembly.GetTypes())
            {
                object[] attrs = item.GetCustomAttributes(typeof (DataTypeAttribute), true);
                if (attrs.Length > 0)
                {
                    foreach (System.Reflection.PropertyInfo item1 in item.GetProperties())
                    {
                        object[] attrs1 = item1.GetCustomAttributes(typeof (DataFieldParentAttribute), true);
                        if (attrs1.Length > 0)
                        {
                            if (!CheckFieldParent(assembly, item, item1))
                                result = false;
                        }
                    }                    
                }
            }
            return result;
        }

        private bool CheckFieldParent(System.Reflection.Assembly assembly, Type type, System.Reflection.PropertyInfo property)
        {
            bool result = true;
            // Checks getter and setter alike; GetAccessors without arguments returns only public
            // accessors.
            foreach (System.Reflection.MethodInfo item in property.GetAccessors())
            {
                if (!CheckAccessor(assembly, type, item))
                    result = false;
            }
            // Runs even if an accessor failed, so both kinds of failure appear in the messages.
            if (!CheckNew(assembly, type, property))
            {
                Assert.Message(new TestMessage(string.Format("FAIL [NEW]: Property: {1}::{2} (assembly: {0})", assembly, type, property), TestMessageType.Error));
                result = false;
            }
            if (result)
            {
                Assert.Message(new TestMessage(string.Format("OK: Property: {1}::{2} (assembly: {0})", assembly, type, property), TestMessageType.InfoExt));
                _numOfSuccessFields++;
            }
            return result;
        }

        private bool CheckNew(System.Reflection.Assembly assembly, Type type, System.Reflection.PropertyInfo property)
        {
            object instance;
            // Creates the instance by full type name through the default constructor, so each
            // checked type needs a public parameterless one.
            instance = type.Assembly.CreateInstance(type.FullName);
            object value = property.GetValue(instance, null);
            // Any non-null value right after construction counts as a failure.
            return (value == null);
        }

        private bool CheckAccessor(System.Reflection.Assembly assembly, Type type, System.Reflection.MethodInfo methodInfo)
        {
            if (!methodInfo.IsVirtual)
            {
                Assert.Message(new TestMessage(string.Format("FAIL [VIRTUAL]: Property: {1}::{2} (assembly: {0})", assembly, type, methodInfo), TestMessageType.Error));
                return false;
            }
            return true;
        }
    }
}
