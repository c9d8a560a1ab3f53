using System.Collections.Generic;

using Galmeria.Acad;
using Galmeria.Controls;
using Galmeria.CAE;
using Galmeria.SCS;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Тип расчетного объекта, запитывающего нагрузку.
    /// </summary>
    public interface IElSupplyObject: IPowerCalcObject
    {
        /// <summary>
        /// Возвращает все прямые нагрузки для данного предка
        /// </summary>
        List<ConsumerData> GetConsumerData();

        /// <summary>
        /// Будет ли считаться
        /// </summary>
        bool IsPowerCalculate { get; set; }

        /// <summary>
        /// Возвращает все элементы, запитывающие данный предок.
        /// </summary>
        /// <param name="isAlert">Выводить сообщения об ошибках</param>
        List<IElSupplyObject> GetSupplyCalcObjects(bool isAlert);

        /// <summary>
        /// Количество фаз.
        /// </summary>
        PhaseCountEnum PhaseCount { get; }

        ScsPwCalcResult CalcResult { get; }
        /// <summary>
        /// LowerU1F and LowerU3F hold the manual single- and three-phase voltages and apply only
        /// while UseLowerU is true, as in IPowerCalcData.
        /// </summary>
        bool UseLowerU { get; }
        /// <summary>
        /// Example from IPowerCalcData: 220 V lowered to 215 V.
        /// </summary>
        double LowerU1F { get; }
        double LowerU3F { get; }
    }
}
