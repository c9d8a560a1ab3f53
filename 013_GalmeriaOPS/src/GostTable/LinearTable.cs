/*
 * Maps a height to sensor spacing. GetValue scans the records in list order and copies the two
 * distances of the first matching record into a new LinearValue.
 */
namespace Galmeria.OPS.GostTable
{
    using Galmeria.CAE;
    using Galmeria.CAE.TableService;
    using Galmeria.OPS.GostTable;

    public class LinearTable : ArgValTable<double, LinearValue, LinearSensorRecord>, IOpsTable,ICaeColumnInfoTable
    {
        public LinearTable(string fileName, string tableName, string tableDescription, OpsTableEnum tableType)
        {
            FileName = fileName;
            TableName = tableName;
            Description = tableDescription;
            _tableType = tableType;
        }

        #region table methods
        public OpsTableEnum TableType { get { return _tableType;} }
        private OpsTableEnum _tableType;

        public override LinearValue GetValue(double arg)
        {
            // An empty table throws at once instead of falling through to the no-match message.
            if (RecordList.Count == 0)
                throw new RecordNotFoundException(
                    string.Format("В таблице '{0}' нет записей", this));

            foreach (LinearSensorRecord record in RecordList)
            {
                // Each interval is open below and closed above: with records 0–3.5 and 3.5–6, an
                // argument of 3.5 matches the first record, while 0 matches neither.
                if (arg > record.HeightFrom && arg <= record.HeightTo)
                    return CreateNewPair(record);
            }

            // This is reached when no interval contains the argument, for example a height above
            // every HeightTo.
            throw new RecordNotFoundException(string.Format("В таблице '{0}' не найдено запись со значением '{1}'",
                this, arg));
        }

        private LinearValue CreateNewPair(LinearSensorRecord record)
        {
            var recordNew = new LinearValue
                                {
                                    BetweenSensors = record.BetweenSensors,
                                    BetweenSensorAndWall = record.BetweenSensorAndWall
                                };
            return recordNew;
        }
        #endregion      
    }
}
