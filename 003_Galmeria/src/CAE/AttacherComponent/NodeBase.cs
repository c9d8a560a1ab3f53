/*
 * Tree node whose children are kept in a NodeBase-typed collection, and which carries in RealObj
 * the drawing object it stands for.
 */
#region Using


using Galmeria.ModuleBase;
using Galmeria.Acad;
using Galmeria.Studio.Tree;

#endregion

namespace Galmeria.CAE.AttacherComponent
{
    public class NodeBase : ItemComposite
    {
        /// <summary>
        /// Overridden so the children of every node live in an ItemCollection typed to NodeBase and
        /// owned by this node.
        /// </summary>
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new ItemCollection<NodeBase>(this);
        }

        /// <summary>
        /// объект в чертеже
        /// </summary>
        public AcadObject RealObj
        {
            get { return _realObj; }
            set { _realObj = value; }
        }
        AcadObject _realObj;
    }
}
