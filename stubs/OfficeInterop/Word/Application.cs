// Stand-in for Microsoft Word's automation interface (Word cannot run here): an application holds its documents in
// memory; the members are only those 020's MSWordReport and MSWordReportGenerator call.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Keeps Word applications and their documents in memory. Each application joins a shared list
    /// until Quit, and adding a document makes it the active one. Selection, StoryRanges and the
    /// late-bound custom properties are read from the active or given document.
    /// </summary>
    public enum WdDefaultTableBehavior
    {
        wdWord8TableBehavior = 0,
        wdWord9TableBehavior = 1
    }

    public enum WdAutoFitBehavior
    {
        wdAutoFitFixed = 0,
        wdAutoFitContent = 1,
        wdAutoFitWindow = 2
    }

    /// <summary>
    /// One running Word. Started applications stay in <see cref="Running"/> until they quit, as a visible Word stays
    /// open after the caller lets go of it.
    /// </summary>
    public class ApplicationClass
    {
        private static readonly List<ApplicationClass> _running = new List<ApplicationClass>();
        private readonly Documents _documents;

        public ApplicationClass()
        {
            _documents = new Documents(this);
            lock (_running)
                _running.Add(this);
        }

        public static IList<ApplicationClass> Running
        {
            get { lock (_running) return _running.ToArray(); }
        }

        public bool Visible { get; set; }

        public Documents Documents
        {
            get { return _documents; }
        }

        public Document ActiveDocument { get; internal set; }

        /// <summary>The insertion point: the end of the active document's main text.</summary>
        public Selection Selection
        {
            get
            {
                if (ActiveDocument == null)
                    throw new COMException("This command is not available because no document is open.");
                // Each call wraps the whole main text in a new object, whereas Word's selection is
                // one object that follows the cursor and sits at the start of a new document.
                return new Selection(ActiveDocument.Content);
            }
        }

        public float MillimetersToPoints(float Millimeters)
        {
            return Millimeters * 72f / 25.4f;
        }

        public void Quit()
        {
            lock (_running)
                _running.Remove(this);
        }
    }

    public class Selection
    {
        internal Selection(Range range)
        {
            Range = range;
        }

        public Range Range { get; private set; }
    }

    public class Documents : IEnumerable
    {
        private readonly List<Document> _items = new List<Document>();
        private readonly ApplicationClass _application;

        internal Documents(ApplicationClass application)
        {
            _application = application;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// A new document, blank (template missing) or a copy of the template file (see <see cref="DocumentTemplate"/>).
        /// </summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            // NewTemplate, DocumentType and Visible are ignored, unlike Word, which honours them.
            var document = new Document(_application);
            var path = Template as string;
            if (Template != null && !(Template is Missing) && !string.IsNullOrEmpty(path))
            {
                if (!File.Exists(path))
                    throw new COMException("This file could not be found. (" + path + ")");
                DocumentTemplate.Load(document, path);
            }
            _items.Add(document);
            _application.ActiveDocument = document;
            return document;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public interface _Document
    {
        void Activate();
    }

    public class Document : _Document
    {
        private readonly ApplicationClass _application;
        private readonly Tables _tables;
        private readonly List<Section> _sections = new List<Section>();
        private readonly DocumentProperties _properties = new DocumentProperties();

        internal Document(ApplicationClass application)
        {
            _application = application;
            _tables = new Tables(this);
            Content = new Range(this);
            _sections.Add(new Section(this));
        }

        /// <summary>The main text story.</summary>
        public Range Content { get; private set; }

        public Tables Tables
        {
            get { return _tables; }
        }

        public IEnumerable Sections
        {
            get { return _sections; }
        }

        /// <summary>The main text first, then each section's headers and footers.</summary>
        public IEnumerable StoryRanges
        {
            get
            {
                var stories = new List<Range> { Content };
                foreach (Section section in _sections)
                {
                    foreach (HeaderFooter header in section.Headers)
                        stories.Add(header.Range);
                    foreach (HeaderFooter footer in section.Footers)
                        stories.Add(footer.Range);
                }
                return stories;
            }
        }

        /// <summary>Late bound as in Word: reached through InvokeMember("Item") and then "Value".</summary>
        public object CustomDocumentProperties
        {
            get { return _properties; }
        }

        internal DocumentProperties Properties
        {
            get { return _properties; }
        }

        internal Section FirstSection
        {
            get { return _sections[0]; }
        }

        public void Activate()
        {
            _application.ActiveDocument = this;
        }
    }

    public class DocumentProperties : IEnumerable
    {
        private readonly List<DocumentProperty> _items = new List<DocumentProperty>();

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>A property by name; a name the document does not hold is an error, as in Word.</summary>
        public DocumentProperty this[object Index]
        {
            get
            {
                // The index is always matched as a name, whereas Word also takes a one-based
                // number.
                var found = _items.Find(p => p.Name == System.Convert.ToString(Index));
                if (found == null)
                    throw new COMException("Invalid procedure call or argument (no property '" + Index + "').");
                return found;
            }
        }

        internal void Add(string name, object value)
        {
            _items.Add(new DocumentProperty(name, value));
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class DocumentProperty
    {
        internal DocumentProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }
}
