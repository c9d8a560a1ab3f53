/*
 * Collection that adapts the plug-in system's items, exposing PlugIn entries as IPlugIn.
 */
using Galmeria.Studio.Utils;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Core
{
    class PlugInCollection : ItemCollectionAdapter<PlugIn, IPlugIn>
    {
        public PlugInCollection(PlugInSystem plugInSystem)
            : base(plugInSystem)
        {
        }
    }
}
