#region CWUSING

#endregion

namespace Galmeria.OPS.GostTable
{
/// <summary>
/// Линейные расстояния размещения датчиков
/// </summary>
public sealed class LinearValue
    {
    /// <summary>
    /// Distance in the same units as the table data; no range is enforced.
    /// </summary>
    private double _betweenSensors;

    private double _betweenSensorAndWall;

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="LinearValue"/>.
    /// </summary>
    public LinearValue()
        {
        }

    /// <summary>Расстояние между датчиками в пролете (квадрат)</summary>
    public double BetweenSensors
        {
        // Plain field access with no validation, so negative values pass unchanged.
        get
            {
            return _betweenSensors;
            }
        set
            {
            _betweenSensors = value;
            }
        }

    /// <summary>
    /// Расстояние между датчиком и стеной
    /// </summary>
    public double BetweenSensorAndWall
        {
        get
            {
            return _betweenSensorAndWall;
            }
        set
            {
            _betweenSensorAndWall = value;
            }
        }
    }
}
