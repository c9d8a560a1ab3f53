// Studio SDK: workspace, projects, documents, views and their types.
using System;
using System.Collections;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Solution
{
    /// <summary>An object made from an IItemType (a document, a project, the workspace).</summary>
    public interface IItemObject : IItemComposite
    {
        /// <summary>
        /// The instance this item wraps; compare ItemType, which is the registered type it came
        /// from.
        /// </summary>
        object Object { get; }
        IItemType ItemType { get; }
        void Create();
    }

    /// <summary>A registered type of document, project or view: its file extensions and the object it creates.</summary>
    public interface IItemType : IItem
    {
        string[] FileExt { get; }
        bool IsAutoLoad { get; }
        bool User { get; }
        bool IsVisible { get; }
        /// <summary>
        /// A System.Type, unlike IItemObject.Object, which is an instance.
        /// </summary>
        Type Object { get; }
        IItemObject Create();
    }

    /// <summary>
    /// Besides the lookups of IItemCollection, entries can also be found by a Type.
    /// </summary>
    public interface IItemTypes<K> : IItemCollection<K> where K : IItem
    {
        K this[Type type] { get; }
    }

    public interface IDocumentType : IItemType
    {
        IViewType DefaultViewType { get; set; }
        IViewTypes ViewTypes { get; }
        string DefaultFolder { get; set; }
        Enum IconSmall { get; set; }
    }

    public interface IPrjType : IItemType
    {
        Enum IconSmall { get; set; }
    }

    public interface IViewType : IItemType
    {
        IDocumentTypeCollection DocTypes { get; }
        /// <summary>
        /// Takes the document the new view shows, so one view type can make a separate view for
        /// each document.
        /// </summary>
        IView CreateInstance(IDocument document);
    }

    public interface IDocumentTypeCollection : IItemTypes<IDocumentType>
    {
    }

    public interface IProjectTypeCollection : IItemTypes<IPrjType>
    {
    }

    public interface IViewTypes : IEnumerable
    {
        IViewType this[int index] { get; }
        int Count { get; }
        bool Contains(IViewType viewType);
        /// <summary>
        /// Returns an int, in the manner of IList.Add.
        /// </summary>
        int Add(IViewType item);
        void Remove(IViewType item);
        void Clear();
    }

    public interface IDocument : IItemObject, IPersistent
    {
        IDocumentType DocType { get; }
        IViews Views { get; }
        bool IsVisible { get; }
        IView OpenView();
        void UpdateViews();
    }

    public interface IDocuments : IEnumerable
    {
        /// <summary>
        /// Documents can be reached both by name and by position.
        /// </summary>
        IDocument this[string name] { get; }
        IDocument this[int index] { get; }
        int Count { get; }
        int Add(IDocument item);
        void Remove(IDocument item);
        void Clear();
    }

    public interface IProject : IItemObject, IPersistent
    {
        IPrjType PrjType { get; }
        IDocuments Documents { get; }
        string DataBasePath { get; set; }
        bool IsDefaultDataBase { get; set; }
        IDocument GetDocument(object document);
    }

    public interface IProjects : IEnumerable
    {
        IProject this[string name] { get; }
        IProject this[int index] { get; }
        int Count { get; }
        int Add(IProject item);
        void Remove(IProject item);
        void Clear();
    }

    /// <summary>
    /// Handlers of IWorkspace.OnValidateProjectFile get the project file's path.
    /// </summary>
    public delegate bool ValidateProjectDelegate(string projectPath);

    /// <summary>The open workspace: its projects and their documents.</summary>
    public interface IWorkspace : IItemObject, IPersistent
    {
        /// <summary>Asked before a project file is opened; false refuses the file.</summary>
        event ValidateProjectDelegate OnValidateProjectFile;

        IProjects Projects { get; }
        IDocuments Documents { get; }
        bool ShowCategorized { get; set; }
        bool ShowAlphabetical { get; set; }
        IProject AddFromFile(string path);
        /// <summary>
        /// The optional parameters default to isDefaultDb true and dbPath null, so a call that
        /// passes only the type and path uses those values.
        /// </summary>
        IProject AddNew(IPrjType type, string path, bool isDefaultDb = true, string dbPath = null);
        void SaveAll();
        /// <summary>
        /// Returns a bool, where SaveAll returns nothing.
        /// </summary>
        bool UserSave();
        void Create();
        void CloseNoSave();
    }

    /// <summary>A window showing a document.</summary>
    public interface IView
    {
        IDocument Document { get; }
        /// <summary>
        /// A System.Windows.Forms.Control rather than a WPF element.
        /// </summary>
        System.Windows.Forms.Control Control { get; }
        bool IsOpen { get; set; }
        /// <summary>
        /// Document has only a getter, so this call is how a view is given the document it shows.
        /// </summary>
        void Create(IDocument document);
        void OnActivate();
        void Update();
    }

    public interface IViews : IEnumerable
    {
        IView this[int index] { get; }
        int Count { get; }
        bool Contains(IView view);
        int Add(IView item);
        void Remove(IView item);
    }
}
