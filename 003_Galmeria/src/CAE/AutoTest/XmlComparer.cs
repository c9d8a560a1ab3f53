/*
 * Compares two XML files and reports Equal, Different or Exception. The constructor tries to load
 * the XmlDiffPatch assembly by reflection and build an XmlDiff set to ignore child order. If any
 * step of that fails, it falls back to a direct node-by-node walk of both files. CompareXml picks
 * the path from the two cached reflection fields, and any exception during a comparison becomes
 * ProjectTestResults.Exception.
 */
using System;
using System.Reflection;
using System.Xml;
using Galmeria.AutoTest;

namespace Galmeria.CAE.AutoTest
{
    /// <summary>
    /// Класс сравнивает два xml файла
    /// </summary>
    public class XmlComparer
    {
        /// <summary>
        /// Null unless the reflected XmlDiff could be created; together with the next field it
        /// decides which comparison CompareXml runs.
        /// </summary>
        private object _xmlDiffInstance;
        private MethodInfo _xmlDiffCompareMethodInfo;

        public XmlComparer()
        {
            // A failure while loading the assembly, finding the types or parsing the enum lands in
            // the catch, which clears both fields so the direct comparison is used.
            try
            {
                var xmlDiffAsm = Assembly.Load("XmlDiffPatch, Version=1.0.8.28, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
                var xmlDiffType = xmlDiffAsm.GetType("Microsoft.XmlDiffPatch.XmlDiff");;
                var xmlDiffRltType = xmlDiffAsm.GetType("Microsoft.XmlDiffPatch.XmlDiffOptions");
                var ingoreChildOrderFlag = Enum.Parse(xmlDiffRltType, "IgnoreChildOrder");

                // The flag is the sole constructor argument, so elements whose children differ
                // only in order compare as equal on this path.
                _xmlDiffInstance = Activator.CreateInstance(xmlDiffType, ingoreChildOrderFlag);
                // Only the Compare overload taking two XmlReader arguments is looked up; GetMethod
                // gives null if it is absent, which the next check turns into direct mode.
                _xmlDiffCompareMethodInfo = xmlDiffType.GetMethod("Compare", new[] { typeof(XmlReader), typeof(XmlReader) });

                if ((_xmlDiffInstance != null) && (_xmlDiffCompareMethodInfo != null))
                {
                    ComparerMethod = XmlComparerMethod.XmlDiff;
                }
                else
                {
                    ComparerMethod = XmlComparerMethod.Direct;
                }
            }
            catch (Exception)
            {
                _xmlDiffInstance = null;
                _xmlDiffCompareMethodInfo = null;
                ComparerMethod = XmlComparerMethod.Direct;
            }
        }
            
        /// <summary>
        /// Сравниваем ХМЛ файлы
        /// </summary>
        /// <param name="path1">Путь до первого XML файла</param>
        /// <param name="path2">Путь до второго XML файла</param>
        /// <returns>Возвращает результат сравнения</returns>
        public ProjectTestResults CompareXml(string path1, string path2)
        {
            // A missing file, malformed XML or an exception thrown inside the reflected Compare,
            // which Invoke wraps, is reported as Exception rather than Different.
            try
            {
                if ((_xmlDiffInstance != null) && (_xmlDiffCompareMethodInfo != null))
                {
                    return CompareXmlWithXmlDiff(path1, path2);
                }
                else
                {
                    return CompareXmlDirect(path1, path2);
                }
            }
            catch
            {
                return ProjectTestResults.Exception;
            }
        }

        private ProjectTestResults CompareXmlWithXmlDiff(string path1, string path2)
        {
            using (var reader1 = XmlReader.Create(path1))
            {
                using (var reader2 = XmlReader.Create(path2))
                {
                    // The boxed bool from Compare is true when no differences are found under the
                    // configured options.
                    var result = (bool)_xmlDiffCompareMethodInfo.Invoke(_xmlDiffInstance, 
                        new object[] { reader1, reader2 });
                    if (result)
                    {
                        return ProjectTestResults.Equal;
                    }
                }
            }
            return ProjectTestResults.Different;
        }

        private ProjectTestResults CompareXmlDirect(string path1, string path2)
        {
            // Starts as Equal and switches to Different at the first mismatch; reaching the end of
            // both files together leaves it Equal.
            ProjectTestResults res = ProjectTestResults.Equal;
            using (var reader1 = XmlReader.Create(path1))
            {
                using (var reader2 = XmlReader.Create(path2))
                {
                    while (true)
                    {
                        // Both readers advance one node per pass, so if one file runs out of nodes
                        // first the Read results differ.
                        var b1 = reader1.Read();
                        var b2 = reader2.Read();
                        if (b1 != b2)
                        {
                            res = ProjectTestResults.Different;
                            break;
                        }
                        if (!b1)
                        {
                            break;
                        }

                        // Nodes are matched strictly in document order, so unlike the XmlDiff
                        // path, reordered children or differing whitespace nodes count as
                        // differences.
                        if (reader2.NodeType != reader1.NodeType)
                        {
                            res = ProjectTestResults.Different;
                            break;
                        }
                        if (reader2.Name != reader1.Name)
                        {
                            res = ProjectTestResults.Different;
                            break;
                        }
                        if (reader2.ValueType != reader1.ValueType)
                        {
                            res = ProjectTestResults.Different;
                            break;
                        }
                        if (reader2.Value != reader1.Value)
                        {
                            res = ProjectTestResults.Different;
                            break;
                        }
                        if (reader2.HasAttributes != reader1.HasAttributes)
                        {
                            res = ProjectTestResults.Different;
                            break;
                        }

                        if (reader2.HasAttributes)
                        {
                            if (reader2.AttributeCount != reader1.AttributeCount)
                            {
                                res = ProjectTestResults.Different;
                                break;
                            }

                            // Attributes are matched by index and only their values are compared,
                            // so the same attributes in another order differ.
                            for (int i = 0; i < reader2.AttributeCount; ++i)
                            {
                                if (reader2.GetAttribute(i) != reader1.GetAttribute(i))
                                {
                                    res = ProjectTestResults.Different;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return res;
        }

        public enum XmlComparerMethod
        {
            XmlDiff,
            Direct,
        }

        /// <summary>
        /// CompareXml decides from the two fields, not from this property, so setting it does not
        /// switch the comparison.
        /// </summary>
        public XmlComparerMethod ComparerMethod { get; set; }
    }
}
