using System;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    /// <summary>
    /// Wraps an opened shared parameter file.
    /// </summary>
    internal sealed class RevitDefinitionFile : IRevitDefinitionFile
    {
        public RevitDefinitionFile(DefinitionFile definitionFile)
        {
            Guard.ThrowIf.Argument.IsNull(definitionFile, nameof(definitionFile));

            DefinitionFile = definitionFile;
        }

        public DefinitionFile DefinitionFile { get; }

        /// <summary>
        /// Null when the group or a definition with this guid is not in the file.
        /// </summary>
        public IRevitExternalDefinition GetExternalDefinition(string groupName, Guid guid)
        {
            var definition = DefinitionFile.Groups
                .Where(group => group.Name == groupName)
                .SelectMany(group => group.Definitions.OfType<ExternalDefinition>())
                .FirstOrDefault(externalDefinition => externalDefinition.GUID == guid);
            return definition == null ? null : new RevitExternalDefinition(definition);
        }
    }
}
