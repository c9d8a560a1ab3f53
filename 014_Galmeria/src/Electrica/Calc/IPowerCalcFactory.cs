/*
 * Declares a factory that creates power calculation data for a supply object, fills it from direct
 * and supplying consumers, and checks its max consumer.
 */
using System.Collections.Generic;
using Galmeria.CAE;

namespace Galmeria.Electrica.Calc
{
    public interface IPowerCalcFactory
    {
        IPowerCalcData CreateCalcData(IElSupplyObject calcObject);
        void CalculatePower(IPowerCalcData thisData, 
            List<ConsumerData> directConsumers, 
            List<IElSupplyObject> supplyConsumers);
        void CheckMaxConsumer(IPowerCalcData thisData);
    }
}
