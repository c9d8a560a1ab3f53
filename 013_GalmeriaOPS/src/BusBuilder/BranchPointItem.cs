/*
 * Tree node for one numbered branch in the bus tree, labelled with its number.
 */
namespace Galmeria.OPS.BusBuilder
{
    using Galmeria.Studio.Tree;

    public sealed class BranchPointItem : ItemComposite
    {
        public BranchPointItem(int branchNumber)
        {
            BranchNumber = branchNumber;
        }

        public int BranchNumber
        {
            get;
            set;
        }

        public override string Text
        {
            get
            {
                // The label is rebuilt on every read, so changing BranchNumber after construction
                // also changes the text; branch 3 shows its prefix followed by 3.
                return string.Format("Ответвление {0}",BranchNumber);
            }
        }
    }
}
