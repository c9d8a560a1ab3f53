/*
 * Helpers for a Revit document. One tells a live project apart from other documents. The other
 * adds a shared parameter element by looking up its GUID in the configured shared parameter file.
 * The application's file setting is pointed at that file only while the lookup and creation run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Guard;
using Galmeria.RBim.RPlatform.Application;

namespace Galmeria.RPlatform.Realization.Extensions
{
    public static class DocumentExtensions
    {
        public static bool IsProject(this Document document)
        {
            ThrowIf.Argument.IsNull(document, nameof(document));

            // IsValidObject is checked first, so ProjectInformation is only read on a live
            // document.
            return document.IsValidObject && document.ProjectInformation != null;
        }

        public static SharedParameterElement CreateSharedParameterElement(this Document document,
            Guid parameterName, IApplicationInformation applicationInformation)
        {
            var applicationInitialValue = document.Application.SharedParametersFilename;
            document.Application.SharedParametersFilename = applicationInformation.SharedParametersFile;
            // The file that gets opened is whichever one the setting names at this moment, so the
            // swap above must happen before this call.
            var definitionFile = document.Application.OpenSharedParameterFile();

            var definitions = new Dictionary<Guid, ExternalDefinition>();
            // Definitions from all groups are keyed by GUID. If a GUID appears twice, the one met
            // later wins: groups are taken in file order and definitions by name.
            foreach (DefinitionGroup group in definitionFile.Groups)
            foreach (var definition in group.Definitions
                         .OrderBy(d => d.Name)
                         .OfType<ExternalDefinition>())
            {
                definitions[definition.GUID] = definition;
            }

            try
            {
                // A GUID that is not in the file throws KeyNotFoundException here, before anything
                // is added to the document.
                var sharedParameter = definitions[parameterName];
                return SharedParameterElement.Create(document, sharedParameter);
            }
            finally
            {
                // The user's setting is put back even when the lookup or the creation throws.
                document.Application.SharedParametersFilename = applicationInitialValue;
            }
        }
    }
}
