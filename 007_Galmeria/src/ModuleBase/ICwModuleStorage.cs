/*
 * Contract for a container holding modules and running their lifecycle stages in both directions.
 */
namespace Galmeria.ModuleBase
{
    public interface ICwModuleStorage
    {
        int attachModule(ICwModule module);

        int ctreateSystem();
        int destroySystem();

        int initalizeSystem();
        int deinitializeSystem();

        int activateSystem();
        int deactivateSystem();
    }
}
