/*
 * An IPort that also exposes a read-only MasterCableId as a GlobalId.
 */
using Galmeria.CAE;
using Galmeria.Acad;

namespace Galmeria.Electrica
{
    public interface ISectionPort : IPort
    {
        GlobalId MasterCableId { get; }     
    }
}
