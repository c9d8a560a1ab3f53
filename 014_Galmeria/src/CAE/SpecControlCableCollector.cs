/*
 * Turns a list of specification objects into extra specification entries for their control cables.
 * For every vertical cable object in the input, it asks the shared control cable master for that
 * cable's connected ports. Each port that is marked for specification and is a master port becomes
 * a new threaded-cable entry, carrying the port's database id and its total cable length. Objects
 * that are not vertical cables add nothing, and the input objects themselves are not copied into
 * the result.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.SCS;

namespace Galmeria.CAE
{
    /// <summary>
    /// Определяет составляющие объекта добавленного в спецификацию, включая входящие элементы.
    /// </summary>
    public class SpecControlCableCollector : IExtraObjectCollector
    {
        List<IDbSpecificationObject> IExtraObjectCollector.CollectObjects(List<IDbSpecificationObject> objList)
        {
            ScsControlCableMaster cableMaster = ScsWireCommonModule.ControlCableMaster;

            List<IDbSpecificationObject> retList = new List<IDbSpecificationObject>();

            foreach (IDbSpecificationObject dbObject in objList)
            {
                ScsVerticalCableObject cableObject = dbObject as ScsVerticalCableObject;

                if (cableObject != null)
                {
                    // The second argument is passed as true; the list returned here is the only
                    // source of entries, so a cable with no matching ports yields nothing.
                    List<ElControlPort> cablePorts = cableMaster.GetConnections(cableObject, true);

                    foreach (var port in cablePorts)
                    {
                        // Both flags are required, so a port that is only for specification, or
                        // only a master port, is skipped.
                        if (port.IsSpec && port.IsMasterPort)
                        {
                            var control = new ElThreadedCable();
                            control.DbId = port.DbId;
                            // Quantity is the length of one cable times the number of cables; for
                            // example, a FullCableLength of 12.5 with a CableCount of 2 gives a
                            // SpecCount of 25.
                            control.SpecCount = port.FullCableLength * port.CableCount;
                            retList.Add(control);
                        }
                    }
                }


            }

            return retList;
        }
    }
}
