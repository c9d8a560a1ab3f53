using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.CAE
{
    /// <summary>
    /// Master device that owns the list of ports.
    /// </summary>
    public interface IPortMaster : IPortMasterSlave, IPortArchitecture
    {
        List<IPort> PortList { get;}
        Boolean IsDictate { get;} //Признак подключения по выбранному типу. Рудимент - произрос из файлового менеджера. 

        /// <summary>
        /// Whether more ports can be added to PortList.
        /// </summary>
        bool IsPortExpandable { get; }

    }
}
