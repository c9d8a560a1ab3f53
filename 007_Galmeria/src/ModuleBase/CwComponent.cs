/*
 * Default lifecycle component whose four steps all succeed by returning 1; subclasses override
 * only the steps they need.
 */
namespace Galmeria.ModuleBase
{
    public class CwComponent : ICwComponent
    {
        public virtual int initialize()
        {
            return 1;
        }

        public virtual int deinitialize()
        {
            return 1;
        }

        public virtual int activate()
        {
            return 1;
        }

        public virtual int deactivate()
        {
            return 1;
        }
    }
}
