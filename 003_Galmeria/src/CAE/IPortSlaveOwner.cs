/*
 * Read-only title, image Enum and database name for an owner of port slaves.
 */
using System;

namespace Galmeria.CAE
{
    public interface IPortSlaveOwner
    {
        string PortSlaveTitle { get; }
        Enum Image { get; }
        String DbName { get; }
    }
}
