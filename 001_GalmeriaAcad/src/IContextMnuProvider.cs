/*
 * Declares one context-menu query that takes an object type and an id array.
 */
using Galmeria.Utils;
using Galmeria.Kit;

namespace Galmeria.Acad
{
    public interface IContextMnuProvider
    {
        bool GetContextMenu(WiseObjectType objType, GlobalId[] objIds);
    }
}
