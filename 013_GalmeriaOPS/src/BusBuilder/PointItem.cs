/*
 * Base for bus tree points: a bus device and a step that yields the next object to route to.
 */
namespace Galmeria.OPS.BusBuilder
{
    using Galmeria.SCS;
    using Galmeria.Studio.Tree;

    public abstract class PointItem : ItemComposite
    {
        public abstract object GetNextObjcet();

        public IBusDevice MainObject { get; protected set; }
    }
}
