/*
 * Defines a connection-net item subclass that adds nothing beyond its parameterless base
 * constructor.
 */
using Galmeria.Acad;
using Galmeria.Et;
using Galmeria.SCS;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
    public class ElGroupControlCable : EtConnNetItem
    {
        public ElGroupControlCable() : base()
        {
        }
    }
}
