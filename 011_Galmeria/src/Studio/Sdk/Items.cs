// Studio SDK: the base classes of item types and of the files the Studio keeps (workspace, projects, documents).
using System;
using System.Collections;
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Solution
{
    /// <summary>
    /// A type registered by an attribute (Document, Project, View) on a class: its name, text, icon and file
    /// extensions come from the attribute; Create makes an object of it.
    /// </summary>
    public abstract class ItemType : ItemComposite, IItemType
    {
        private Type _object;

        protected ItemType(Galmeria.Reflection.ItemAttribute attribute, Type type)
        {
            _object = type;
            Name = attribute.Name as string;
            Text = attribute.Text as string;
            Category = attribute.Category as string;
            Description = attribute.Description as string;
            Image = attribute.Icon as Enum;
            IsVisible = attribute.Visible;
            var document = attribute as DocumentAttribute;
            var project = attribute as ProjectAttribute;
            FileExt = document != null ? document.FileExt : project != null ? project.FileExt : new string[0];
            User = document == null || document.User;
            if (document != null)
            {
                Creator = document.Creator;
                Serializer = document.Serializer;
            }
        }

        /// <summary>The IObjectCreator that makes a new object of the type (the attribute's Creator), if it names one.</summary>
        public Type Creator { get; set; }

        /// <summary>The IObjectSerializer that writes and reads the type's files (the attribute's Serializer), if it names one.</summary>
        public Type Serializer { get; set; }

        public string[] FileExt { get; protected set; }
        public bool IsAutoLoad { get; set; }
        public bool User { get; set; }
        public bool IsVisible { get; set; }

        /// <summary>The class the attribute sits on.</summary>
        public Type Object
        {
            get { return _object; }
            set { _object = value; }
        }

        public IItemObject Create()
        {
            return CreateItem(this);
        }

        protected abstract IItemObject CreateItem(IItemType type);
    }

    /// <summary>
    /// A file of the Studio: Open reads it (Deserialize), Save writes it (Serialize); Path, Name and IsDirty follow.
    /// </summary>
    public abstract class PersistentItem<T> : ItemComposite, IItemObject, IPersistent
    {
        private readonly ItemType _itemType;
        private string _path;

        protected PersistentItem(ItemType type)
        {
            _itemType = type;
            if (type != null)
            {
                Image = type.Image;
            }
        }

        public event EventHandler PathChanged;

        public IItemType ItemType
        {
            get { return _itemType; }
        }

        public T Object { get; set; }

        object IItemObject.Object
        {
            get { return Object; }
        }

        public string Path
        {
            get { return _path; }
        }

        public bool IsOpened { get; protected set; }

        public bool IsDirty { get; set; }

        public void SetDirty()
        {
            IsDirty = true;
        }

        private bool _isChecked;

        public event EventHandler CheckedChanged;

        /// <summary>Checked: chosen (to be saved, for instance) in a list of items.</summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Sets the path; the name becomes the file name, the text the name without extension (Item raises OnNameChanged).</summary>
        protected virtual void SetPath(string path)
        {
            _path = path;
            Name = System.IO.Path.GetFileName(path);
            Text = System.IO.Path.GetFileNameWithoutExtension(path);
            if (PathChanged != null) PathChanged(this, EventArgs.Empty);
        }

        protected abstract void Serialize();

        protected abstract void Deserialize();

        public virtual void Open(string path)
        {
            SetPath(path);
            Deserialize();
            IsDirty = false;
            IsOpened = true;
        }

        /// <summary>A new object of the type (its parameterless constructor, if it has one).</summary>
        public virtual void Create()
        {
            if (Object == null && typeof(T) != typeof(object) && typeof(T).GetConstructor(Type.EmptyTypes) != null)
                Object = Activator.CreateInstance<T>();
            IsOpened = true;
            IsDirty = true;
        }

        /// <summary>
        /// Bound to an existing file (a project's document, an added file): it is read when opened, and until then
        /// it holds nothing that a save could write over the file.
        /// </summary>
        public virtual void Create(string path)
        {
            SetPath(path);
        }

        public virtual void Save()
        {
            Serialize();
            IsDirty = false;
        }

        /// <summary>Saved under the path, in its folder (made when missing: a new project gets a folder of its own).</summary>
        public virtual void SaveAs(string path)
        {
            SetPath(path);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            Save();
        }

        /// <summary>Closed: what was read from the file (its children) goes.</summary>
        public virtual void Close()
        {
            Children.Clear();
            IsOpened = false;
        }

        /// <summary>Takes this item out of its parent.</summary>
        public virtual void Remove()
        {
            if (Parent != null) Parent.Children.Remove(this);
        }
    }

    /// <summary>
    /// A document: a file of a DocumentType with the views open on it. It starts in its type's category; its type's
    /// creator and serializer, where the type names them, make its object and write and read its file.
    /// </summary>
    public class Document<T> : PersistentItem<T>, IDocument
    {
        private readonly ViewCollection _views = new ViewCollection();

        public Document(ItemType type)
            : base(type)
        {
            if (type != null)
            {
                Category = type.Category;
            }
        }

        public override void Create()
        {
            ItemType type = (ItemType)ItemType;
            if (Object == null && type != null && type.Creator != null)
                Object = (T)((IObjectCreator)Activator.CreateInstance(type.Creator)).Create();
            base.Create();
        }

        public IDocumentType DocType
        {
            get { return ItemType as IDocumentType; }
        }

        public IViews Views
        {
            get { return _views; }
        }

        /// <summary>Shown in the workspace tree unless its document type is hidden.</summary>
        public virtual bool IsVisible
        {
            get { return DocType == null || DocType.IsVisible; }
        }

        /// <summary>Opens a view of the document type's default view type; a document not read yet is read first.</summary>
        public virtual IView OpenView()
        {
            if (DocType == null || DocType.DefaultViewType == null) return null;
            if (!IsOpened) Open(Path);
            return DocType.DefaultViewType.CreateInstance(this);
        }

        public virtual void UpdateViews()
        {
            foreach (IView view in _views) view.Update();
        }

        private IObjectSerializer TypeSerializer
        {
            get
            {
                ItemType type = (ItemType)ItemType;
                return type == null || type.Serializer == null ? null : (IObjectSerializer)Activator.CreateInstance(type.Serializer);
            }
        }

        /// <summary>The object is written by its type's serializer, else as XML (XmlSerializer of its runtime type).</summary>
        protected override void Serialize()
        {
            if (Object == null) return;
            IObjectSerializer typeSerializer = TypeSerializer;
            if (typeSerializer != null)
            {
                typeSerializer.Serialize(Path, Object);
                return;
            }
            var serializer = new System.Xml.Serialization.XmlSerializer(Object.GetType());
            using (var stream = System.IO.File.Create(Path))
                serializer.Serialize(stream, Object);
        }

        protected override void Deserialize()
        {
            IObjectSerializer typeSerializer = TypeSerializer;
            if (typeSerializer != null)
            {
                Object = (T)typeSerializer.Deserialize(Path);
                return;
            }
            if (!System.IO.File.Exists(Path) || typeof(T) == typeof(object)) return;
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (var stream = System.IO.File.OpenRead(Path))
                Object = (T)serializer.Deserialize(stream);
        }

        public override void Close()
        {
            foreach (IView view in new List<IView>(EnumerateViews())) _views.Remove(view);
            base.Close();
        }

        private IEnumerable<IView> EnumerateViews()
        {
            foreach (IView view in _views) yield return view;
        }

        private class ViewCollection : IViews
        {
            private readonly List<IView> _list = new List<IView>();

            public IView this[int index] { get { return _list[index]; } }
            public int Count { get { return _list.Count; } }
            public bool Contains(IView view) { return _list.Contains(view); }
            public int Add(IView item) { _list.Add(item); return _list.Count - 1; }
            public void Remove(IView item) { _list.Remove(item); }
            public IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
        }
    }
}
