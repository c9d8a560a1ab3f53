/*
 * Contract for a module that is created, destroyed and lists its components.
 */
using System.Collections;

namespace Galmeria.ModuleBase
{
    public interface ICwModule
    {
        int create();

        int destroy();

        ArrayList getModuleComponentList();
    }
}
