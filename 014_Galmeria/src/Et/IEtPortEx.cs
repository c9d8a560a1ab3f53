/*
 * Exposes a single read-only flag, IsShowSlaves.
 */
using Galmeria.Acad;
using Galmeria.CAE;

namespace Galmeria.Et
{
    public interface IEtPortEx
    {
        bool IsShowSlaves { get; }
    }
}
