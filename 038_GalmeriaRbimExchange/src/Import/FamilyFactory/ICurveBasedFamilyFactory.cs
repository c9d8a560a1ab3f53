/*
 * Contract building an IRevitFamily in a document from a read-only list of profiles and a
 * Connector, given a name and family path.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.General;
using Galmeria.EBimSerializer.Serialize;
using Galmeria.EBimSerializer.Serialize.Profiles;

namespace Galmeria.RbimExchange.Import.FamilyFactory
{
    public interface ICurveBasedFamilyFactory
    {
        IRevitFamily CreateFamily(
            IRevitDocument document,
            IReadOnlyList<IEBimProfile> profiles,
            Connector connector,
            string name,
            string familyPath);
    }
}
