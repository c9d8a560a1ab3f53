/*
 * Holds one row of a table of five double columns, numbered 0 to 4 by ColumnInfo, on top of
 * ArgValRecord<double, PointValue>. The columns are a mounting-height band given as lower and
 * upper bounds, the area covered by one sensor, the maximum spacing between sensors and the
 * maximum distance from a sensor to a wall. Every property is a plain field with no validation, so
 * HeightFrom may exceed HeightTo and negative values are stored as given.
 */
using Galmeria.CAE.TableService;

namespace Galmeria.OPS.GostTable
{
    public class PointSensorRecord : ArgValRecord<double, PointValue>
    {
        private double _heightFrom;
        private double _heightTo;
        private double _controlSquare;
        private double _betweenSensors;
        private double _betweenSensorAndWall;

        [Galmeria.Reflection.ColumnInfo(Name = "HeightFrom", Text = @"Высота установки (нижняя гр.), м", ColumnNumber = 0)]
        public double HeightFrom
        {
            get { return _heightFrom; }
            set { _heightFrom = value; }
        }

        [Galmeria.Reflection.ColumnInfo(Name = "HeightTo", Text = @"Высота установки (верхняя гр.), м", ColumnNumber = 1)]
        public double HeightTo
        {
            get { return _heightTo; }
            set { _heightTo = value; }
        }

        [Galmeria.Reflection.ColumnInfo(Name = "ControlSquare", Text = @"Площадь, контр-мая одним изв-лем, м²", ColumnNumber = 2)]
        public double ControlSquare
        {
            get { return _controlSquare; }
            set { _controlSquare = value; }
        }

        [Galmeria.Reflection.ColumnInfo(Name = "BetweenSensors", Text = @"Макс-ное расст. между изв-ми, м", ColumnNumber = 3)]
        public double BetweenSensors
        {
            get { return _betweenSensors; }
            set { _betweenSensors = value; }
        }

        [Galmeria.Reflection.ColumnInfo(Name = "BetweenSensorAndWall", Text = @"Макс-ное расст. от изв-ля до стены, м", ColumnNumber = 4)]
        public double BetweenSensorAndWall
        {
            get { return _betweenSensorAndWall; }
            set { _betweenSensorAndWall = value; }
        }
    }
}
