/*
 * Saves a four-row point smoke sensor table into the GostTables folder of the CAD user data,
 * starts OpsTableService, and checks the placement that PointTable.GetValue gives for a ceiling
 * height. A row's upper bound counts as inside it, so 3.5 gives the first row, 3.6 the second and
 * 12 the last. A height past the last row, or any height in a table with no file, throws
 * RecordNotFoundException, and the folder is removed at the end.
 */
using System.Collections.Generic;
using System.IO;
using Galmeria.Acad;
using Galmeria.OPS.GostTable;
using Galmeria.Studio.Tests.Cad;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Tests.Ops
{
    public class GostTableTests
    {
        /// <summary>
        /// Builds one table row: the height range, then the control area, the distance between
        /// sensors and the distance from a sensor to the wall.
        /// </summary>
        private static PointSensorRecord Row(double from, double to, double area, double betweenSensors, double toWall)
        {
            return new PointSensorRecord
            {
                HeightFrom = from, HeightTo = to, ControlSquare = area, BetweenSensors = betweenSensors, BetweenSensorAndWall = toWall
            };
        }

        [Fact]
        public void The_point_smoke_sensor_table_gives_the_placement_for_a_ceiling_height()
        {
            CadShell.Run(studio =>
            {
                // The table file as the service keeps it, in the GostTables folder of the CAD system's user data.
                string folder = Path.Combine(ToolwareModule.AcadServices.GlobVars.UserDataPath, "GostTables");
                string file = Path.Combine(folder, "point_smoke.xml");
                TableFile.Save(typeof(PointSensorRecord), new List<PointSensorRecord>
                {
                    Row(0, 3.5, 85, 9, 4.5),
                    Row(3.5, 6, 70, 8.5, 4),
                    Row(6, 10, 65, 8, 4),
                    Row(10, 12, 55, 7.5, 3.5)
                }, file);
                try
                {
                    var service = new OpsTableService();
                    // The service is initialized and then activated before any table is asked for.
                    service.initialize();
                    service.activate();

                    var table = (PointTable)service.GetTable(OpsTableEnum.POINT_SMOKE);
                    PointValue low = table.GetValue(3.5);
                    Assert.Equal(85, low.ControlArea);
                    Assert.Equal(9, low.BetweenSensors);
                    Assert.Equal(4.5, low.BetweenSensorAndWall);
                    // A height just above a bound falls into the next row.
                    Assert.Equal(8.5, table.GetValue(3.6).BetweenSensors);
                    Assert.Equal(55, table.GetValue(12).ControlArea);

                    // Beyond the table, and in a table whose file is missing, no placement is found.
                    var beyond = Assert.Throws<RecordNotFoundException>(() => table.GetValue(12.5));
                    // The decimal separator is turned into a comma, so the check holds whichever
                    // separator the culture uses when it formats 12.5.
                    Assert.Contains("12,5", beyond.Message.Replace('.', ','));
                    var thermal = (PointTable)service.GetTable(OpsTableEnum.POINT_THERMAL);
                    // Each table kind gets its own PointTable instance.
                    Assert.NotSame(table, thermal);
                    Assert.Contains("нет записей", Assert.Throws<RecordNotFoundException>(() => thermal.GetValue(3)).Message);
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            });
        }
    }
}
