using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Galmeria.RBim.RPlatform.Analysis;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Analysis;
using Galmeria.RPlatform.Realization.Application;

namespace Galmeria.RPlatform.Realization.General
{
    /// <summary>
    /// Wraps the host application: built-in ids, factories, extensible storage schemas, dialogs and
    /// documents.
    /// </summary>
    public sealed class RevitApplication : IRevitApplication
    {
        public RevitApplication(Autodesk.Revit.ApplicationServices.Application application)
        {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));

            Application = application;
        }

        public Autodesk.Revit.ApplicationServices.Application Application { get; }

        /// <summary>
        /// These helpers are created once per wrapper and kept for its lifetime.
        /// </summary>
        public IBuiltInCategories BuiltInCategories { get; } = new BuiltInCategories();
        public IBuiltInParameters BuiltInParameters { get; } = new BuiltInParameters();
        public IBuiltInParameterGroups BuiltInParameterGroups { get; } = new BuiltInParameterGroups();
        public IBuiltInFailures BuiltInFailures { get; } = new BuiltInFailures();
        public IElementTypeObjects ElementTypeObjects { get; } = new ElementTypeObjects();
        /// <summary>
        /// One shared instance, unlike the per-wrapper members above.
        /// </summary>
        public ISpatialFieldManagerFactory SpatialFieldManagerFactory => RevitSpatialFieldManagerFactory.Instance;
        public ITypedObjectsFactories Factories { get; } = new TypedObjectsFactories();
        public IAnalysisDisplaySettingsFactory AnalysisDisplaySettingsFactory { get; } = new AnalysisDisplaySettingsFactory();

        /// <summary>
        /// Reads and writes go straight to the host application, so setting this changes the shared
        /// parameter file for the whole host session.
        /// </summary>
        public string SharedParametersFileName
        {
            get { return Application.SharedParametersFilename; }
            set { Application.SharedParametersFilename = value; }
        }

        public IRevitDocument OpenDocumentFile(string fileName)
        {
            // Null or empty names are rejected before the host is called.
            Guard.ThrowIf.Argument.IsNullOrEmpty(fileName, nameof(fileName));

            // Each call makes a new wrapper, so two calls for one document give distinct objects.
            return new RevitDocument(Application.OpenDocumentFile(fileName));
        }

        /// <summary>
        /// Null when no shared parameter file is set or it cannot be read.
        /// </summary>
        public IRevitDefinitionFile OpenSharedParameterFile()
        {
            var definitionFile = Application.OpenSharedParameterFile();
            return definitionFile == null ? null : new RevitDefinitionFile(definitionFile);
        }

        public void ShowTaskDialog(string caption, string message)
        {
            TaskDialog.Show(caption, message);
        }

        public bool ShowTaskDialogYesNo(string caption, string message)
        {
            // Only Yes gives true; any other result of the dialog gives false.
            return TaskDialog.Show(caption, message, TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No) == Autodesk.Revit.UI.TaskDialogResult.Yes;
        }

        public IRevitSchemaBuilder CreateSchemaBuilder(Guid guid)
        {
            // The guid becomes the id of the schema being built.
            return new RevitSchemaBuilder(new SchemaBuilder(guid));
        }

        /// <summary>
        /// Null when no schema with this id exists in the session.
        /// </summary>
        public IRevitSchema GetSchema(Guid schemaId)
        {
            var schema = Schema.Lookup(schemaId);
            return schema == null ? null : new RevitSchema(schema);
        }

        public IEnumerable<IRevitDocument> GetDocuments()
        {
            // Lazy: documents are read and wrapped during enumeration, and every enumeration makes
            // new wrappers.
            return Application.Documents.Cast<Document>().Select(document => new RevitDocument(document));
        }

        public IRevitTaskDialog CreateTaskDialog(string title)
        {
            return new RevitTaskDialog(new TaskDialog(title));
        }

        public IRevitDocument NewFamilyDocument(string familyTemplateDocument)
        {
            // The template path must be non-empty.
            Guard.ThrowIf.Argument.IsNullOrEmpty(familyTemplateDocument, nameof(familyTemplateDocument));

            return new RevitDocument(Application.NewFamilyDocument(familyTemplateDocument));
        }
    }
}
