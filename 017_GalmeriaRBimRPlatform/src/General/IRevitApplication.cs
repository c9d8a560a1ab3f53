/*
 * Serves as the application-level entry point. It gives access to the built-in id catalogues, the
 * typed factories and the analysis factories. It also opens documents and shared-parameter files,
 * shows task dialogs and builds or looks up storage schemas. A document reaches back to it through
 * IRevitDocument.Application.
 */
using System;
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Analysis;
using Galmeria.RBim.RPlatform.Application;

namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitApplication {
        IBuiltInCategories BuiltInCategories { get; }
        IBuiltInParameters BuiltInParameters { get; }
        IBuiltInParameterGroups BuiltInParameterGroups { get; }
        IBuiltInFailures BuiltInFailures { get; }
        IElementTypeObjects ElementTypeObjects { get; }
        ISpatialFieldManagerFactory SpatialFieldManagerFactory { get; }
        ITypedObjectsFactories Factories { get; }
        IAnalysisDisplaySettingsFactory AnalysisDisplaySettingsFactory { get; }
        /// <summary>
        /// This settable file name sits beside OpenSharedParameterFile, which has no path parameter
        /// of its own.
        /// </summary>
        string SharedParametersFileName { get; set; }
        IRevitDocument OpenDocumentFile(string fileName);
        IRevitDefinitionFile OpenSharedParameterFile();
        void ShowTaskDialog(string caption, string message);
        /// <summary>
        /// Unlike ShowTaskDialog, this returns a bool for the yes or no answer.
        /// </summary>
        bool ShowTaskDialogYesNo(string caption, string message);
        /// <summary>
        /// CreateSchemaBuilder starts a new schema under a Guid, and GetSchema looks an existing
        /// one up by its Guid.
        /// </summary>
        IRevitSchemaBuilder CreateSchemaBuilder(Guid guid);
        IRevitSchema GetSchema(Guid schemaId);
        IEnumerable<IRevitDocument> GetDocuments();
        IRevitTaskDialog CreateTaskDialog(string title);
        IRevitDocument NewFamilyDocument(string familyTemplateDocument);
    }
}
