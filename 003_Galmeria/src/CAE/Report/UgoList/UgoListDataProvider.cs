/*
 * Builds the rows of the symbol-list report from drawing objects held in the bank. PrepareData
 * takes the checked device ids from the document's config tree and an optional paper id from its
 * config item. GetPaperData and ProcessTypeId then open each id's objects and file them per device
 * id in a PaperData dictionary. A device id goes whole to the first registered custom provider
 * that supports it, or is reduced to one record per pair of database id and symbol name, which
 * GetRowData turns into a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.CAE.Report.UgoList;

namespace Galmeria.CAE.Report.UgoList
{
    /// <summary>
    /// Класс собирает, и подготавливает из чертежей информацию для составления условного обозначения,
    /// фильтруя по типу устройств и размеру бумаги.
    /// </summary>
    public sealed class UgoListDataProvider
    {
        #region Properties
        /// <summary>
        /// Loads the bank before any collection is read and opens a fresh net through which every
        /// id is opened. Rows come out grouped by device id; within a group without a custom
        /// provider they follow ascending DbId.
        /// </summary>
        internal List<UgoDataRow> PrepareData(global::Galmeria.CAE.UgoList documentObject)
        {
            AcadServices.Bank.loadBank();
            var net = AcadNet.NewNet();

            // Both -1 and 0 mean no paper filter: paperId stays null and objects on every paper
            // are taken. Any other value keeps only objects whose paperId equals it.
            int? paperId = null; ;
            UgoListConfigItem configItem = documentObject.ConfigItem as UgoListConfigItem;
            if (configItem != null
                && (configItem.PaperId != -1)
                && (configItem.PaperId != 0))
            {
                paperId = configItem.PaperId;
            }

            PaperData paperData = GetPaperData(net, GetSelectedItems(documentObject), paperId);
            List<UgoDataRow> result = new List<UgoDataRow>();

            foreach (var pair in paperData.Dic)
            {
                // A device id with a custom provider contributes whatever that provider returns
                // for its collected objects; otherwise each grouped record gives one row.
                if (pair.Value.HasCustomDataProvider())
                {
                    result.AddRange(pair.Value.GetData());
                }
                else
                {
                    foreach (var objIter in pair.Value.Objects)
                    {
                        var rowData = GetRowData(objIter);
                        if (rowData != null)
                        {
                            result.Add(rowData);
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Only children whose IsChecked equals true count; any other value leaves that device out.
        /// </summary>
        private List<int> GetSelectedItems(global::Galmeria.CAE.UgoList documentObject)
        {
            List<int> result = new List<int>();
            foreach (var child in documentObject.ConfigRoot.GetChildren<UgoListItem>())
            {
                if (child.IsChecked == true)
                {
                    result.Add(child.DeviceId);
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Device ids with no objects in the bank get no dictionary entry. Each id must appear once
        /// in types, because ProcessTypeId adds it with Dictionary.Add, which throws on a repeated
        /// key.
        /// </summary>
        private PaperData GetPaperData(AcadNet net, IEnumerable<int> types, int? paperId)
        {
            PaperData paperData = new PaperData();

            foreach (var t in types)
            {
                GlobalId[] ids = AcadServices.Bank.getBankColl(t);
                if (ids.Length == 0)
                {
                    continue;
                }

                ProcessTypeId(t, ids, paperData, paperId, net);
            }

            return paperData;
        }

        /// <summary>
        /// Данные по одному типу устройств, отфильтрованные по бумажному листу.
        /// </summary>
        private sealed class PaperData
        {
            public IDictionary<int, TypeObjects> Dic
            {
                get { return _dic; }
            }

            private IDictionary<int, TypeObjects> _dic = new Dictionary<int, TypeObjects>();
        }

        private void ProcessTypeId(int reportType, GlobalId[] ids, PaperData paperData, int? paperId, AcadNet net)
        {
            TypeObjects typeObjects = new TypeObjects();
            // The entry is added before filtering, so a device id whose objects are all on other
            // papers or fail to open still has an empty TypeObjects, which yields no rows.
            paperData.Dic.Add(reportType, typeObjects);

            List<AcadObject> list = new List<AcadObject>();
            foreach (var id in ids)
            {
                if (paperId.HasValue)
                {
                    // The paper id is read from the bank id itself, so objects on other papers are
                    // skipped without being opened.
                    if (id.paperId != paperId.Value)
                    {
                        continue;
                    }
                }

                AcadObject obj = net.OpenObject(id);
                
                if (obj != null)
                {
                    list.Add(obj);
                }
            }

            if (list.Count == 0)
            {
                return;
            }

            //1. Пытаемся получить кастомный провайдер
            IUgoListCustomDataProvider customDataProvider = GetCustomDataProvider(reportType, list);

            // With a custom provider the per-symbol grouping is skipped, and all opened objects of
            // any type are handed to the provider.
            if (customDataProvider != null)
            {
                typeObjects.CustomDataProvider = customDataProvider;
                typeObjects.CustomObjectList.AddRange(list);
                return;
            }

            //2. Кастомный провайдер не нашли - используем группировку по УГО и типу.
            foreach (AcadObject obj in list)
            {
                IDbSpecificationObject specObj = obj as IDbSpecificationObject;

                // -1 marks objects without a database id, so all such nodes with the same symbol
                // name fold into one record.
                int dbId = -1;

                if (specObj != null)
                {
                    dbId = specObj.DbId;
                }

                AcadNode node = obj as AcadNode;

                // GetUgoName takes a node, so other object types are dropped on this path.
                if (node == null)
                {
                    continue;
                }

                string ugoName = String.Empty;

                // ContainsRecord also fills ugoName. Example: nodes with (DbId 5, "A"), (5, "A")
                // and (7, "A") leave two records, because the second matches the first on both
                // values.
                if (typeObjects.ContainsRecord(node, dbId, ref ugoName))
                {
                    continue;
                }

                // An empty name means the symbol lookup failed or gave nothing; such nodes get no
                // row.
                if (String.IsNullOrEmpty(ugoName))
                {
                    continue;
                }

                typeObjects.AddRecord(dbId, node, ugoName);

            }
        }

        private IUgoListCustomDataProvider GetCustomDataProvider(int deviceId, List<AcadObject> list)
        {
            // Providers are asked in list order and the first whose Supports returns true wins, so
            // registration order decides between overlapping providers.
            foreach (IUgoListCustomDataProvider provider in CustomProviderList)
            {
                if (provider.Supports(deviceId))
                {
                    return provider;
                }
            }

            return null;
        }

        /// <summary>
        /// Static, so providers registered here apply to every instance and every later PrepareData
        /// call.
        /// </summary>
        public static IList<IUgoListCustomDataProvider> CustomProviderList
        {
            get { return _customProviderList; }
            set { _customProviderList = value; }
        }

        private static IList<IUgoListCustomDataProvider> _customProviderList = new List<IUgoListCustomDataProvider>();

        private class SameObjectRecord : IComparable<SameObjectRecord>
        {
            public string UgoName { get; set; }

            public int DbId { get; set; }

            public AcadObject Obj { get; set; }

            /// <summary>
            /// Compares DbId only, so sorting groups records by database id; List.Sort is not
            /// stable, so records with equal DbId have no fixed relative order.
            /// </summary>
            public int CompareTo(SameObjectRecord other)
            {
                return DbId.CompareTo(other.DbId);
            }
        }

        /// <summary>
        /// Returns false and leaves ugoName empty when the symbol service does not answer sOK for
        /// the node's AcId.
        /// </summary>
        public static bool GetUgoName(AcadNode obj, out string ugoName)
        {
            ugoName = string.Empty;

            WoUgoData woUgoData;
            ErrCode code = AcadServices.Ugo.getWoUgoData(obj.AcId, out woUgoData);
            if (code != ErrCode.sOK)
            {
                return false;
            }

            ugoName = woUgoData.UgoName;

            return true;
        }

        private sealed class TypeObjects
        {
            public bool ContainsRecord(AcadNode obj, int dbId, ref string ugoName)
            {
                if (!GetUgoName(obj, out ugoName))
                {
                    return false;
                }

                // A ref parameter cannot be captured by a lambda, hence the local copy.
                string ugoTmp = ugoName;

                // A record matches only when DbId and symbol name are both equal; the same name
                // under another DbId counts as new.
                return Objects.Any(iter => iter.DbId == dbId && iter.UgoName == ugoTmp);
            }

            public void AddRecord(int dbId, AcadNode node, string ugoName)
            {
                Objects.Add(new SameObjectRecord { DbId = dbId, Obj = node, UgoName = ugoName });
                // Re-sorted after each addition, so Objects stays ordered by DbId at every point.
                Objects.Sort();
            }

            public List<SameObjectRecord> Objects
            {
                get { return _objects; }
            }

            private List<SameObjectRecord> _objects = new List<SameObjectRecord>();

            public bool HasCustomDataProvider()
            {
                return CustomDataProvider != null;
            }

            public IUgoListCustomDataProvider CustomDataProvider { get; set; }

            public IEnumerable<UgoDataRow> GetData()
            {
                if (CustomDataProvider == null)
                {
                    return new List<UgoDataRow>();
                }

                return CustomDataProvider.GetRecordsData(CustomObjectList);
            }

            public List<AcadObject> CustomObjectList
            {
                get { return _customObjectList; }
            }

            private List<AcadObject> _customObjectList = new List<AcadObject>();
        }



        /// <summary>
        /// Description starts from the database name when there is one; an exception while reading
        /// DbRef leaves it empty.
        /// </summary>
        private UgoDataRow GetRowData(SameObjectRecord objIter)
        {
            UgoDataRow rowData = new UgoDataRow
            {
                UgoObject = objIter.Obj,
            };

            try
            {
                if (objIter.Obj.DbRef != null && !String.IsNullOrEmpty(objIter.Obj.DbRef.DbName))
                {
                    rowData.Description = objIter.Obj.DbRef.DbName;
                }
            }
            catch (Exception)
            {
                // Константный доступ
            }

            // Labeled objects show their marking as the note and append the mark description.
            // Example: DbName "Pump" and mark description "P1" give "Pump, P1"; with no DbName it
            // is just "P1".
            if (objIter.Obj is ILabeledObject)
            {
                ILabeledObject labeledObj = objIter.Obj as ILabeledObject;
                rowData.UgoNote = labeledObj.Marking;

                var markDescription = CaeModule.MarkableService.GetMarkDescription(labeledObj);

                if (!String.IsNullOrEmpty(markDescription))
                {
                    if (!String.IsNullOrEmpty(rowData.Description))
                    {
                        rowData.Description += ", ";
                    }

                    rowData.Description += markDescription;
                }
            }
            else
            {
                // Unlabeled objects use TitleName for both columns, replacing any database name
                // set above.
                rowData.UgoNote = objIter.Obj.TitleName;
                rowData.Description = objIter.Obj.TitleName;
            }

            return rowData;
        }
    }
}
