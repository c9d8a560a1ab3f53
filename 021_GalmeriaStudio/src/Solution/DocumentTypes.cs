/*
 * A categorized tree node whose children are kept in a DocTypeList, created by
 * CreateItemCollection with this node as owner; Items exposes that list by casting Children.
 */
using System.Windows.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Core;
using Galmeria.Studio.UI;
using Galmeria.Studio.Attributes;

namespace Galmeria.Studio.Solution
{
	internal class DocumentTypes : ItemComposite
	{
		#region Constructors

        public DocumentTypes()
		{
            IsCategorized = true;
        }

        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new DocTypeList(this);
        }
        #endregion

		public DocTypeList Items
		{
			get { return Children as DocTypeList; }
		}
	}
}
