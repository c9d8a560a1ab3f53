/*
 * Declares a single read-write bool flag, DontUseMe.
 */
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    public interface IDontUseMeInSpecification
    {
        bool DontUseMe { get; set; }
    }
}
