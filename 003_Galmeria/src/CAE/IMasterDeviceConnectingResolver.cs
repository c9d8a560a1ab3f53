/*
 * Contract that, given a slave AcadMasterSlaveObject, returns a list of master-slave objects. One
 * method serves adding and the other removal.
 */
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    public interface IMasterDeviceConnectingResolver
    {
        List<AcadMasterSlaveObject> ResolveMasterSlaveObjectOnAdd(Acad.AcadMasterSlaveObject slave);
        List<AcadMasterSlaveObject> ResolveMasterSlaveObjectOnRem(AcadMasterSlaveObject slave);
    }
}
