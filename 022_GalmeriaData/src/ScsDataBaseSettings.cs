/*
 * Reads and writes the database list kept in DbConfig.cfg inside the database manager's folder.
 * Load replaces the contents of the module-wide DbModule.DbSetting.DbComposite with one record per
 * Db element. Save writes the given records back as Db elements under a dbconfig root. Both
 * methods log errors and swallow them.
 */
using System;
using System.IO;
using System.Xml;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Utils;
using Galmeria.Studio.DataBase;

namespace Galmeria.Data
{
    public class ScsDataBaseSettings : CwComponent
    {
        public const string DB_CONFIG = "DbConfig.cfg";

        [NotCheckedFieldOrPropCwComponent]
        private readonly DbComposite _dbComposite = new DbComposite();
        
        public void Load()
        { 
            // The list is cleared before the try block, so a missing or broken file leaves it
            // empty or partly filled.
            DbModule.DbSetting.DbComposite.Clear();

            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, the loader does not fetch external resources such as DTDs.
                doc.XmlResolver = null;
                doc.Load(ConfigDbFileName);
                XmlElement root = doc.DocumentElement;
                // The root element's name is not checked; only its direct Db children are read.
                XmlNodeList dbs = root.SelectNodes("Db");

                foreach (XmlElement db in dbs)
                {
                    DataBaseInfoRecord info = new DataBaseInfoRecord();
                    
                    info.DbName = db.GetAttribute("DbName");
                    info.DbFile = db.GetAttribute("DbFile");
                    info.DbDescription = db.GetAttribute("DbDescription");
                    
                    string strIsLocal = db.GetAttribute("IsLocal");
                    // Only the exact text "False" marks a remote database. Any other value,
                    // including a missing attribute, which reads as an empty string, is treated as
                    // local.
                    if (strIsLocal == "False")
                    {
                        info.IsLocal = false;
                    }
                    else
                    {
                        // Local files are relative to the database folder. For example, DbFolder
                        // C:\Db and DbFile main.db give C:\Db\main.db, while an already rooted
                        // DbFile is kept as is by Path.Combine.
                        info.DbFile = Path.Combine(DbModule.DataBaseManagerSrv.DbFolder, info.DbFile);
                        info.IsLocal = true;
                    }
                    
                    DbModule.DbSetting.DbComposite.Add(info);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }

        internal void Save(System.Collections.Generic.IList<DataBaseInfoRecord> infoList)
        {
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                // The file is written in code page 1251.
                settings.Encoding = System.Text.Encoding.GetEncoding(1251);
                
                using (XmlWriter writer = XmlWriter.Create(ConfigDbFileName, settings))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("dbconfig");

                    foreach (DataBaseInfoRecord info in infoList) 
                    {
                        writer.WriteStartElement("Db");

                        writer.WriteAttributeString("DbName", info.DbName);
                        string dbFile;
                        // Local entries store PathProp and remote entries store DbFile unchanged.
                        if (info.IsLocal)
                            dbFile = info.PathProp;
                        else
                            dbFile = info.DbFile;
                        writer.WriteAttributeString("DbFile", dbFile);
                        writer.WriteAttributeString("DbDescription", info.DbDescription);
                        string strIsLocal = info.IsLocal ? "True" : "False";
                        writer.WriteAttributeString("IsLocal", strIsLocal);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }

        internal DbComposite DbComposite
        {
            get
            {
                // A separate instance; Load fills DbModule.DbSetting.DbComposite, not this field.
                return _dbComposite;
            }
        }

        private string ConfigDbFileName
        {
            get
            {
                // Recomputed on each use, so it follows the current DbFolder.
                return Path.Combine(DbModule.DataBaseManagerSrv.DbFolder, DB_CONFIG);
            }
        }
    }
}
