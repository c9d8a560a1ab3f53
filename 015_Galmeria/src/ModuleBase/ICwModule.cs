/*
 * Module contract: create and destroy, each returning an int, plus an untyped ArrayList of
 * components.
 */
namespace Galmeria.ModuleBase
{
	public interface ICwModule
	{
		int create();
		int destroy();
		System.Collections.ArrayList getModuleComponentList();
	}
}
