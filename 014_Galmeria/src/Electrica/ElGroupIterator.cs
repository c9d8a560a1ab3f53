using Galmeria.CAE;
using Galmeria.Et;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Обход групповой сети фидера от корня к концам: DoBefor на пути вниз, DoAfter на обратном пути,
    /// когда дети уже обработаны.
    /// </summary>
    public abstract class ElGroupIterator
    {
        public void DoPass(ElGroupNetItem thisItem, ElGroupNetItem prevItem)
        {
            DoBefor(thisItem, prevItem);
            foreach (EtConnNetItem child in thisItem.Children)
            {
                ElGroupNetItem item = child as ElGroupNetItem;
                if (item != null)
                    DoPass(item, thisItem);
            }
            DoAfter(thisItem, prevItem);
        }

        protected abstract void DoBefor(ElGroupNetItem thisItem, ElGroupNetItem prevItem);

        protected abstract void DoAfter(ElGroupNetItem thisItem, ElGroupNetItem prevItem);
    }
}
