// Stand-in for Autodesk Revit's RevitAPI.dll (Revit cannot run here). Only the members the Revit line calls.
// The document keeps its elements in memory; members marked "stand-in" do not exist in Revit and let a test build a document.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        private readonly Dictionary<int, Element> _elements = new Dictionary<int, Element>();
        private int _nextId = 100000;

        /// <summary>Stand-in: a new empty project (or family) document of the given application.</summary>
        public Document(ApplicationServices.Application application, string title = "Project1", bool isFamilyDocument = false)
        {
            Application = application ?? new ApplicationServices.Application();
            Title = title;
            IsFamilyDocument = isFamilyDocument;
            Application.OpenDocuments.Add(this);
            if (!isFamilyDocument)
            {
                ProjectInformation = Add(new ProjectInfo { Name = "Project Information", Category = new Category(BuiltInCategory.OST_ProjectInformation, "Project Information") });
            }
            else
            {
                FamilyManager = new FamilyManager();
            }
            Phases.Append(Add(new Phase { Name = "New Construction" }));
        }

        /// <summary>Stand-in: puts an element into the document and gives it an id.</summary>
        public T Add<T>(T element) where T : Element
        {
            element.Id = new ElementId(_nextId++);
            element.Document = this;
            element.UniqueId = Guid.NewGuid() + "-" + element.Id.IntegerValue.ToString("x8");
            _elements[element.Id.IntegerValue] = element;
            return element;
        }

        internal IEnumerable<Element> Elements => _elements.Values;

        internal int OpenTransactions { get; set; }

        public ApplicationServices.Application Application { get; }
        public Creation.Document Create => new Creation.Document(this);
        public Creation.FamilyItemFactory FamilyCreate => new Creation.FamilyItemFactory(this);
        public FamilyManager FamilyManager { get; }
        public BindingMap ParameterBindings { get; } = new BindingMap();
        public PhaseArray Phases { get; } = new PhaseArray();
        public ProjectInfo ProjectInformation { get; }
        public View ActiveView { get; set; }
        public Family OwnerFamily { get; set; }
        public bool IsFamilyDocument { get; }
        public bool IsModifiable => OpenTransactions > 0;
        public bool IsValidObject { get; private set; } = true;
        public string PathName { get; private set; } = string.Empty;
        public string Title { get; private set; }

        public Element GetElement(ElementId id)
        {
            return id != null && _elements.TryGetValue(id.IntegerValue, out var element) ? element : null;
        }

        public Element GetElement(string uniqueId)
        {
            return _elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);
        }

        public ICollection<ElementId> Delete(ElementId elementId)
        {
            RequireTransaction();
            return _elements.Remove(elementId.IntegerValue) ? new List<ElementId> { elementId } : new List<ElementId>();
        }

        /// <summary>
        /// The phase is ignored in this stub, while Revit returns only a space in the given phase.
        /// </summary>
        public Space GetSpaceAtPoint(XYZ point, Phase phase)
        {
            return _elements.Values.OfType<Space>().FirstOrDefault(s => s.IsPointInSpace(point));
        }

        public Units GetUnits() => new Units();

        public void Regenerate()
        {
        }

        public void Save()
        {
        }

        /// <summary>
        /// This stub only renames the document, writes no file and ignores the options, while Revit
        /// writes the file and throws if it exists unless OverwriteExistingFile is set.
        /// </summary>
        public void SaveAs(string filepath, SaveAsOptions options)
        {
            PathName = filepath;
            Title = System.IO.Path.GetFileNameWithoutExtension(filepath);
        }

        public bool Close(bool saveModified)
        {
            IsValidObject = false;
            Application.OpenDocuments.Remove(this);
            return true;
        }

        public Document EditFamily(Family loadedFamily) => throw StandIn.NotAvailable("Document.EditFamily");

        public Family LoadFamily(Document targetDocument) => throw StandIn.NotAvailable("Document.LoadFamily");

        public bool LoadFamily(string filename, out Family family) => LoadFamily(filename, null, out family);

        public bool LoadFamily(string filename, IFamilyLoadOptions familyLoadOptions, out Family family)
        {
            RequireTransaction();
            family = null;
            if (!System.IO.File.Exists(filename))
            {
                return false;
            }
            family = Add(new Family { Name = System.IO.Path.GetFileNameWithoutExtension(filename) });
            return true;
        }

        internal void RequireTransaction()
        {
            if (!IsModifiable)
            {
                throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
            }
        }
    }

    public class ProjectInfo : Element
    {
    }

    public class Phase : Element
    {
    }

    public class PhaseArray : APIObject, System.Collections.IEnumerable
    {
        private readonly List<Phase> _items = new List<Phase>();

        public void Append(Phase phase) => _items.Add(phase);

        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class SaveAsOptions
    {
        public bool OverwriteExistingFile { get; set; }
    }

    /// <summary>Stand-in helper (not in Revit): what the stand-in cannot compute.</summary>
    internal static class StandIn
    {
        public static NotSupportedException NotAvailable(string member)
        {
            return new NotSupportedException(member + " needs Revit; the Revit API stand-in does not compute it.");
        }
    }
}
