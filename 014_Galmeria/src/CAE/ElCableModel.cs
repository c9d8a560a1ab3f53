using Galmeria.Acad;
using Galmeria.Reflection;

namespace Galmeria.CAE
{
    /// <summary>
    /// Режим выбора кабеля
    /// </summary>
    [EnumAttribute(new object[] {
         CableSelectionType.AUTO,"Групповой",
         CableSelectionType.MANUAL,"Индивидуальный"})]
    public enum CableSelectionType
    {
        AUTO,
        MANUAL
    }

    /// <summary>
    /// Ограничение на марку кабеля
    /// </summary>
    [EnumAttribute(new object[] {
         ElMarkConstraintsEnum.NOT_USE_MARK_FILTER,"Произвольная",
         ElMarkConstraintsEnum.USE_MARK_FILTER,"Задать марку"})]
    public enum ElMarkConstraintsEnum
    {
        // Numbering starts at 1, so the default value 0 matches neither member; stored values
        // depend on these numbers.
        NOT_USE_MARK_FILTER = 1,
        USE_MARK_FILTER,
    }
    
    /// <summary>
    /// Интерфейс сервиса расчета дополнительной длины кабеля
    /// </summary>
    public interface IElCableAddLengthService
    {
        /// <summary>
        /// Extra cable length added for the given trace.
        /// </summary>
        double GetAddLength(AcadObject RealTrace);

        double GetCableSafeCoef();

        double GetCableSafeCoefToSpec();

        double GetCableRoundCoef();
    }
}
