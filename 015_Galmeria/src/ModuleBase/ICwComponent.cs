/*
 * Lifecycle contract for a component: setup, teardown, activation and deactivation, each returning
 * an int.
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
