/*
 * Saves and loads report documents along with a configuration file kept beside each report, with
 * the same base name and a .cfg extension. Loading makes a fresh report of the stored type, reads
 * the report, and then reads the config if it exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Utils;

namespace Galmeria.CAE
{
    /// <summary>
    /// The type given to the constructor decides which report DocReportCreator makes on load.
    /// </summary>
    public class DocReportSerializer : IObjectSerializer
    {
        private Type _Type;
        public DocReportSerializer(Type type)
        {
            _Type = type;
        }

        #region IObjectSerializer Members

        public void Serialize(string fileName, object item)
        {
            ReportDocument objReport = item as ReportDocument;
            objReport.Save(fileName);
            SaveConfig(fileName, objReport);
        }

        public object Deserialize(string fileName)
        {
            DocReportCreator creator = new DocReportCreator(_Type);
            ReportDocument rd = creator.Create() as ReportDocument;
            rd.Load(fileName);
            LoadConfig(fileName, rd);
            return rd;
        }

        /// <summary>
        /// The variable named directory holds a file path: for "Report.rep" it becomes "Report.cfg"
        /// in the same folder. The config item's runtime type is used to write it, and LoadConfig
        /// reads with that same type.
        /// </summary>
        private static void SaveConfig(string fileName, ReportDocument reportDocument)
        {
            IList lst = new List<object>();
            lst.Add(reportDocument.ConfigItem);


            string directory = Path.GetDirectoryName(fileName);
            directory = Path.Combine(directory, Path.GetFileNameWithoutExtension(fileName));
            directory += ".cfg";

            TableFile.Save(reportDocument.ConfigItem.GetType(), lst, directory);
        }

        /// <summary>
        /// A missing, empty or unreadable .cfg leaves the report's own config item in place.
        /// Otherwise, the first entry that is a Config replaces it.
        /// </summary>
        private static void LoadConfig(string fileName, ReportDocument reportDocument)
        {
            string directory = Path.GetDirectoryName(fileName);
            directory = Path.Combine(directory, Path.GetFileNameWithoutExtension(fileName));
            directory += ".cfg";
            if (File.Exists(directory))
            {
                try
                {
                    IList lst = TableFile.Open(reportDocument.ConfigItem.GetType(), directory);
                    if (lst.Count == 0)
                    {
                        return;
                    }
                    foreach (object o in lst)
                    {
                        if (o is Config)
                        {
                            reportDocument.ConfigItem = (Config)o;
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
        }


        #endregion
    }

    /// <summary>
    /// Passes typeof(T) to the base constructor.
    /// </summary>
    public class DocReportSerializer<T> : DocReportSerializer where T : class
    {
        public DocReportSerializer()
            : base(typeof(T))
        {
        }
    }
}
