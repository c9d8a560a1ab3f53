using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;

namespace Galmeria.GraphicPrimitives.DTO
{
    /// <summary>
    /// Уровень
    /// </summary>
    [Serializable]
    public sealed class LevelDto
    {
        /// <summary>
        /// Bounds are kept in millimetres so the class serializes as plain numbers; both
        /// constructors store the same unit.
        /// </summary>
        readonly double _minX;
        readonly double _minY;
        readonly double _maxX;
        readonly double _maxY;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="label"> Назначение </param>
        /// <param name="name"> Наименование </param>
        /// <param name="minX"> Нижняя граница по оси X, мм </param>
        /// <param name="minY"> Нижняя граница по оси Y, мм </param>
        /// <param name="maxX"> Верхняя граница по оси X, мм </param>
        /// <param name="maxY"> Верхняя граница по оси Y, мм </param>
        public LevelDto( string label, string name, double minX, double minY, double maxX, double maxY )
        {
            Guard.ThrowIf.Argument.IsNull( label, nameof( label ) );
            Guard.ThrowIf.Argument.IsNull( name, nameof( name ) );

            Label = label;
            Name = name;

            _minX = minX;
            _minY = minY;
            _maxX = maxX;
            _maxY = maxY;
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="label"> Назначение </param>
        /// <param name="name"> Наименование </param>
        /// <param name="minX"> Нижняя граница по оси X </param>
        /// <param name="minY"> Нижняя граница по оси Y </param>
        /// <param name="maxX"> Верхняя граница по оси X </param>
        /// <param name="maxY"> Верхняя граница по оси Y </param>
        public LevelDto( string label, string name, Meter minX, Meter minY, Meter maxX, Meter maxY )
        {
            Guard.ThrowIf.Argument.IsNull( label, nameof( label ) );
            Guard.ThrowIf.Argument.IsNull( name, nameof( name ) );

            Label = label;
            Name = name;

            // Converting here keeps the metre constructor equal to the millimetre one for the same
            // level.
            _minX = ValueObjectsAccess.Meter.ValueInMillimeter(minX);
            _minY = ValueObjectsAccess.Meter.ValueInMillimeter(minY);
            _maxX = ValueObjectsAccess.Meter.ValueInMillimeter(maxX);
            _maxY = ValueObjectsAccess.Meter.ValueInMillimeter(maxY);
        }


        /// <summary>
        /// Назначение
        /// </summary>
        public string Label { get; }
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Получить область этажа
        /// </summary>
        /// <param name="boundary"> Область </param>
        public bool TryGetBoundary( out Boundary boundary )
        {
            // A zero-width or inverted area, within a 1e-05 mm tolerance, or any NaN bound, means
            // the level has no usable area.
            if (_minX.GreaterOrEqual( _maxX, 1e-05 )
                || _minY.GreaterOrEqual( _maxY, 1e-05 )
                || double.IsNaN( _minX )
                || double.IsNaN( _minY )
                || double.IsNaN( _maxX )
                || double.IsNaN( _maxY ))
            {
                // On failure the out value is a default struct and must not be read as a real
                // area.
                boundary = new Boundary();
                return false;
            }

            // Converts back from millimetres, so a bound of 2500 becomes 2.5 m.
            boundary = new Boundary( ValueObjectsAccess.Meter.FromMillimeter( _minX ),
                                     ValueObjectsAccess.Meter.FromMillimeter( _minY ),
                                     ValueObjectsAccess.Meter.FromMillimeter( _maxX ),
                                     ValueObjectsAccess.Meter.FromMillimeter( _maxY ) );
            return true;
        }
    }
}
