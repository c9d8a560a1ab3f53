/*
 * Keeps the list of UGO catalog paths, starting with three fixed root entries. It adds each
 * distinct non-empty catalog path found in loaded UGO data and re-sorts the whole list after every
 * addition. GetFolderPath splits a backslash-separated catalog path into its non-empty folder
 * names.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.Acad
{
    public class UgoCatalogList
    {
        private ArrayList catalogItems = new ArrayList();
        /// <summary>
        /// The complex-path entry is held in its own field so ComplexPath can return the same
        /// string that was added to the list.
        /// </summary>
        string complexPath = "УГО: Комплексы";
        public UgoCatalogList()
        {
            catalogItems.Add("УГО: Оборудование");
            catalogItems.Add(complexPath);
            catalogItems.Add("УГО: Графика");
        }
        public ArrayList CatalogList
        {
            get
            { return catalogItems; }
        }
        public string ComplexPath
        {
            get
            { return complexPath; }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="ugoList"></param>
        public void LoadCatalog(WoUgoData[] ugoList)
        {
            foreach (WoUgoData item in ugoList)
            {
                AddCatalog(item.UgoCatalogPath);
            }
        }
        /// <summary>
        /// Splits on backslashes and drops empty pieces. For example, A\B\ yields A and B, then an
        /// empty remainder that is skipped; an empty path yields an empty list. A null path throws
        /// on IndexOf.
        /// </summary>
        public List<string> GetFolderPath(string catalogPath)
        {
            string path = catalogPath;
            List<string> item = new List<string>();

            int pos;
            do
            {
                pos = path.IndexOf("\\");
                string folder;
                if (pos >= 0)
                {
                    folder = path.Substring(0, pos);
                    path = path.Remove(0, pos + 1);
                }
                else
                    folder = path;
                if (folder != "")
                    item.Add(folder);

            } while (pos >= 0);

            return item;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="catalogPath"></param>
        public void AddCatalog(string catalogPath)
        {
            // Empty strings and exact, case-sensitive duplicates are ignored. A real addition
            // re-sorts the whole list with the ArrayList default comparer, so the three initial
            // entries also move into sorted order on the first addition.
            if (catalogPath == "")
                return;
            if (IsCatalog(catalogPath))
                return;
            catalogItems.Add(catalogPath);
            catalogItems.Sort();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="catalogPath"></param>
        public bool IsCatalog(string catalogPath)
        {
            // Linear scan using ordinal string equality.
            foreach (string folder in catalogItems)
            {
                if (folder == catalogPath)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="catalogPath"></param>
        public void RemCatalog(string catalogPath)
        {
        }
    }
}
