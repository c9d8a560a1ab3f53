#region Usings

using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Application;

#endregion

namespace Galmeria.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Методы расширения для класса <see cref="Document"/>.
    /// </summary>
    public static class DocumentExtensions
    {
        #region methods

        /// <summary>
        /// Возвращает признак, что текущий документ Revit - проект.
        /// </summary>
        /// <param name="document">документ Revit.</param>
        /// <returns>true - проект, false - прочее.</returns>
        public static bool IsProject(this Document document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            // A document counts as a project only while it is still valid and has project
            // information.
            return document.IsValidObject && document.ProjectInformation != null;
        }

        public static SharedParameterElement CreateSharedParameterElement(this Document document, System.Guid parameterGuid, IApplicationInformation applicationInformation)
        {
            // The shared-parameter file path is global to the application, so the current path is
            // saved here and switched for a moment.
            var originalFile = document.Application.SharedParametersFilename;
            document.Application.SharedParametersFilename = applicationInformation.SharedParametersFile;
            var file = document.Application.OpenSharedParameterFile();

            var externalDefinitions = new Dictionary<System.Guid, ExternalDefinition>();
            foreach (DefinitionGroup dg in file.Groups)
            {
                // When the same GUID occurs more than once, the last definition enumerated wins.
                foreach (ExternalDefinition ed in dg.Definitions.OrderBy(d => d.Name).OfType<ExternalDefinition>())
                    externalDefinitions[ed.GUID] = ed;
            }

            // An unknown GUID throws KeyNotFoundException; the original path is put back in any
            // case.
            try
            {
                var definition = externalDefinitions[parameterGuid];
                return SharedParameterElement.Create(document, definition);
            }
            finally
            {
                // The path is put back whether or not the element has been created.
                document.Application.SharedParametersFilename = originalFile;
            }
        }
        #endregion
    }
}
