/*
 * Contract building an IRevitFamily from graphics and an Element, with a name and family path.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.General;
using Galmeria.EBimSerializer.Serialize;
using Galmeria.EBimSerializer.Serialize.Shapes;

namespace Galmeria.RbimExchange.Import.FamilyFactory
{
    public interface IPointBasedFamilyFactory
    {
        /// <summary>
        /// A false return means no family was made.
        /// </summary>
        bool TryCreateFamily(
            IRevitDocument document,
            IReadOnlyList<IEBimGraphic> graphics,
            Element element,
            string name,
            string familyPath,
            out IRevitFamily family);
    }
}
