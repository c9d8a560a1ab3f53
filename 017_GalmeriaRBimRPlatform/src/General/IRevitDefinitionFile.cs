/*
 * Defines a shared-parameter file from which an external definition is fetched by group name and
 * Guid.
 */
using System;

namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitDefinitionFile {
        IRevitExternalDefinition GetExternalDefinition(string groupName, Guid guid);
    }
}
