/*
 * Lifecycle contract for a component; each step returns 1 on success.
 */
namespace Galmeria.ModuleBase
{
    public interface ICwComponent
    {
        int initialize();

        int deinitialize();

        int activate();

        int deactivate();
    }
}
