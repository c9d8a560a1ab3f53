/*
 * Declares a network item type with no members beyond its inherited base.
 */
using Galmeria.CAE;
using Galmeria.Acad;
using Galmeria.SCS;

namespace Galmeria.CAE {
    public class ElGroupControlDevice : Et.EtConnNetItem {
    }
}
