/*
 * Stores one row of a linear-sensor table: a mounting height range from lower to upper bound, plus
 * two maximum distances, between sensor optical axes and from an axis to a wall. ColumnInfo maps
 * each property to a named, numbered table column.
 */
using Galmeria.CAE;
using Galmeria.CAE.TableService;
using Galmeria.Reflection;

namespace Galmeria.OPS.GostTable
{
    public class LinearSensorRecord : ArgValRecord<double, LinearValue>
    {
        private double _heightFrom;
        private double _heightTo;
        private double _betweenSensors;
        private double _betweenSensorAndWall;

        [ColumnInfo(Name = "HeightFrom", Text = "Высота установки (нижняя гр.), м", ColumnNumber = 0)]
        public double HeightFrom { get { return _heightFrom; } set { _heightFrom = value; } }

        [ColumnInfo(Name = "HeightTo", Text = "Высота установки (верхняя гр.), м", ColumnNumber = 1)]
        public double HeightTo { get { return _heightTo; } set { _heightTo = value; } }

        /// <summary>
        /// Column numbers go from 1 to 3 here; none of these properties uses column 2.
        /// </summary>
        [ColumnInfo(Name = "BetweenSensors", Text = "Макс-ое расст. между опт. осями изв-лей, м", ColumnNumber = 3)]
        public double BetweenSensors { get { return _betweenSensors; } set { _betweenSensors = value; } }

        [ColumnInfo(Name = "BetweenSensorAndWall", Text = "Макс-ое расст. от опт. оси изв-ля до стены, м", ColumnNumber = 4)]
        public double BetweenSensorAndWall { get { return _betweenSensorAndWall; } set { _betweenSensorAndWall = value; } }
    }
}
