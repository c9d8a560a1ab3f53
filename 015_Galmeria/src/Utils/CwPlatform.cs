/*
 * Holds the process-wide Unity container, created on the first read of Container and shared by
 * every later caller.
 */
using Unity;

namespace Galmeria.Utils
{
    public class CwPlatform
    {
        static IUnityContainer _container;

        public static bool Silent { get; set; }

        public static IUnityContainer Container
        {
            get
            {
                if (null == _container)
                {
                    _container = new UnityContainer();
                }
                return _container;
            }
        }
    }
}
