/*
 * Default ICwComponent whose initialize, deinitialize, activate and deactivate do nothing and
 * return 1; subclasses override only the lifecycle steps they need.
 */
namespace Galmeria.ModuleBase
{
    /// <summary>
    /// Реализация интерфейса ICwComponent по умолчанию
    /// </summary>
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
