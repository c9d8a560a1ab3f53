using Galmeria.CAE;

namespace Galmeria.Electrica
{
    // Методы считают значения только для обьектов у которых
    // вычислены коэффициенты мощности 
    // и кооф. форможки - KF
    // и кооф. за колличество токоприемников - KT
    /// <summary>
    /// Описывает функционал расчета нагрузки 
    /// </summary>
    public interface IConsumerPowerCalculator
    {
        /// <summary>
        /// Расчет тока этого эл
        /// </summary>
        /// <param name="Pnom">Активная мощность</param>
        /// <param name="PhaseCount">Флаг: нагрузка однофазная или трехфазная</param>
        /// <param name="CosPhi">Коэффициент мощности cos(фи)</param>
        /// <param name="KPD">КПД</param>
        /// <returns>Вычисленное значение тока в А</returns>
        double CalcINom(double Pnom, PhaseCountEnum PhaseCount, double CosPhi, double KPD);

        /// <summary>
        /// Вычисление расчетных нагрузок 
        /// </summary>
        /// 
        /// <param name="consumer">Данные потребителя</param>
        void CalcConsumer(ConsumerData consumer);
        
    }
}
