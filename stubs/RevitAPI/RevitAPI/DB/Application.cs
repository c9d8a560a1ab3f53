// Stand-in for Autodesk Revit's RevitAPI.dll (Revit cannot run here): application, attributes, exceptions,
// transactions, failures and units. Only the members the Revit line calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    /// <summary>
    /// In-memory Revit application: it hands out documents without reading their files, parses a
    /// tab-separated shared parameter file, and keeps transaction counts, failure options and unit
    /// format options per object.
    /// </summary>
    public class Application
    {
        /// <summary>Stand-in: the running application (one per test).</summary>
        public Application()
        {
        }

        internal List<Document> OpenDocuments { get; } = new List<Document>();

        public AddInId ActiveAddInId { get; set; } = new AddInId(Guid.Empty);
        public Creation.Application Create { get; } = new Creation.Application();
        public string SharedParametersFilename { get; set; } = string.Empty;
        /// <summary>
        /// A fixed, settable value in this stub; Revit reports the version actually running.
        /// </summary>
        public string VersionNumber { get; set; } = "2020";

        public DocumentSet Documents => new DocumentSet(OpenDocuments);

        public Document OpenDocumentFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new Exceptions.FileNotFoundException("The file " + fileName + " does not exist.");
            }
            // Only the file's existence is checked; its content is never read, and only the exact
            // lower-case ".rfa" extension yields a family document.
            return new Document(this, Path.GetFileNameWithoutExtension(fileName), Path.GetExtension(fileName) == ".rfa");
        }

        public Document NewFamilyDocument(string templateFileName)
        {
            if (!File.Exists(templateFileName))
            {
                throw new Exceptions.FileNotFoundException("The family template " + templateFileName + " does not exist.");
            }
            return new Document(this, "Family1", true);
        }

        /// <summary>Reads the shared parameter text file (GROUP and PARAM lines, tab separated).</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename))
            {
                return null;
            }
            var groups = new Dictionary<string, DefinitionGroup>();
            var file = new DefinitionFile();
            foreach (var cells in File.ReadAllLines(SharedParametersFilename).Select(l => l.Split('\t')))
            {
                if (cells[0] == "GROUP" && cells.Length > 2)
                {
                    groups[cells[1]] = new DefinitionGroup(cells[2]);
                    file.Groups.Items.Add(groups[cells[1]]);
                }
                else if (cells[0] == "PARAM" && cells.Length > 5 && groups.TryGetValue(cells[5], out var group))
                {
                    // Only the name and GUID of each PARAM line are kept; data type, visibility
                    // and the other columns Revit reads are dropped, and a line naming an unknown
                    // group is skipped.
                    group.Definitions.Items.Add(new ExternalDefinition(cells[2], new Guid(cells[1])));
                }
            }
            return file;
        }
    }

    /// <summary>The application an add-in sees at start-up (UIControlledApplication.ControlledApplication).</summary>
    public class ControlledApplication
    {
        /// <summary>Stand-in.</summary>
        public ControlledApplication(Application application)
        {
            VersionNumber = application.VersionNumber;
        }

        public string VersionNumber { get; }
    }

    /// <summary>Application.Documents of Revit.</summary>
    public class DocumentSet : APIObject, System.Collections.IEnumerable
    {
        private readonly List<Document> _items;

        internal DocumentSet(IEnumerable<Document> items)
        {
            _items = items.ToList();
        }

        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum RegenerationOption
    {
        Manual
    }

    public enum TransactionMode
    {
        Manual
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option)
        {
            Option = option;
        }

        public RegenerationOption Option { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode)
        {
            Mode = mode;
        }

        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException
    {
        public ApplicationException(string message) : base(message)
        {
        }
    }

    public class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException(string message) : base(message)
        {
        }
    }

    public class ModificationOutsideTransactionException : InvalidOperationException
    {
        public ModificationOutsideTransactionException(string message) : base(message)
        {
        }
    }

    public class ArgumentException : ApplicationException
    {
        public ArgumentException(string message) : base(message)
        {
        }
    }

    public class FileNotFoundException : ApplicationException
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}

namespace Autodesk.Revit.DB
{
    public class AddInId
    {
        private readonly Guid _guid;

        public AddInId(Guid guid)
        {
            _guid = guid;
        }

        public Guid GetGUID() => _guid;
    }

    public class DefinitionFile : APIObject
    {
        public DefinitionGroups Groups { get; } = new DefinitionGroups();
    }

    public class DefinitionGroups : APIObject, IEnumerable<DefinitionGroup>
    {
        internal List<DefinitionGroup> Items { get; } = new List<DefinitionGroup>();

        public IEnumerator<DefinitionGroup> GetEnumerator() => Items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DefinitionGroup : APIObject
    {
        internal DefinitionGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public Definitions Definitions { get; } = new Definitions();
    }

    public class Definitions : APIObject, IEnumerable<Definition>
    {
        internal List<Definition> Items { get; } = new List<Definition>();

        public IEnumerator<Definition> GetEnumerator() => Items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum TransactionStatus
    {
        Uninitialized,
        Started,
        RolledBack,
        Committed,
        Pending,
        Error,
        Proceed
    }

    public class Transaction : IDisposable
    {
        private readonly Document _document;
        private FailureHandlingOptions _failureHandlingOptions = new FailureHandlingOptions();

        public Transaction(Document document, string name)
        {
            _document = document;
        }

        private TransactionStatus Status { get; set; } = TransactionStatus.Uninitialized;

        public TransactionStatus Start()
        {
            if (Status == TransactionStatus.Started)
            {
                throw new Exceptions.InvalidOperationException("The transaction has already been started.");
            }
            // Open transactions are only counted, so a second one can start on the same document,
            // whereas Revit refuses to start a transaction while another is open there.
            _document.OpenTransactions++;
            return Status = TransactionStatus.Started;
        }

        /// <summary>
        /// Commit never calls the failures preprocessor set in the options, whereas Revit runs it
        /// while committing when failures are posted.
        /// </summary>
        public TransactionStatus Commit() => End(TransactionStatus.Committed);

        public TransactionStatus RollBack() => End(TransactionStatus.RolledBack);

        private TransactionStatus End(TransactionStatus status)
        {
            if (Status != TransactionStatus.Started)
            {
                throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            }
            _document.OpenTransactions--;
            return Status = status;
        }

        public FailureHandlingOptions GetFailureHandlingOptions() => _failureHandlingOptions;

        public void SetFailureHandlingOptions(FailureHandlingOptions options) => _failureHandlingOptions = options;

        public void Dispose()
        {
            if (Status == TransactionStatus.Started)
            {
                RollBack();
            }
        }
    }

    public class FailureHandlingOptions
    {
        internal IFailuresPreprocessor Preprocessor { get; private set; }

        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor)
        {
            Preprocessor = preprocessor;
            return this;
        }

        /// <summary>
        /// The value is ignored and not stored in this stub, unlike Revit.
        /// </summary>
        public FailureHandlingOptions SetForcedModalHandling(bool value) => this;
    }

    public enum FailureProcessingResult
    {
        Continue,
        ProceedWithCommit,
        WaitForUserInput,
        ProceedWithRollBack
    }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    public class FailuresAccessor
    {
        private readonly List<FailureMessageAccessor> _messages;
        private FailureHandlingOptions _options = new FailureHandlingOptions();

        /// <summary>Stand-in: the failures posted in a transaction.</summary>
        public FailuresAccessor(IEnumerable<FailureMessageAccessor> messages)
        {
            _messages = messages.ToList();
        }

        public IList<FailureMessageAccessor> GetFailureMessages() => _messages.ToList();

        /// <summary>
        /// Any message is removed in this stub; Revit only lets warnings be deleted and throws for
        /// errors.
        /// </summary>
        public void DeleteWarning(FailureMessageAccessor failure) => _messages.Remove(failure);

        public FailureHandlingOptions GetFailureHandlingOptions() => _options;

        public void SetFailureHandlingOptions(FailureHandlingOptions options) => _options = options;
    }

    public class FailureMessageAccessor
    {
        private readonly FailureDefinitionId _id;

        /// <summary>Stand-in.</summary>
        public FailureMessageAccessor(FailureDefinitionId id)
        {
            _id = id;
        }

        public FailureDefinitionId GetFailureDefinitionId() => _id;
    }

    public class FailureDefinitionId : IEquatable<FailureDefinitionId>
    {
        /// <summary>Stand-in.</summary>
        public FailureDefinitionId(Guid guid)
        {
            Guid = guid;
        }

        public Guid Guid { get; }

        public bool Equals(FailureDefinitionId other) => !(other is null) && other.Guid == Guid;

        public override bool Equals(object obj) => Equals(obj as FailureDefinitionId);

        public override int GetHashCode() => Guid.GetHashCode();

        public static bool operator ==(FailureDefinitionId left, FailureDefinitionId right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(FailureDefinitionId left, FailureDefinitionId right) => !(left == right);
    }

    public static class BuiltInFailures
    {
        public static class InaccurateFailures
        {
            public static FailureDefinitionId InaccurateCurveBasedFamily { get; } = new FailureDefinitionId(new Guid("1b2bd2a5-0d4f-4a07-a8b4-6c3a2d000001"));
            public static FailureDefinitionId InaccurateRefPlane { get; } = new FailureDefinitionId(new Guid("1b2bd2a5-0d4f-4a07-a8b4-6c3a2d000002"));
        }

        public static class OverlapFailures
        {
            public static FailureDefinitionId DuplicateInstances { get; } = new FailureDefinitionId(new Guid("1b2bd2a5-0d4f-4a07-a8b4-6c3a2d000003"));
        }
    }

    public enum DisplayUnitType
    {
        DUT_METERS,
        DUT_RADIANS
    }

    public enum UnitType
    {
        UT_Length,
        UT_Angle
    }

    public enum UnitSymbolType
    {
    }

    public enum RoundingMethod
    {
    }

    public class FormatOptions : APIObject
    {
        public bool UseDefault { get; set; } = true;
        public DisplayUnitType DisplayUnits { get; set; }
        public UnitSymbolType UnitSymbol { get; set; }
        public RoundingMethod RoundingMethod { get; set; }
        public double Accuracy { get; set; } = 0.01;

        /// <summary>Stand-in for Revit's copy constructor.</summary>
        internal FormatOptions Copy() => (FormatOptions)MemberwiseClone();
    }

    public class Units : APIObject
    {
        private readonly Dictionary<UnitType, FormatOptions> _options = new Dictionary<UnitType, FormatOptions>();

        public FormatOptions GetFormatOptions(UnitType unitType)
        {
            return _options.TryGetValue(unitType, out var options) ? options : _options[unitType] = new FormatOptions();
        }
    }
}
