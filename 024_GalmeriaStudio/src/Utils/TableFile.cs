using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Galmeria.Reflection;

namespace Galmeria.Studio.Utils
{
    /// <summary>
    /// A list of records kept as an XML table: one Record element per record, one element per
    /// column. The columns are the record type's public properties that carry ColumnInfo (under
    /// its Name), or all its public read-write properties when none does. Values are written as
    /// Converter writes them.
    /// </summary>
    public static class TableFile
    {
        private const string TableElement = "Table";
        private const string RecordElement = "Record";

        private static List<KeyValuePair<string, PropertyInfo>> GetColumns(Type recordType)
        {
            var properties = recordType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0).ToList();
            var columns = new List<KeyValuePair<string, PropertyInfo>>();
            foreach (var property in properties)
            {
                var info = (ColumnInfo)Attribute.GetCustomAttribute(property, typeof(ColumnInfo), true);
                if (info != null)
                    columns.Add(new KeyValuePair<string, PropertyInfo>(info.Name as string ?? property.Name, property));
            }
            if (columns.Count == 0)
                columns.AddRange(properties.Select(p => new KeyValuePair<string, PropertyInfo>(p.Name, p)));
            return columns;
        }

        /// <summary>The records of the file, each a new object of the record type.</summary>
        public static IList Open(Type recordType, string fileName)
        {
            var columns = GetColumns(recordType);
            var document = new XmlDocument();
            document.Load(fileName);
            var list = new ArrayList();
            if (document.DocumentElement == null)
                return list;
            foreach (XmlElement recordElement in document.DocumentElement.GetElementsByTagName(RecordElement))
            {
                var record = Activator.CreateInstance(recordType, true);
                foreach (var column in columns)
                {
                    var valueElement = recordElement[XmlConvert.EncodeLocalName(column.Key)];
                    if (valueElement == null)
                        continue;
                    column.Value.SetValue(record, Converter.ToObject(valueElement.InnerText, column.Value.PropertyType), null);
                }
                list.Add(record);
            }
            return list;
        }

        public static void Save(Type recordType, IList records, string fileName)
        {
            var columns = GetColumns(recordType);
            var document = new XmlDocument();
            var table = document.CreateElement(TableElement);
            table.SetAttribute("Type", recordType.FullName);
            document.AppendChild(table);
            foreach (var record in records)
            {
                var recordElement = document.CreateElement(RecordElement);
                foreach (var column in columns)
                {
                    var valueElement = document.CreateElement(XmlConvert.EncodeLocalName(column.Key));
                    valueElement.InnerText = Converter.ToString(column.Value.GetValue(record, null)) ?? string.Empty;
                    recordElement.AppendChild(valueElement);
                }
                table.AppendChild(recordElement);
            }
            var directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            document.Save(fileName);
        }
    }
}
