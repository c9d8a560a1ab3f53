using Galmeria.Reflection;

namespace Galmeria.CAE
{
    /// <summary>
    /// Each enum value is paired with its display label; the pairs must stay in the same order as
    /// the values, and a new value needs its own pair.
    /// </summary>
    [EnumAttribute(new object[] {
         CaeMeashureUnitEnum.UNIT_PCS,"шт",
         CaeMeashureUnitEnum.UNIT_MS,"м",
         CaeMeashureUnitEnum.UNIT_KMS,"км",
         CaeMeashureUnitEnum.UNIT_KGS,"кг",
         CaeMeashureUnitEnum.UNIT_TS,"т"})]
    public enum CaeMeashureUnitEnum
    {
        /// <summary>
        /// штуки 
        /// </summary>
        UNIT_PCS,
        /// <summary>
        /// метры
        /// </summary>
        UNIT_MS,
        /// <summary>
        /// кило метры
        /// </summary>
        UNIT_KMS,
        /// <summary>
        /// килограммы
        /// </summary>
        UNIT_KGS,
        /// <summary>
        /// тонны
        /// </summary>
        UNIT_TS
    }
}
