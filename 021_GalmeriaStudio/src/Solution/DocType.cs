/*
 * Holds the document types. DocType keeps the view types a document can be shown in, picks a
 * default view and creates document instances. AnyFileDocumentType is a single "Все файлы" type,
 * and its documents are always AnyFileDocument.
 */
using System;
using System.Linq;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Attributes;
using Galmeria.Reflection;
using Galmeria.Studio.Core;

namespace Galmeria.Studio.Solution
{
    class DocType : ItemType, IDocumentType
    {
        IViewType IDocumentType.DefaultViewType
        {
            get { return DefaultViewType; }
            // A value that is not a ViewType becomes null here, and the setter then ignores it.
            set { DefaultViewType = value as ViewType; }
        }
        IViewTypes IDocumentType.ViewTypes { get { return ViewTypes; } }

        public string DefaultFolder { get; set; }
        public Enum IconSmall { get; set; }

        ViewType _DefaultViewType;
        ViewTypeList _ViewTypes;

        public ViewTypeList ViewTypes { get { return _ViewTypes; } }
        public ViewType DefaultViewType
        {
            get
            {
                // Falls back lazily to the first registered view type; with an empty list the
                // result stays null.
                if (_DefaultViewType == null && _ViewTypes.Count > 0)
                    _DefaultViewType = ViewTypes[0] as ViewType;

                return _DefaultViewType;
            }
            set
            {
                IViewType dt = value;
                // Null is ignored, so assigning null never clears an existing default.
                if (dt == null)
                    return;

                // Only a view type already in ViewTypes may become the default.
                if (!_ViewTypes.Contains(dt))
                    throw new Exception("View Type not found.");

                _DefaultViewType = dt as ViewType;
            }
        }

        protected override IItemObject CreateItem(IItemType type)
        {
            // Uses reflection to build Document<T> closed over this type's Object type, passing
            // this type to its constructor.
            Type t = typeof(Document<>).MakeGenericType(this.Object);
            return Activator.CreateInstance(t, type as DocType) as IItemObject;
        }

        public DocType(DocumentAttribute da, Type type)
            : base(da, type)
        {
            _ViewTypes = new ViewTypeList();
            _DefaultViewType = null;
            DefaultFolder = da.DefaultFolder;
        }
    }

    class AnyFileDocumentType : DocType
    {
        static DocumentAttribute _attribute;

        static AnyFileDocumentType()
        {
            // One attribute, built once by the static constructor, is shared by every instance;
            // "*" is its only file extension.
            _attribute = new DocumentAttribute("Все файлы", "");
            _attribute.FileExt = new string[] { "*" };
            _attribute.User = false;
            _attribute.Visible = true;
        }

        public AnyFileDocumentType() : base(_attribute, null)
        {
            IsVisible = true;
        }

        protected override IItemObject CreateItem(IItemType type)
        {
            // Creates an AnyFileDocument directly instead of the base class's reflective
            // Document<> construction.
            return new AnyFileDocument(type as DocType);
        }
    }
}
