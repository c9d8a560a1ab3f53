/*
 * Checks type version numbering across all assemblies loaded in the current AppDomain. A type that
 * carries UgoTypeAttribute, looked up with inherit set, and exposes a public int field named
 * version must match the attribute's Version. It must also not be below its base class's version
 * field. Each failure is reported as an error message, and the test fails at the end through
 * Assert.True.
 */
using System;
using System.Text;
using System.Reflection;
using Galmeria.Studio.UnitTest;

namespace Galmeria.Acad.Module.Tests
{
    [CwTestClass]
    public class TestUgoVersion
    {
        [CwTest]
        public void CheckUgoVersions()
        {
            int checkedTypes = 0;
            bool fullSuccess = true;

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    checkedTypes = ProcessAssembly(assembly, checkedTypes, ref fullSuccess);
                }
                catch (ReflectionTypeLoadException e)
                {
                    var sb = new StringBuilder();
                    sb.AppendLine(e.Message);
                    foreach (var iex in e.LoaderExceptions)
                    {
                        sb.AppendLine("--------LoaderException:---------");
                        sb.AppendLine(iex.ToString());
                    }
                    throw new Exception(sb.ToString());
                }
            }

            Galmeria.Studio.UnitTest.Assert.Message(new TestMessage(
                string.Format("\nПроверено {0} типов\n", checkedTypes), TestMessageType.InfoExt));
            Galmeria.Studio.UnitTest.Assert.True(fullSuccess);
        }

        private int ProcessAssembly(Assembly assembly, int checkedTypes, ref bool fullSuccess)
        {
            foreach (Type type in assembly.GetTypes())
            {
                bool checkIsSuccess = true;

                var atts = type.GetCustomAttributes(typeof(UgoTypeAttribute), true);

                if (atts.Length > 0)
                {
                    var att = atts[0] as UgoTypeAttribute;

                    int attVersion = att.Version;
                    // Type.GetField without binding flags does not return static fields of base
                    // classes, so a type that inherits its version constant without declaring its
                    // own is skipped.
                    var fiTypeVersion = type.GetField("version");

                    if (fiTypeVersion != null && fiTypeVersion.FieldType == typeof(int))
                    {
                        int typeVersion = (int)fiTypeVersion.GetValue(null);
                        if (typeVersion != attVersion)
                        {
                            Galmeria.Studio.UnitTest.Assert.Message(new TestMessage(
                                string.Format("{0}: Не совпадают версии в типе и в атрибуте", type.FullName),
                                TestMessageType.Error));
                            checkIsSuccess = false;
                        }

                        // Example: a type at version 3 under a base at version 4 fails, while 4
                        // under 3 passes. Only types whose base also has an int version field are
                        // counted in checkedTypes.
                        Type baseType = type.BaseType;

                        if (baseType != null)
                        {
                            var baseFiTypeVersion = baseType.GetField("version");
                            if (baseFiTypeVersion != null && baseFiTypeVersion.FieldType == typeof(int))
                            {
                                int baseTypeVersion = (int)baseFiTypeVersion.GetValue(null);
                                if (typeVersion < baseTypeVersion)
                                {
                                    Galmeria.Studio.UnitTest.Assert.Message(new TestMessage(
                                        string.Format("{0}: Версия выше версии в базовом классе", type.FullName),
                                        TestMessageType.Error));
                                    checkIsSuccess = false;
                                }
                                checkedTypes++;
                            }
                        }

                        // fullSuccess is shared across all assemblies by ref, so one failing type
                        // fails the whole test while the remaining types are still checked.
                        if (!checkIsSuccess)
                        {
                            fullSuccess = false;
                        }
                    }
                }
            }

            return checkedTypes;
        }
    }
}
