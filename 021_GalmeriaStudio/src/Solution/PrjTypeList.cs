/*
 * A project type collection built on ItemTypeList for PrjType and IPrjType, bound to the given
 * composite.
 */
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Solution
{
    class PrjTypeList : ItemTypeList<PrjType, IPrjType>, IProjectTypeCollection
    {
        public PrjTypeList(IItemComposite itemComposite)
            : base(itemComposite)
        {     
        }
    }
}
