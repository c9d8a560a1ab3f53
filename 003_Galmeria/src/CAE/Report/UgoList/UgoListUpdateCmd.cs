/*
 * Rebuilds a root UgoList document as one child document per paper. DoImpl closes and removes the
 * existing children and loads the bank. It then reads the paper list and seeds _papersDictionary
 * with an empty PaperData for each paper id. After that, LoadData groups bank nodes of the report
 * types by paper and type id, and CreateDocs saves a child for each paper that received entries.
 * _papersDictionary is the state shared by these steps, so LoadData must run after seeding and
 * before CreateDocs.
 */
using System.Collections.Generic;
using System.IO;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Reflection;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE.Report.UgoList
{
    public class UgoListUpdateCmd : DocReportCommand<Galmeria.CAE.UgoList>
    {
        private Galmeria.CAE.UgoList _rootDocument;
        private string _docPath;

        protected override bool CheckReportPattern()
        {
            return true;
        }

        /// <summary>
        /// Gives false when the base rejects the command or the document has no parent. It also
        /// gives false when the parent is an item object wrapping a UgoList, so the command is not
        /// offered on a list nested under another list.
        /// </summary>
        public override bool Supported
        {
            get
            {
                bool res = base.Supported;
                if (!res)
                    return false;
                if (GetDocumentObject().Document.Parent == null)
                    return false;
                if (GetDocumentObject().Document.Parent is Galmeria.Reflection.IItemObject && (GetDocumentObject().Document.Parent as Galmeria.Reflection.IItemObject).Object is Galmeria.CAE.UgoList)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Makes an instance from the type, initialises it with Create and appends it to the
        /// parent's Children. Because the cast uses `as`, a non-IDocument result would fail at
        /// child.Create().
        /// </summary>
        private IDocument CreateChild(IDocumentType type, IDocument document)
        {
            IDocument child = type.Create() as IDocument;
            child.Create();
            document.Children.Add(child);
            return child;
        }

        public override void DoImpl()
        {
            // Only a document whose parent is not itself a document is rebuilt.
            if (DocumentObject.Document.Parent is IDocument)
                return;
            _rootDocument = DocumentObject;

            // Open child documents are closed before the child collection is emptied.
            CloseAllDocument(DocumentObject.Document);
            _rootDocument.Document.Children.Clear();

            Galmeria.Acad.ToolwareModule.AcadServices.Bank.loadBank();
            int[] ids;
            string[] names;
            Galmeria.Acad.ToolwareModule.AcadServices.Project.getPaperList(out ids, out names);
            // These early returns happen after the children are already removed, so the root is
            // left with no children.
            if (ids.Length == 0 || names.Length == 0)
                return;
            if (ids.Length != names.Length)
                return;
            Dictionary<int, string> indexNameDic = new Dictionary<int, string>();

            // Add throws on a repeated paper id. Each stored name is a file name without its
            // extension, so "Sheet1.dwg" is stored as "Sheet1".
            for (int i = 0; i < ids.Length; i++)
                indexNameDic.Add(ids[i], Path.GetFileNameWithoutExtension(names[i]));
            // Clearing first stops papers from an earlier run from surviving into this one.
            _papersDictionary.Clear();
            _docPath = DocumentObject.Document.Path;

            foreach (int id in ids)
                _papersDictionary.Add(id, new PaperData());

            UgoListConfigItem config = _rootDocument.ConfigItem as UgoListConfigItem;
            // The root's config gets PaperId -1, while each child's config gets its own paper id
            // in CreateDocs.
            if (config != null)
                config.PaperId = -1;
            LoadData();
            CreateDocs(indexNameDic);
            DocumentObject.OnChange();
        }

        /// <summary>
        /// Papers are visited in ascending id order because the dictionary is sorted, and papers
        /// with no type entries are skipped. The path uses the root's directory, the paper name and
        /// the root's extension, so a root at "dir\list.x" with paper "Sheet1" saves to
        /// "dir\Sheet1.x".
        /// </summary>
        private void CreateDocs(IDictionary<int, string> indexNameDic)
        {
            IDocumentType type = CaeApplication.Studio.DocTypes[typeof (Galmeria.CAE.UgoList)];

            foreach (KeyValuePair<int, PaperData> item in _papersDictionary)
            {
                if (item.Value.Dic.Count == 0)
                    continue;

                IDocument doc = CreateChild(type, _rootDocument.Document);

                Galmeria.CAE.UgoList ugoList = (doc as IObjectProvider<object>).Object as Galmeria.CAE.UgoList;
                if (ugoList != null)
                {
                    // The key is always present, because indexNameDic and _papersDictionary are
                    // filled from the same ids array.
                    string path = string.Format("{0}\\{1}{2}", Path.GetDirectoryName(_docPath), indexNameDic[item.Key],
                                                Path.GetExtension(_docPath));
                    ugoList.OnChange();
                    UgoListConfigItem config = ugoList.ConfigItem as UgoListConfigItem;
                    if (config != null)
                        config.PaperId = item.Key;
                    // PaperId is assigned before SaveAs, and the tree text is then set to the file
                    // name without its extension.
                    doc.SaveAs(path);
                    doc.Text = Path.GetFileNameWithoutExtension(path);
                }
            }
        }

        /// <summary>
        /// Opens every bank object of each report type and keeps only nodes whose AcId is not null.
        /// Nodes whose paperId is not in the paper list are dropped.
        /// </summary>
        private void LoadData()
        {
            AcadNet net = AcadNet.NewNet();

            foreach (int typeId in Galmeria.CAE.UgoList.ReportTypes)
            {
                GlobalId[] bankColl = AcadServices.Bank.getBankColl(typeId);
                foreach (GlobalId gid in bankColl)
                {
                    AcadNode node = net.OpenObject(gid) as AcadNode;
                    if (node != null)
                    {
                        if (node.AcId.IsNull == false)
                        {
                            PaperData data;
                            _papersDictionary.TryGetValue(node.AcId.paperId, out data);
                            if (data != null)
                            {
                                TypeObjects dic;
                                // The type entry is created as soon as a node reaches the paper,
                                // even if the node is not an IDbSpecificationObject. So a paper
                                // can have a nonzero Dic.Count with empty Objects and still get a
                                // document.
                                if (!data.Dic.TryGetValue(typeId, out dic))
                                {
                                    dic = new TypeObjects();
                                    data.Dic.Add(typeId, dic);
                                }
                                IDbSpecificationObject specObj = node as IDbSpecificationObject;
                                if (specObj != null)
                                    if (!dic.Objects.ContainsKey(specObj.DbId))
                                        dic.Objects.Add(specObj.DbId, node);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps paper id to its collected objects. Being sorted, it fixes the order in which
        /// CreateDocs creates children.
        /// </summary>
        private IDictionary<int, PaperData> _papersDictionary = new SortedDictionary<int, PaperData>();

        /// <summary>
        /// Maps a report type id to the objects found for that type on one paper.
        /// </summary>
        private sealed class PaperData
        {
            public Dictionary<int, TypeObjects> Dic
            {
                get { return _dic; }
            }

            private Dictionary<int, TypeObjects> _dic = new Dictionary<int, TypeObjects>();
        }

        /// <summary>
        /// Maps DbId to the opened node.
        /// </summary>
        private sealed class TypeObjects
        {
            public IDictionary<int, AcadObject> Objects
            {
                get { return _objects; }
            }

            private IDictionary<int, AcadObject> _objects = new Dictionary<int, AcadObject>();
        }
    }
}
