/*
 * Checks power calculations of the given supply objects within an AcadNet.
 */
using System.Collections.Generic;

using Galmeria.Acad;

namespace Galmeria.Electrica
{
    public interface IElCalcCheckService
    {
        void CheckCalcs(AcadNet net, IEnumerable<IElSupplyObject> powerCalcObjects);
    }
}
