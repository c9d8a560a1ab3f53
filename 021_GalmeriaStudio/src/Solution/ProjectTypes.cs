/*
 * Root node that groups project types; its children are kept in a PrjTypeList and are categorised.
 */
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using Reflection = System.Reflection;
using Galmeria.Studio.Core;

namespace Galmeria.Studio.Solution
{
    /// <summary>
    /// Класс, хранящий типы проекта
    /// </summary>
    class ProjectTypes : ItemComposite
    {
        public ProjectTypes()
        {
            IsCategorized = true;
        }

        /// <summary>
        /// Supplying a PrjTypeList here is what lets Items cast Children without getting null.
        /// </summary>
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new PrjTypeList(this);
        }

        /// <summary>
        /// Коллекция типов проекта
        /// </summary>
        public PrjTypeList Items { get { return Children as PrjTypeList; } }
    }
}
