/*
 * Keeps, per specification file path, a map from data objects to extra-equipment counts and saves
 * it as XML at that path. Each public call first reloads the map through Load, which resolves the
 * stored table names and ids against the given data source. EditExtraEquipment shows a dialog and,
 * when it is confirmed, rewrites the file with Save. One dictionary instance is kept per path and
 * cleared on every reload, so a reference returned earlier changes whenever either public method
 * is called again.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;

namespace Galmeria.Data
{
    public class SpecExtraEquipment
    {        
        public Dictionary<IDataObject, int> GetExtraEquipment(string specName, IDataSource activeSource)
        {
            // Load always creates the entry for specName, so the result is the cached dictionary
            // itself (possibly empty), not a copy.
            Load(specName, activeSource);
            if (_extraEquip.ContainsKey(specName)) return _extraEquip[specName];
            return null;
        }

        public Dictionary<IDataObject, int> EditExtraEquipment(string specName, IDataSource activeSource)
        {
            Load(specName, activeSource);
            if (!_extraEquip.ContainsKey(specName)) return null;
            using (SpecExtraEquipmentEditorForm f = new SpecExtraEquipmentEditorForm())
            {
                f.SetExtraEquip(_extraEquip[specName], activeSource);
                // The result is read back only when the dialog is confirmed.
                if (f.ShowDialog() != DialogResult.OK) return _extraEquip[specName];
                Dictionary<IDataObject, int> dict = f.GetExtraEquip();
                // Contents are replaced in place, so the cached instance and any reference callers
                // hold to it stay the same object.
                _extraEquip[specName].Clear();
                foreach (KeyValuePair<IDataObject, int> pair in dict)
                {
                    _extraEquip[specName].Add(pair.Key, pair.Value);
                }
            }
            // Runs only after confirmation and writes the whole map, replacing the file's previous
            // contents.
            Save(specName);
            return _extraEquip[specName];            
        }

        private void Save(string specName)
        {
            if (!_extraEquip.ContainsKey(specName)) return;
            // Writes one Equip element per entry under a SpecExtraEquipment root, for example
            // <Equip TableName="Parts" DataObjectId="12" Count="3" />, and omits the XML
            // declaration.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;
            string dir = Path.GetDirectoryName(specName);
            // A path with no directory part gives an empty dir, so no directory is created.
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            try
            {
                using (XmlWriter writer = XmlWriter.Create(specName, settings))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("SpecExtraEquipment");
                    foreach (KeyValuePair<IDataObject, int> pair in _extraEquip[specName])
                    {
                        writer.WriteStartElement("Equip");
                        writer.WriteStartAttribute("TableName");
                        writer.WriteValue(pair.Key.DataTypedSource.Name);
                        writer.WriteEndAttribute();
                        writer.WriteStartAttribute("DataObjectId");
                        writer.WriteValue(pair.Key.Id);
                        writer.WriteEndAttribute();
                        writer.WriteStartAttribute("Count");
                        writer.WriteValue(pair.Value);
                        writer.WriteEndAttribute();
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch(Exception ex)
            {
                // Write failures are logged, not rethrown, so the caller is not told that the file
                // was not written.
                ExceptionLogger.Log(ex);
            }
        }

        private Dictionary<string, Dictionary<IDataObject, int>> _extraEquip =
            new Dictionary<string, Dictionary<IDataObject, int>>();

        private void Load(string specName, IDataSource activeSource)
        {
            if (!_extraEquip.ContainsKey(specName))
            {
                Dictionary<IDataObject, int> dictTmp = new Dictionary<IDataObject, int>();
                _extraEquip.Add(specName, dictTmp);
            }
            // The entry is cleared before reading, so a missing file leaves an empty map.
            _extraEquip[specName].Clear();
            if (File.Exists(specName))
            {
                try
                {
                    using (XmlReader reader = XmlReader.Create(specName))
                    {
                        XmlDocument document = new XmlDocument();
                        document.Load(reader);
                        XmlElement element = document.DocumentElement;
                        if (element.Name == "SpecExtraEquipment")
                        {
                            // A child that is not an element, such as a comment, fails this cast.
                            // A missing attribute makes the Value access throw, and a data object
                            // listed twice makes Add throw. In each case the exception is logged
                            // and loading stops, keeping the entries read so far.
                            foreach (XmlElement elemEquip in element)
                            {
                                if (elemEquip.Name == "Equip")
                                {
                                    string tableName = elemEquip.Attributes["TableName"].Value;
                                    if (!string.IsNullOrEmpty(tableName))
                                    {
                                        IDataTypedSource dataTypedSource = activeSource.DataTypedSources[tableName];
                                        // Entries whose table lookup returns null are skipped.
                                        if (dataTypedSource != null)
                                        {
                                            int dataObjId = -1;
                                            // TryParse sets 0 on failure, so an unparsable id is
                                            // looked up as 0, not -1.
                                            int.TryParse(elemEquip.Attributes["DataObjectId"].Value, out dataObjId);
                                            IDataObject dataObject = dataTypedSource.GetDataObject(dataObjId);
                                            if (dataObject != null)
                                            {
                                                int count = -1;
                                                int.TryParse(elemEquip.Attributes["Count"].Value, out count);
                                                // Counts that are zero, negative or unparsable
                                                // (parsed as 0) are dropped.
                                                if (count > 0)
                                                {
                                                    _extraEquip[specName].Add(dataObject, count);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }
    }
}
