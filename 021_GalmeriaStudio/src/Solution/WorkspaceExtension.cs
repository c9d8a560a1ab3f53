/*
 * Holds the studio's shared registries of project, document and view types and its single
 * Workspace, and fills them from plug-in assemblies. OnConnect registers the workspace type, scans
 * each plug-in's public classes for an ItemAttribute and installs a project, document or view by
 * the attribute's kind, then adds the catch-all file type last. Installing documents and views
 * also records them in per-instance tables keyed by class and by attribute. OnStartUp, which must
 * follow the installs, uses those tables to link each document type with its view types in both
 * directions, falling back to DefaultView. OnDisconnect empties the shared registries and the
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Core;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Reflection;

namespace Galmeria.Studio.Solution
{
    public partial class WorkspaceExtension : IExtension
    {
        /// <summary>
        /// Static registries shared by every instance of the extension; OnConnect fills them and
        /// OnDisconnect empties them.
        /// </summary>
        internal static readonly DocumentTypes DocumentTypes = new DocumentTypes();
        public static IDocumentTypeCollection DocTypes { get { return WorkspaceExtension.DocumentTypes.Items; } }

        internal static readonly ProjectTypes ProjectTypes = new ProjectTypes();
        public static IProjectTypeCollection PrjTypes { get { return WorkspaceExtension.ProjectTypes.Items; } }

        internal static readonly ViewTypeList _ViewTypes = new ViewTypeList();
        public static IViewTypes ViewTypes { get { return WorkspaceExtension._ViewTypes; } }

        /// <summary>
        /// Added to DocTypes after all plug-ins, so it comes last; it is not put in _DocTypeTable
        /// and so gets no DefaultView fallback in InstallDocViewRelations.
        /// </summary>
        internal static readonly AnyFileDocumentType _anyFile = new AnyFileDocumentType();

        /// <summary>
        /// The one workspace instance, created when this class is first used.
        /// </summary>
        internal static readonly Workspace _Solution = new Workspace();
        public static IWorkspace Workspace { get { return _Solution; } }

        /// <summary>
        /// Lookups from a class Type and from its attribute to the installed item, used to link
        /// documents and views at startup; Hashtable.Add throws ArgumentException if the same class
        /// is installed twice.
        /// </summary>
        private Hashtable _DocTypeTable = new Hashtable();
        private Hashtable _DocAttrTable = new Hashtable();

        private Hashtable _ViewTypeTable = new Hashtable();
        private Hashtable _ViewAttrTable = new Hashtable();

        /// <summary>
        /// A second pair filled by InstallItem with its own DocType objects for each document
        /// class.
        /// </summary>
        private Hashtable _DocumentTypeTable = new Hashtable();
        private Hashtable _DocumentAttrTable = new Hashtable();

        public WorkspaceExtension() { }

        public void OnAddInsUpdate(IStudio studio, IPlugIn addin)
        {
            InstallAddIn(addin);
        }

        /// <summary>
        /// Registers the workspace type first, then every plug-in's assembly, then the catch-all
        /// document type.
        /// </summary>
        public void OnConnect(IStudio studio)
        {
            ProjectTypes.Items.Add(Galmeria.Studio.Solution.Workspace.WorkspaceType);
            foreach (IPlugIn plugin in studio.PlugIns.PlugIns)
            {
                InstallAddIn(plugin);
			}
            DocTypes.Add(_anyFile);
        }

        /// <summary>
        /// Per-instance lookup tables are cleared as well, so the same extension can be connected
        /// again.
        /// </summary>
        public void OnDisconnect(IStudio studio)
        {
            DocumentTypes.Items.Clear();
            ProjectTypes.Items.Clear();
            _ViewTypes.Clear();
            _DocTypeTable.Clear();
            _DocAttrTable.Clear();
            _ViewTypeTable.Clear();
            _ViewAttrTable.Clear();
            _DocumentTypeTable.Clear();
            _DocumentAttrTable.Clear();
        }

        public void OnStartUp(IStudio studio)
		{
		    // Links are made here, after OnConnect has installed all plug-ins; types installed
		    // later through OnAddInsUpdate are not linked by this call.
		    InstallDocViewRelations();
            // The Properties bar is WPF: where WPF is missing (Mono) it is not built, and there is no grid to follow.
            if (studio.MainForm.Upp != null)
                studio.MainForm.Upp.PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
		}

        public void OnShutDown(IStudio studio)
        {
        }

        private void InstallAddIn(IPlugIn addin)
        { 
            Assembly assembly = addin.Assembly;
            InstallAssembly( assembly );
        }

        private void InstallAssembly(Assembly assembly)
        {
            // Only public classes are looked at, and only the first ItemAttribute, not inherited
            // ones. A class whose attribute is none of the three kinds is skipped.
            // GetExportedTypes throws ReflectionTypeLoadException if any type fails to load (under Mono: the types
            // built on WPF, which is missing there); the public types that did load are installed.
            Type[] types;
            try
            {
                types = assembly.GetExportedTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Types that failed to load come back as null in ex.Types; IsVisible keeps only
                // the public ones, as GetExportedTypes would.
                types = Array.FindAll(ex.Types, t => t != null && t.IsVisible);
            }
            foreach (Type type in types)
			{
			    if (!type.IsClass) continue;
                object[] attrs = type.GetCustomAttributes(typeof (ItemAttribute), false);
			    if (attrs.Length <= 0) continue;
			    var attr = attrs[0] as ItemAttribute;
			    ItemType item = null;
                if (attr is ProjectAttribute)
                    item = InstallProject(attr as ProjectAttribute, type);
                else if (attr is DocumentAttribute)
                    item = InstallDocument(attr as DocumentAttribute, type);
                else if (attr is ViewAttribute)
				    item = InstallView(attr as ViewAttribute, type);

			    if (item == null) continue;

			    // An Icon that is not an Enum leaves Image null.
			    item.Image = attr.Icon as Enum;
			    item.IsVisible = attr.Visible;
			}
		}

        private PrjType InstallProject(ProjectAttribute attr, Type type)
        {   
            // Project types go only to the shared list; they have no lookup tables and take no
            // part in document-view linking.
            PrjType item = new PrjType(attr, type);
            ProjectTypes.Items.Add(item);
            return item;
        }

        private DocType InstallDocument(DocumentAttribute attr, Type type)
        {   
            // Registers the class in the shared document list and in both lookup tables used for
            // linking.
            DocType item = new DocType(attr, type);
            item.IconSmall = attr.IconSmall as Enum;
            DocumentTypes.Items.Add(item);
            _DocTypeTable.Add(type,item);
            _DocAttrTable.Add(attr,item);
            InstallItem(attr, type);
            return item;
        }

        private ViewType InstallView(ViewAttribute attr, Type type)
        {   
            // Views go to the shared view list and both view tables.
            ViewType item = new ViewType(attr, type);
            _ViewTypes.Add(item);
            _ViewTypeTable.Add(type, item);
            _ViewAttrTable.Add(attr, item);
            return item;
        }
        
        /// <summary>
        /// Links come from both sides: a view naming document types and a document naming view
        /// types. The Contains checks keep a pair named on both sides from being linked twice, and
        /// types not installed from a plug-in are missing from the tables and skipped.
        /// </summary>
        private void InstallDocViewRelations()
        {
            foreach (ViewAttribute va in _ViewAttrTable.Keys)
            {
                ViewType view = _ViewAttrTable[va] as ViewType;
                if (va.DocumentTypes != null)
                {
                    foreach (Type t in va.DocumentTypes)
                    {
                        DocType dt = _DocTypeTable[t] as DocType;
                        if (dt != null)
                        {
                            if (!dt.ViewTypes.Contains(view))
                                dt.ViewTypes.Add(view);
                            if (!view.DocTypes.Contains(dt))
                                view.DocTypes.Add(dt);
                        }
                    }
                }
            }

            foreach (DocumentAttribute da in _DocAttrTable.Keys)
            {
                DocType doc = _DocAttrTable[da] as DocType;
                if (da.ViewTypes != null)
                {
                    foreach (Type t in da.ViewTypes)
                    {
                        ViewType vt = _ViewTypeTable[t] as ViewType;
                        if (vt != null)
                        {
                            if (!doc.ViewTypes.Contains(vt))
                                doc.ViewTypes.Add(vt);
                            if (!vt.DocTypes.Contains(doc))
                                vt.DocTypes.Add(doc);
                        }
                    }
                }
            }

            {
                // Any document type still without a view gets DefaultView, linked both ways; a
                // document class whose attribute names no views, and that no view names, ends up
                // with DefaultView alone.
                ViewType am = _ViewTypeTable[typeof(Studio.UI.DefaultView)] as ViewType;
                foreach (DocType dt in _DocTypeTable.Values)
                {
                    if (dt.ViewTypes.Count <= 0)
                    {
                        dt.ViewTypes.Add(am);
                        am.DocTypes.Add(dt);
                    }
                }
            }
        }

        #region Item recursive installation (doc->children)

        /// <summary>
        /// Builds a separate DocType for the same class and keeps it only in the _DocumentType
        /// tables, not in the shared list.
        /// </summary>
        private DocType InstallItem(DocumentAttribute attr, Type type)
        {
            DocType item = new DocType(attr, type);
            _DocumentTypeTable.Add(type, item);
            _DocumentAttrTable.Add(attr, item);
            return item;
        }

        private void InstallDocsChildren()
        {
            foreach (DocType doc in DocumentTypes.Items)
            {
                InstallChildren(doc);
            }
        }

        /// <summary>
        /// For each property marked SubDocuments whose type is List&lt;T&gt; with T an installed
        /// document class, adds a DocumentProperty named after the property to the document's
        /// children; any other T is skipped.
        /// </summary>
        private void InstallChildren(DocType doc)
        {
            if (doc.Object == null)
                return;
            foreach (PropertyInfo info in doc.Object.GetProperties())
            {
                SubDocumentsAttribute[] attributes = (SubDocumentsAttribute[])info.GetCustomAttributes(typeof(SubDocumentsAttribute), false);
                if (attributes.Length > 0)
                {
                    Type genericType = info.PropertyType;
                    if (genericType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        Type subtype = genericType.GetGenericArguments()[0];
                        if (_DocTypeTable.ContainsKey(subtype))
                        {
                            DocType subdoc = (DocType)_DocTypeTable[subtype];
                            DocumentProperty sdp = new DocumentProperty(subdoc);
                            sdp.Name = info.Name;
                            doc.Children.Add(sdp);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
