/*
 * Holds the GOST coefficient tables for point and linear smoke and thermal fire detectors and
 * looks one up by its OpsTableEnum id. AddTables sets the table folder under the user data path
 * and registers four tables, each with an XML file name, descriptions and an id. GetTable then
 * searches the resulting TableList.
 */
using System;
using Galmeria.CAE;
using Galmeria.CAE.TableService;
using System.IO;

namespace Galmeria.OPS.GostTable {
    public sealed class OpsTableService:TableServiceBase {
     
        public ICaeColumnInfoTable GetTable(OpsTableEnum tableId) {

            // Linear scan that returns the first table implementing IOpsTable with a matching
            // TableType. Tables without IOpsTable are skipped.
            foreach (ICaeColumnInfoTable caeTable in TableList) {
                
                var opsTable = caeTable as IOpsTable;
                
                if (opsTable != null && opsTable.TableType == tableId) {
                    return caeTable;
                }
            }

            // No match, including an empty list, ends in a plain Exception rather than a null
            // return.
            throw new Exception("Unknow table");


        }


        protected override void AddTables() {

            
            // Sets the folder for the XML table files to GostTables under the user data path.
            this._FilePath = System.IO.Path.Combine(Galmeria.Acad.ToolwareModule.AcadServices.GlobVars.UserDataPath, "GostTables");


            this._tableList.Add(new PointTable("point_smoke.xml", "Таблица коэфициентов для точечных дымовых пожарных извещателей", "Таблица коэфициентов для точечных дымовых пожарных извещателей", OpsTableEnum.POINT_SMOKE));
            this._tableList.Add(new LinearTable("linear_smoke.xml", "Таблица коэфициентов для линейных дымовых пожарных извещателей", "Таблица коэфициентов для линейных дымовых пожарных извещателей", OpsTableEnum.LINEAR_SMOKE));
            this._tableList.Add(new PointTable("point_thermal.xml", "Таблица коэфициентов для точечных тепловых пожарных извещателей", "Таблица коэфициентов для точечных тепловых пожарных извещателей", OpsTableEnum.POINT_THERMAL));
            this._tableList.Add(new LinearTable("linear_thermal.xml", "Таблица коэфициентов для линейных тепловых пожарных извещателей", "Таблица коэфициентов для линейных тепловых пожарных извещателей", OpsTableEnum.LINEAR_THERMAL));


        }

       

    }
}
