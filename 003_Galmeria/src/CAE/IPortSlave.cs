/*
 * Slave side of a port, combining IPortMasterSlave and IPortArchitecture with a read-only name,
 * database name, image, owner object and text colour.
 */
using System;
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.CAE
{
    public interface IPortSlave : IPortMasterSlave, IPortArchitecture
    {
        string SlaveName { get;}
        String SlaveDbName { get;}
        Enum Image { get; }
        Object SlaveOwner { get; }
        CwColor TextColor { get; }
    }
}
