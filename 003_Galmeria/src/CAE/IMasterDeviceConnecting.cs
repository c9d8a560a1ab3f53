/*
 * Contract for connecting devices. Select yields a GlobalId, and GetDD must assign its out list of
 * AcadObject for the given AcadNet. Devices are added or removed one at a time. GetSlavesString
 * returns strings for a port object, and RemoveAll acts on a whole IPort.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    public interface IMasterDeviceConnecting
    {
        GlobalId Select();
        void GetDD(out List<AcadObject> objectList, AcadNet acadNet);
        void AddDevice(AcadObject obj);
        void RemoveDevice(AcadObject obj);
        String[] GetSlavesString(AcadMasterSlaveObject portObj);
        void RemoveAll(IPort port);
    }
}
