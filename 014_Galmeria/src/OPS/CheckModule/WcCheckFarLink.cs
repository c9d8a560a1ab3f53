/*
 * Checks every vertical post collected by the data accumulator for a far link and reports each
 * unlinked post as an error. Plain ScsVericalTrace posts are skipped. ScsTraceDown posts are
 * checked without requiring a cable-network connection, and all other posts are checked with it.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.SCS;
using Galmeria.WC;

/// <summary>
/// Проверка условия наличия связи для дальних связей (Спуски/Подъемы)
/// </summary>
namespace Galmeria.OPS.CheckModule
{
    public sealed class WcCheckFarLink : CaeBaseCheck
    {
        public WcCheckFarLink()
        {
            Text = "Дальние связи";
            _nameOfCheck = "Проверка наличия соединения для дальних связей (спуски/подъемы)";
        }

        public override CaeDataAccumulator CreateDataAccumalator()
        {
            return new WcNetDataAccumulator();
        }

        protected override void Check()
        {
            // If the accumulator is not a WcDataAccumulator, the check ends with no errors and the
            // counters untouched.
            WcDataAccumulator wcDA = _DA as WcDataAccumulator;
            if (wcDA == null)
            {
                return;
            }
            foreach (ITraceVertical post in wcDA.WcPostList)
            {
                if (post as ScsVericalTrace == null)
                {
                    bool checkCables = true; // проверять наличие соединения с кабельной сетью
                    if (post as ScsTraceDown != null)
                    {
                        checkCables = false;
                    }
                    if (post != null)
                    {
                        if (!post.IsFarLinked(checkCables))
                        {
                            string msg = "дальняя связь '" + post.TraceName + "' не присоединена";
                            CaeCheckErrorObj errorObj = new CaeCheckErrorObj(msg);
                            errorObj.AddErrorObj(post as AcadObject);
                            ErrorList.Add(errorObj);
                            ++CountErrorObject;
                        }
                    }
                }
            }
            // Skipped vertical traces count as successes. For example, with 5 posts of which 1 is
            // a plain vertical trace and 1 fails, this gives 5 − 1 = 4.
            CountSuccObject = wcDA.WcPostList.Count - CountErrorObject;
        }

    }
}
