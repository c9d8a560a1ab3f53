/*
 * Builds a catalog tree of symbol entries from the shared UgoBase list, filtered by element type
 * and, when a database id is given, by one database record. Construction, Reload and RegenTree
 * clear _roots and walk every entry of UgoList. Each entry that passes the type, database and
 * IsShowInEditor checks is placed under folder nodes created on demand from its catalog path, and
 * an item wrapping it is added to the Tag list of the final node. After the walk, each root runs
 * CollectChildrenTag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Data;
using Galmeria.Studio.Utils;
using Galmeria.Controls.UI;
using Galmeria.Studio.Tree;

namespace Galmeria.Acad
{
    internal class UgoRepository : IUgoRepository
    {
        /// <summary>
        /// A value of zero or less turns this filter off in InitializeUgoBase.
        /// </summary>
        private int _TypeId;// фильтрация УГО по типу элемента
        private Type _ugoType;// фильтрация УГО по базе данных
        private Galmeria.Data.IDataObject _dataObject;// фильтрация УГО по базе данных
        private UgoBaseComponent _ugoBase;
        private UgoDataBankComponent _ugoDataBank;

        public void Reload()
        {
            ToolwareModule.UgoBase.ReloadUgoBase();
            RegenTree();
        }
        
        List<CatalogItem> IUgoRepository.Roots
        {
            get { return _roots; }
        }

        #region Repository initialization

        /// <summary>
        /// Chains to the typeId constructor with 0, so the tree is first built with no type filter;
        /// the two fields are then assigned again from the same module properties.
        /// </summary>
        public UgoRepository() : this(0)
        {
            _ugoBase = ToolwareModule.UgoBase;
            _ugoDataBank = ToolwareModule.UgoDataBank;
        }
        /// <summary>
        /// Field initializers run before any constructor body, so this list already exists when a
        /// constructor calls RegenTree.
        /// </summary>
        private List<CatalogItem> _roots = new List<CatalogItem>();
        /// <summary>
        /// A value of zero or less, such as this default, turns the database filter off.
        /// </summary>
        private int _dbId = -1;

        public UgoRepository(int typeId)
        {
            _ugoBase = ToolwareModule.UgoBase;
            _ugoDataBank = ToolwareModule.UgoDataBank;
            _TypeId = typeId;
            RegenTree();
        }

        public UgoRepository(int typeId, int dbId)
        {
            _ugoBase = ToolwareModule.UgoBase;
            _ugoDataBank = ToolwareModule.UgoDataBank;
            _TypeId = typeId;
            _dbId = dbId;
            _ugoType = ToolwareModule.UgoTypes.GetTypeById(_TypeId);
            // Фильтрация по базе данных
            IRefToDb refToDbObj = _ugoType.Assembly.CreateInstance(_ugoType.FullName) as IRefToDb;
            // If the type does not implement IRefToDb, _dataObject stays null and
            // CheckUgoConstarints accepts every filter string.
            if (refToDbObj != null)
            {
                // выбираем значения таблицы базы данных для указанного поля фильтра
                _dataObject = ToolwareModule.DatabaseProxy.GetDataObject(refToDbObj.EmptyDbRef.GetType(), dbId);
            }
            else
            {
                _dataObject = null;
            }
            RegenTree();
        }
        public void RegenTree()
        {
            _roots.Clear();
            InitializeUgoBase();
        }
        private void InitializeUgoBase()
        {
            WoUgoData[] ugoList = _ugoBase.UgoList;
            foreach (WoUgoData ugo in ugoList)
            {
                if (_TypeId <= 0 || _TypeId == ugo.UgoElemTypeId)
                {
                    // An entry passes when there is no database id, when the base has database
                    // filters turned off, or when its filter matches the current record.
                    if (_dbId <= 0 || 
                        !ToolwareModule.UgoBase.IsUseDbFilters || CheckUgoConstarints(ugo.DbFilter))
                    {
                        // Получаем тип и проверяем IsShowInEditor, если не так, то пропускаем элемент
                        if (ToolwareModule.UgoTypes.ContainsTypeId(ugo.UgoElemTypeId))
                        {
                            Type t = ToolwareModule.UgoTypes.GetTypeById(ugo.UgoElemTypeId);
                            // An entry whose type id is unregistered or resolves to null is still
                            // installed; only a known type hidden from the editor is skipped.
                            if (t != null && !_ugoDataBank.IsShowInEditor(t))
                                continue;
                        }
                        InstallUgo(ugo);
                    }
                }
            }
            InitializeCatalogsChildrenTags();
        }
        private void InitializeCatalogsChildrenTags()
        {
            foreach (CatalogItem root in _roots)
            {
                root.CollectChildrenTag();
            }
        }

        /// <summary>
        /// Returns true without evaluating anything when the filter is empty or there is no record
        /// to test against.
        /// </summary>
        private bool CheckUgoConstarints(string dbFilter)
        {
            if (string.IsNullOrEmpty(dbFilter))
                return true;
            if (_dataObject == null)
                return true;
            return DataFieldFilterBuilder.CheckDataObject(_dataObject, dbFilter);
        }

        private void InstallUgo(WoUgoData ugo)
        {
            // A failure on one entry is logged and the walk in InitializeUgoBase goes on with the
            // next entry.
            try
            {
                CatalogItem item = InstallCatalogNode(ugo, null);

                // The item goes into the Tag of the returned node, which is the new description
                // node for a complex entry.
                item.Tag.Add(CreateUgoItem(ugo));
            }
            catch (Exception exception)
            {
                ExceptionLogger.Log(exception);
            }
        }
        private CatalogItem InstallCatalogNode(WoUgoData ugo, CatalogItem parentNode)
        {
            // The recursive overload removes names from this list as it descends.
            List<string> folderPath = _ugoBase.CatalogList.GetFolderPath(ugo.UgoCatalogPath);
            CatalogItem invited = InstallCatalogNode(folderPath, parentNode);
            // если это комплексный УГО, который сам не обладает графическими примитивами, нужно добавить для него "глюковатое" представление
            // не самое лучшее решение - добавлять неявно новую сущность в структуру УГО, но переделывать общую механику еще сложнее 
            if (ugo.UgoComplex)
            {
                if (ugo.UgoElemDesc == "")
                    ugo.UgoElemDesc = "Нет описания";
                // A complex symbol gets a fresh description node that is attached to the
                // parent folder, or to the roots; InstallUgo puts the symbol item into this node's Tag.
                CatalogItem complexNode = new CatalogItem(ugo.UgoElemDesc) {Tag = new List<UgoItemData>()};
                if (invited != null)
                    invited.Children.Add(complexNode);
                else
                    _roots.Add(complexNode);
                return complexNode;
            }
            // Parsed as (type id > 0 && not excluded) || invited == null. For example, type 5
            // under path A/B adds a folder named by the type text under B. An entry with an empty
            // path also gets a type folder at the root, because invited is null.
            if (ugo.UgoElemTypeId > 0 && !_ugoDataBank.IsExcludeTypeNameFromUgoBase(ugo.UgoElemTypeId) || invited == null)
            {
                // если invited - null, значит нам некуда добавлять наш УГО, а значит, надо добавить им группу
                // если же invited не null, значит исходный УГО находился в группе,
                //      а значит, ищем другой УГО у интересующего нации типа элемента
                string typeText = _ugoDataBank.GetUgoText(ugo.UgoElemTypeId);
                List<string> path = new List<string>();
                path.Add(typeText);
                return InstallCatalogNode(path, invited);
            }
            return invited;
        }
        /// <summary>
        /// Takes the first name and reuses the first child with the same Text, or creates one with
        /// an empty Tag list. It then recurses on the remaining names. An empty path returns
        /// parentNode, which may be null at the top.
        /// </summary>
        private CatalogItem InstallCatalogNode(List<string> folderPath, CatalogItem parentNode)
        {
            CatalogItem invited = null;
            if (folderPath.Count == 0)
            {
                return parentNode;
            }
            string node = folderPath[0];
            folderPath.RemoveAt(0);
            List<CatalogItem> findChildren;
            if (parentNode != null)
                findChildren = parentNode.GetChildren<CatalogItem>();
            else
                findChildren = _roots;
            foreach (CatalogItem item in findChildren)
            {
                if (item.Text == node)
                {
                    invited = item;
                    break;
                }
            }
            if (invited == null)
            {
                invited = new CatalogItem(node);
                if (parentNode != null)
                    parentNode.Children.Add(invited);
                else
                    _roots.Add(invited);
                invited.Tag = new List<UgoItemData>();
            }
            return InstallCatalogNode(folderPath, invited);
        }
        /// <summary>
        /// Name comes from the type text, not the entry's own description.
        /// </summary>
        private UgoItemData CreateUgoItem(WoUgoData ugo)
        {
            UgoItemData ugoItem = new UgoItemData()
                {
                    Name = _ugoDataBank.GetUgoText(ugo.UgoElemTypeId),
                    Description = ugo.UgoElemDesc,
                    BitmapImage = ugo.PreviewImage,
                    Data = ugo
                };

            return ugoItem;
        }
        #endregion
    }
}
