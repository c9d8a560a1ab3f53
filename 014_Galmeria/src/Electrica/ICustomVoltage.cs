namespace Galmeria.Electrica
{
    /// <summary>
    /// Интерфейс для объектов, имеющих кастомное напряжение. Например, 11В или 110В.
    /// </summary>
    public interface ICustomVoltage
    {
        /// <summary>
        /// In volts, as in the 11 V and 110 V examples above.
        /// </summary>
        double VoltageValue { get; }
    }
}
