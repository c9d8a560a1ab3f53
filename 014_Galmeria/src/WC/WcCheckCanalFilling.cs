/*
 * Checks cable canals for overfilling. A canal whose Filling is above 100 is recorded as an error
 * that points to its parent object; every other canal is counted as a success.
 */
namespace Galmeria.WC
{
    /// <summary>
    /// Проверяет превышение заполнения кабельных каналов.
    /// </summary>
    public sealed class WcCheckCanalFilling : CAE.CaeBaseCheck
    {
        #region Конструктор и деструктор

        public WcCheckCanalFilling()
        {
            Text = "Емкость кабель каналов";
            _nameOfCheck = "Проверка на превышение заполнения каналов";
        }
        #endregion

        public override CAE.CaeDataAccumulator CreateDataAccumalator()
        {
            // Check reads _DA as a WcDataAccumulator and returns without counting anything if that
            // cast gives null.
            return new WcNetDataAccumulator();
        }

        #region Реализация проверки

        /// <summary>
        /// Реализует проверку объектов "Кабельный канал"
        /// </summary>
        protected override void Check()
        {
            WcDataAccumulator da;
            da = _DA as WcDataAccumulator;

            if (da == null)
            {
                return;
            }

            foreach (SCS.ScsCanal CanalItem in da.CanalList)
            {
                // The comparison is strict, so a Filling of exactly 100 counts as a success and
                // 101 as an error.
                if (CanalItem.Filling > 100)
                {
                    string errorString = string.Format("Заполнение '{0}' превышает допустимое", CanalItem.TitleName);
                    CAE.CaeCheckErrorObj errObj = new CAE.CaeCheckErrorObj(errorString);
                    // The error is attached to the canal's ParentObject, not to the canal itself.
                    errObj.AddErrorObj(CanalItem.ParentObject);
                    ErrorList.Add(errObj);

                    CountErrorObject = CountErrorObject + 1;
                }
                else
                {
                    CountSuccObject = CountSuccObject + 1;
                }
            }
        }

        #endregion
    }
}
