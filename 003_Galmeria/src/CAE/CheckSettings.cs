/*
 * Saves and restores the checked state of a tree of CaeBaseCheck items in CheckSettings.xml, kept
 * beside the first workspace project. Save walks the tree depth first and writes every check,
 * children included, as a flat list of check elements under the root. Load reads that list into a
 * name-to-state dictionary, then walks the tree again and applies the stored state to each check
 * whose Text matches. Because matching is by Text, checks that share a name share one stored
 * state, and the last saved entry wins.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Galmeria.CAE
{
    /// <summary>
    /// хранит имя и состояние мете проверок в файле, живущем в проекта,
    /// имя файла - CheckSettings.xml,
    /// файл живет в папке проекта
    /// </summary>
    internal class CheckSettings
    {
        #region Constants
        private static string SettingsFileName
        {
            get { return "CheckSettings.xml"; }
        }
        #endregion

        private const string CheckKey = "check";
        private const string NameKey = "name";
        private const string IsCheckedKey = "ischecked";

        /// <summary>
        /// Null when the workspace has no projects or the first project's directory does not exist;
        /// Save and Load then do nothing. Only Projects[0] is consulted.
        /// </summary>
        private static string FileName
        {
            get
            {
                if (CaeAddin.Studio.Workspace.Projects.Count == 0)
                {
                    return null;
                }
                string dir = Path.GetDirectoryName(CaeAddin.Studio.Workspace.Projects[0].Path);
                if (!Directory.Exists(dir))
                {
                    return null;
                }
                string result = Path.Combine(dir, SettingsFileName);
                return result;
            }
        }

        /// <summary>
        /// сохраняет в файл блоки мета проверок
        /// </summary>
        /// <param name="checks">коллекция мета проверок</param>
        public static void Save(List<CaeBaseCheck> checks)
        {
            string fileName = FileName;
            if (fileName == null)
            {
                return;
            }
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("checks");
                SaveChecks(writer, checks);
                // WriteEndDocument closes the still-open checks root element before the writer is
                // disposed.
                writer.WriteEndDocument();
            } 
        }

        /// <summary>
        /// операция сохранения дочерних мета проверок
        /// </summary>
        /// <param name="writer">поток, куда сохраняем</param>
        /// <param name="checks">коллекция проверок/</param>
        private static void SaveChecks(XmlWriter writer, List<CaeBaseCheck> checks)
        {
            foreach (CaeBaseCheck buffCheck in checks)
            {
                // The check element is closed before recursing, so children are written as
                // siblings after their parent, not nested; LoadFromFile depends on this flat
                // layout because it reads only direct check children of the root.
                writer.WriteStartElement(CheckKey);
                writer.WriteElementString(NameKey, buffCheck.Text);
                // bool.ToString writes True or False, which bool.Parse reads back in LoadFromFile.
                writer.WriteElementString(IsCheckedKey, buffCheck.IsChecked.ToString());
                writer.WriteEndElement();
                List<CaeBaseCheck> children = buffCheck.GetChildren<CaeBaseCheck>();
                SaveChecks(writer, children);
            }
        }

        /// <summary>
        /// загружаем состояние блоков
        /// </summary>
        /// <param name="checks">блоки</param>
        public static void Load(List<CaeBaseCheck> checks)
        {
            Dictionary<string, bool> isCheckedCaeCheck = new Dictionary<string, bool>();
            LoadFromFile(isCheckedCaeCheck);
            LoadChecks(isCheckedCaeCheck, checks);
        }

        /// <summary>
        /// загружает мета проверку
        /// </summary>
        /// <param name="isCheckedCaeCheck">мета проверка</param>
        /// <param name="checks">коллекция проверок</param>
        public static void LoadChecks(Dictionary<string, bool> isCheckedCaeCheck, List<CaeBaseCheck> checks)
        { 
            foreach ( CaeBaseCheck buffCheck in checks)
            {
                bool currentChecked;
                // A check with no saved entry keeps its current IsChecked value.
                if (isCheckedCaeCheck.TryGetValue(buffCheck.Text, out currentChecked))
                {
                    buffCheck.IsChecked = currentChecked;
                }
                List<CaeBaseCheck> children = buffCheck.GetChildren<CaeBaseCheck>();
                LoadChecks(isCheckedCaeCheck, children);
            }            
        }

        /// <summary>
        /// выгружает из файла инфу о мета проверках
        /// </summary>
        /// <param name="isCheckedCaeCheck">коллекция мета проверок</param>
        private static void LoadFromFile(Dictionary<string, bool> isCheckedCaeCheck)
        {   
            // Clearing first means a missing path or file leaves the dictionary empty, so Load
            // changes nothing.
            isCheckedCaeCheck.Clear();
            string fileName = FileName;
            if (fileName == null)
            {
                return;
            }
            if (!File.Exists(fileName))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            if (doc.DocumentElement == null)
            {
                return;
            }
            XmlNodeList list = doc.DocumentElement.SelectNodes(CheckKey);
            if (list == null)
            {
                return;
            }
            foreach (XmlNode node in list)
            {
                // A check element lacking either child element is skipped instead of failing the
                // whole load.
                var nameNode = node.SelectSingleNode(NameKey);
                if (nameNode == null)
                {
                    continue;
                }
                var isCheckedNode = node.SelectSingleNode(IsCheckedKey);
                if (isCheckedNode == null)
                {
                    continue;
                }
                // Indexer assignment lets a later entry with the same name overwrite an earlier
                // one; text other than True or False makes bool.Parse throw, and nothing here
                // catches it.
                isCheckedCaeCheck[nameNode.InnerText] = bool.Parse(isCheckedNode.InnerText);
            }
        }
    }
}
