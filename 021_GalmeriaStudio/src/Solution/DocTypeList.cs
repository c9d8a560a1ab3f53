/*
 * Specializes the generic type list for DocType items exposed as IDocumentType, adding nothing
 * else.
 */
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Solution
{
    internal class DocTypeList : ItemTypeList<DocType, IDocumentType>, IDocumentTypeCollection
    {
		public DocTypeList(IItemComposite itemComposite) : base(itemComposite)
		{}
    }
}
