/*
 * Defines a storage schema identified by a Guid and a name, and makes new entities for it.
 */
using System;

namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitSchema {
        Guid Guid { get; }
        String SchemaName { get; }
        IRevitEntity CreateEntity();
    }
}
