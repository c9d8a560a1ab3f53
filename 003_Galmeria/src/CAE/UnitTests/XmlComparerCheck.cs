/*
 * Tests that XmlComparer treats two files as equal when they differ only in the order of elements
 * and attributes. It reports which comparison method the comparer picked, writes two temporary XML
 * files with the same content in opposite orders, and asserts the comparison returns Equal.
 */
using System;
using System.Linq;
using Galmeria.CAE.AutoTest;
using System.Xml;
using Galmeria.AutoTest;
using Galmeria.Studio.UnitTest;

namespace Galmeria.CAE.UnitTests
{
    [CwTestClass]
    public class XmlComparerCheck
    {
        [CwTest]
        public void CheckComparer()
        {
            XmlComparer comparer = new XmlComparer();
            // Only informs; the result does not change the pass or fail outcome.
            if (comparer.ComparerMethod == XmlComparer.XmlComparerMethod.XmlDiff)
                Assert.Message(new TestMessage("XmlDiffPath assembly loaded", TestMessageType.InfoExt));
            else
                Assert.Message(new TestMessage("XmlDiffPath assembly not loaded", TestMessageType.InfoExt));

            XmlDocument xmlDocFist = new XmlDocument();
            XmlElement rootElement = xmlDocFist.CreateElement("rootElement");
            xmlDocFist.AppendChild(rootElement);
            // Builds ChildElement0 to ChildElement9, each with Attribute0, Attribute1 and
            // Attribute2 holding "0", "1" and "2".
            for (int i = 0; i < 10; i++)
            {
                XmlElement element = xmlDocFist.CreateElement("ChildElement" + i);
                for (int j = 0; j < 3; j++)
                    SetAttribute(xmlDocFist, element, j.ToString());
                rootElement.AppendChild(element);
             }
            string path1 = System.IO.Path.GetTempFileName();
            xmlDocFist.Save(path1);


            XmlDocument xmlDocSecond = new XmlDocument();
            XmlElement secondRootElement = xmlDocSecond.CreateElement("rootElement");
            xmlDocSecond.AppendChild(secondRootElement);
            // Same content with both loops reversed: ChildElement9 comes first and attributes are
            // added as Attribute2, Attribute1, Attribute0.
            for (int i = 9; i >= 0; i--)
            {
                XmlElement element = xmlDocSecond.CreateElement("ChildElement" + i);
                for (int j = 2; j >= 0; j--)
                    SetAttribute(xmlDocSecond, element, j.ToString());
                secondRootElement.AppendChild(element);
            }
            string path2 = System.IO.Path.GetTempFileName();
            xmlDocSecond.Save(path2);

            Assert.True(comparer.CompareXml(path1, path2) == ProjectTestResults.Equal, "Files are different");
        }

        /// <summary>
        /// Adds an attribute named "Attribute" plus val that holds val, so val "1" gives
        /// Attribute1="1".
        /// </summary>
        private void SetAttribute(XmlDocument xmlDocument, XmlNode element, string val)
        {
            var attribute = xmlDocument.CreateAttribute("Attribute"+val);
            attribute.Value = val;
            element.Attributes.Append(attribute);
        }        
    }
}
