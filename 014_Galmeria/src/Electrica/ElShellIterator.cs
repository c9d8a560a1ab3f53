using Galmeria.CAE;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Обход фидеров щитов от вводного фидера: DoBefor на пути вниз (он же заполняет
    /// SupplyFidersCashe - питаемые фидеры), затем каждый питаемый фидер, затем DoAfter.
    /// </summary>
    public abstract class ElShellIterator
    {
        public void DoPass(CaeFider thisItem, CaeFider prevItem)
        {
            DoBefor(thisItem, prevItem);
            if (thisItem.SupplyFidersCashe != null)
            {
                foreach (CaeFider item in thisItem.SupplyFidersCashe)
                {
                    // A feeder that supplies itself back would loop forever.
                    if (item == thisItem || item == prevItem)
                        continue;
                    DoPass(item, thisItem);
                }
            }
            DoAfter(thisItem, prevItem);
        }

        protected abstract void DoBefor(CaeFider thisItem, CaeFider prevItem);

        protected abstract void DoAfter(CaeFider thisItem, CaeFider prevItem);
    }
}
