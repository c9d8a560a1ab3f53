/*
 * Acts as the root tree node that holds one data domain per data assembly of the model, with each
 * domain holding data sources. It also keeps the list of open sources in an XML config file so
 * they can be reopened. The constructor fills the domains from DataModel.DataAssemblies.
 * AddDataSource puts a source in the domain with the same assembly, or reuses a source already
 * open under the same path, ignoring case. Save writes each source's text, path and assembly name
 * to DataBase.config under ConfigPathDir. Open reads them back, opens each source through its
 * assembly and passes it to AddDataSource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    class DataBase : ItemComposite, IDataBase
    {
        /// <summary>
        /// Static, so every instance shares it. While it is empty, ConfigPath has no directory part
        /// and Save writes nothing.
        /// </summary>
        private static string _configPathDir = "";
        private string _configPath = string.Empty;
        private DataModel _dataModel;
        private ObservableCollection<IDataSource> _externalSources = new ObservableCollection<IDataSource>();
        /// <summary>
        /// These two fields hold the sources picked on each side of the export dialog. The dialog
        /// preselects them the next time it is shown.
        /// </summary>
        private IDataSource _lastSelectedExportSourceLeft;
        private IDataSource _lastSelectedExportSourceRight;
        private IDataDomain _lastSelectedDataDomain;

        /// <summary>
        /// Adds a menu item after the base items, whatever isReadOnly is. The item saves every data
        /// source of every domain through SaveAllDataSources.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> items = base.GetMenuItems(isReadOnly);

            ContextMenuCommandItem saveHandler = new ContextMenuCommandItem("Сохранить все базы");
            saveHandler.ClickDelegate = delegate(MenuItemClickEventArgs eventArgs) { SaveAllDataSources(); };
            saveHandler.Image = Galmeria.Platform.Images.DB_Save;
            items.Add(saveHandler);

            return items;
        }

        /// <summary>
        /// Children is a DataDomainCollection, and both DataDomains properties cast back to it with
        /// as. With another collection type those properties would return null.
        /// </summary>
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new DataDomainCollection(this);
        }

        /// <summary>
        /// CreateDomains reads _dataModel, so it must run after the field is set.
        /// </summary>
        public DataBase(DataModel dataModel)
        {
            _dataModel = dataModel;
            Text = "База данных";
            Image = Galmeria.Platform.Images.Root;
            CreateDomains();
        }

        private void CreateDomains()
        {
            foreach (IDataAssembly assembly in _dataModel.DataAssemblies)
            {
                Children.Add(new DataDomain(assembly));
            }
        }

        IDataDomainCollection IDataBase.DataDomains
        {
            get { return Children as IDataDomainCollection; }
        }

        IDataModel IDataBase.DataModel
        {
            get { return _dataModel; }
        }

        public DataDomainCollection DataDomains
        {
            get { return Children as DataDomainCollection; }
        }

        public DataModel DataModel
        {
            get { return _dataModel; }
        }

        public void AcceptChanges()
        {
            foreach (DataDomain domain in DataDomains)
            {
                foreach (DataSource source in domain.DataSources)
                {
                    source.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Returns null when the source has no assembly. If a domain with that assembly exists and
        /// some source in any domain already has the same path (ignoring case), that source is
        /// returned and the new one is not added. A null or empty path never matches, so such a
        /// source is always added. With no matching domain, a new DataDomain is created for the
        /// assembly and appended, without the path check.
        /// </summary>
        public IDataSource AddDataSource(IDataSource dataSource)
        {
            if (dataSource.DataAssembly == null)
            {
                return null;
            }
            foreach (IDataDomain domain in DataDomains)
            {
                if (domain.DataAssembly == dataSource.DataAssembly)
                {
                    IDataSource db =  FindSourceByFileName(dataSource.Path);
                    
                    if (db == null)
                    {
                        domain.DataSources.Add(dataSource);
                        return dataSource;
                    }
                    return db;
                }
            }

            IDataDomain dataDomain = new DataDomain(dataSource.DataAssembly);
            dataDomain.DataSources.Add(dataSource);
            DataDomains.Add(dataDomain as DataDomain);
            return dataSource;
        }

        /// <summary>
        /// Compares paths exactly and with case, unlike FindSourceByFileName.
        /// </summary>
        bool IsDataBaseLoaded(string path)
        {
            foreach (DataDomain domain in DataDomains)
            {
                foreach (DataSource source in domain.DataSources)
                {
                    if (source.Path == path)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes only which sources are open, not their data; SaveAllDataSources saves the data.
        /// Creates the directory when it is missing. XmlWriter.Create replaces any existing file in
        /// full.
        /// </summary>
        public void Save()
        {
            
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;

            string dirName = Path.GetDirectoryName(ConfigPath);
            if (string.IsNullOrEmpty(dirName))
            {
                return;
            }

            if (Directory.Exists(dirName) == false)
            {
                Directory.CreateDirectory(dirName);
            }
            XmlWriter writer = XmlWriter.Create(ConfigPath, settings);
            Serialize(writer);
            writer.Close();
        }

        /// <summary>
        /// Layout: a DataBase root with Name and Text, then one element per source named after the
        /// source's Name, with Text, Path and DataAssemblyName attributes. The source's Name must
        /// be a valid XML name or the writer throws. Deserialize reads only the attributes, not the
        /// element name.
        /// </summary>
        void Serialize(XmlWriter writer)
        {
            writer.WriteStartElement("DataBase");
            writer.WriteAttributeString("Name", Name);
            writer.WriteAttributeString("Text", Text);
            foreach (DataDomain domain in DataDomains)
            {
                foreach (DataSource source in domain.DataSources)
                {
                    writer.WriteStartElement(source.Name);
                    writer.WriteAttributeString("Text", source.Text);
                    writer.WriteAttributeString("Path", source.Path);
                    writer.WriteAttributeString("DataAssemblyName", source.DataAssembly.Name);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// A missing config file means there is nothing to load, and it is not an error.
        /// </summary>
        public void Open()
        {
            if (File.Exists(ConfigPath) == false)
            {
                return;
            }
            XmlReader reader = XmlReader.Create(ConfigPath);
            Deserialize(reader);
            reader.Close();
        }

        /// <summary>
        /// Example: with ConfigPathDir set to cfg this gives cfg\DataBase.config. With it empty,
        /// the path is just the file name.
        /// </summary>
        string ConfigPath 
        {
            get { return Path.Combine(ConfigPathDir, "DataBase.config"); }
        }

        public static string ConfigPathDir
        {
            get { return _configPathDir; }
            set { _configPathDir = value; }
        }

        /// <summary>
        /// A bad file or a source that fails to open ends the load with its exception, which goes
        /// on to the caller; whatever was added before it is kept.
        /// </summary>
        void Deserialize(XmlReader reader)
        {
            if (reader == null)
            {
                return;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(reader);
                XmlElement root = document.DocumentElement;
                // A root with any other name leaves the tree, Name and Text unchanged.
                if (root.Name != "DataBase")
                {
                    return;
                }
                Name = root.GetAttribute("Name");
                Text = root.GetAttribute("Text");
                // Casting each child to XmlElement means a comment or text node in the root
                // throws, which ends the whole load there.
                foreach (XmlElement source in root)
                {
                    string text = source.GetAttribute("Text");
                    string path = source.GetAttribute("Path");
                    string assemblyName = source.GetAttribute("DataAssemblyName");
                    // Only assemblies already present as domains are found. A source whose
                    // assembly name matches none of them is skipped without notice.
                    IDataAssembly dataAssembly = GetDataAssembly(assemblyName);
                    if (dataAssembly != null)
                    {
                        IDataSource dataSource = dataAssembly.CreateSource();
                        // The source is opened before AddDataSource, so its path is known for the
                        // duplicate check. A source already loaded under that path is still opened
                        // here, then dropped in favour of the existing one.
                        dataSource.Open(path);
                        dataSource.Text = text;
                        AddDataSource(dataSource);
                    }
                }
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Matches on the short Name written to the config, not on the full assembly name.
        /// </summary>
        IDataAssembly GetDataAssembly(string assemblyName)
        {
            foreach (IDataDomain domain in DataDomains)
            {
                if(domain.DataAssembly.Name == assemblyName)
                {
                    return domain.DataAssembly;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares paths after ToLower on both sides and skips sources with no path. Returns the
        /// first match in domain order. Returns null when fileName is null or empty or nothing
        /// matches.
        /// </summary>
        public IDataSource FindSourceByFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            foreach (IDataDomain domain in DataDomains)
            {
                foreach (IDataSource source in domain.DataSources)
                {
                    if (!string.IsNullOrEmpty(source.Path) && source.Path.ToLower() == fileName.ToLower())
                    {
                        return source;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares against the reflected assembly's FullName, which includes its version. Returns
        /// an empty array when no source matches.
        /// </summary>
        public IDataSource[] GetSources(System.Reflection.Assembly assembly)
        {
            List<IDataSource> list = new List<IDataSource>();
            foreach (IDataDomain domain in DataDomains)
            {
                foreach (IDataSource source in domain.DataSources)
                {
                    if (source.DataAssembly.AssemblyName == assembly.FullName)
                    {
                        list.Add(source);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Uses the same FullName match as GetSources. Returns null when no domain's assembly
        /// matches.
        /// </summary>
        public IDataAssembly GetDataAssembly(System.Reflection.Assembly assembly)
        {
            foreach (DataDomain domain in DataDomains)
            {
                if (domain.DataAssembly.AssemblyName == assembly.FullName)
                {
                    return domain.DataAssembly;
                }
            }
            return null;
        }

        /// <summary>
        /// This overload discards the list of exported objects.
        /// </summary>
        public void ExportFromExternal(IList<IDataSource> destination)
        {
            ExportFromExternal(destination, null);
        }

        public List<IDataObject> ExportFromExternal(IDataSource destination)
        {
            return ExportFromExternal(new List<IDataSource>{destination}, null);
        }

        /// <summary>
        /// Returns an empty list without showing anything when destSources is null or
        /// ExternalSources is empty. Otherwise it shows the export dialog modally, with external
        /// sources on the left and destinations on the right. When dataType is given, the dialog is
        /// limited to that one type. The result is whatever the dialog reports as exported. The
        /// chosen sources are stored after the dialog closes, however it was closed.
        /// </summary>
        public List<IDataObject> ExportFromExternal(IList<IDataSource> destSources, IDataType dataType)
        {
            List<IDataObject> result = new List<IDataObject>();

            if (destSources == null)
            {
                return result;
            }

            if (_externalSources.Count == 0)
            {
                return result;
            }

            Galmeria.Data.Forms.WPF.ExportingForm form = new Galmeria.Data.Forms.WPF.ExportingForm();
            if (dataType != null)
            {
                form.Types = new Galmeria.Reflection.IItemType[] { dataType };
            }

            form.LeftDataSources = ExternalSources;
            form.RightDataSources = destSources;
            form.SelectedLeftSource = _lastSelectedExportSourceLeft;
            form.SelectedRightSource = _lastSelectedExportSourceRight;
            // Re-reads the left explorer's sources each time its tree raises AfterDbManager.
            form.LeftExportExplorer.TreeControl.AfterDbManager += delegate (object sender, EventArgs e)
            {
                form.LeftExportExplorer.RefreshSources();
            };
            form.ShowDialog();
            result = form.Exported;
            _lastSelectedExportSourceLeft = form.SelectedLeftSource;
            _lastSelectedExportSourceRight = form.SelectedRightSource;
            return result;
        }

        public ObservableCollection<IDataSource> ExternalSources
        {
            get { return _externalSources; }
        }

        /// <summary>
        /// Throws with the type's full name when the typed-source lookup gives null. The two Excel
        /// getters below return null instead.
        /// </summary>
        public Studio.IImportExportLog ExportFromExcelRows(IDataSource dataSource, Type type, List<Galmeria.Utils.IRow> rows)
        {
            IDataTypedSource src = dataSource.DataTypedSources[type];
            if (src == null)
            {
                throw new Exception(string.Format("Не возможно найти таблицу по типу. Тип: {0}", type.FullName));
            }

            return src.ImportFromExcelRows(rows);
        }

        public List<Galmeria.Utils.IRow> GetExcelHeaders(IDataSource dataSource, Type type)
        {
            IDataTypedSource src = dataSource.DataTypedSources[type];
            if (src == null)
            {
                return null;
            }
            return src.DataType.GetExcelHeader();
        }

        public List<Galmeria.Utils.IRow> GetExcelRows(IDataSource dataSource, Type type)
        {
            IDataTypedSource src = dataSource.DataTypedSources[type];
            if (src == null)
            {
                return null;
            }
            return src.GetExcelRows();
        }

        /// <summary>
        /// Saves sources one at a time in domain order, so an exception from one source stops the
        /// rest.
        /// </summary>
        public void SaveAllDataSources()
        {
            foreach (DataDomain dom in DataDomains)
            {
                foreach (DataSource dataSource in dom.DataSources)
                {
                    dataSource.Save();
                }
            }
        }

        public IDataDomain LastSelectedDataDomain
        {
            get { return _lastSelectedDataDomain; }
            set { _lastSelectedDataDomain = value; }
        }

        /// <summary>
        /// Builds a new list on each call, in domain order, so callers may change it without
        /// affecting the model.
        /// </summary>
        public List<IDataType> GetAllDataTypes()
        {
            List<IDataType> _allTypes = new List<IDataType>();

            foreach (IDataDomain domain in DataDomains)
                foreach (IDataType type in domain.DataAssembly.DataTypes)
                    _allTypes.Add(type);

            return _allTypes;
        }
    }
}
