/*
 * Collects modules through attachModule and exposes modules and components as lists. System-wide
 * steps come as paired calls that return an int.
 */
using System.Collections.Generic;

namespace Galmeria.ModuleBase
{
	public interface ICwModuleStorage
	{
		int attachModule(ICwModule module);

		List<ICwModule> Modules { get; }
		List<ICwComponent> Components { get; }
		int ctreateSystem();
		int destroySystem();

		int initalizeSystem();
		int deinitializeSystem();

		int activateSystem();
		int deactivateSystem();

	}
}
