/*
 * Port contract extending IPortArchitecture. It exposes its slaves, a name, an image Enum, an
 * output label and highlight info.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.CAE
{
    public interface IPort: IPortArchitecture
    {
         List<IPortSlave> Slaves {get; }

        String GetPortName();

        Enum Image { get; }

        /// <summary>
        /// Slaves are added and removed in batches, as lists of AcadMasterSlaveObject, while Slaves
        /// itself holds IPortSlave items.
        /// </summary>
        void AddSlave(List<AcadMasterSlaveObject> slaveList);
        void Remove(List<AcadMasterSlaveObject> objList);
        ConnectHighlightInfo GetHighlightInfo();

        String OutLabel { get; }
    }
}
