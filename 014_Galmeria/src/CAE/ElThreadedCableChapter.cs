/*
 * Holds one cable routing row: a cable name, shown read-only in column 1 and reading "Не
 * определено" until set, and a record color that starts as magenta.
 */
using Galmeria.Reflection;
using Galmeria.Utils;

namespace Galmeria.CAE
{
    /// <summary>
    /// Параметры разводки кабеля
    /// </summary>
    public class ElThreadedCableChapter : IRecordColor
    {
        private string _cableName = "Не определено";
        /// <summary>
        /// RecordColor reads and writes this public field, so setting either one changes the other.
        /// </summary>
        public CwColor _recordColor = CwColors.Magenta;

        /// <summary>
        /// Имя кабеля
        /// </summary>
        [ColumnInfo(Name = "Имя кабеля", ReadOnly = true,  ColumnNumber = 1)]
        public string CableName
        {
            set { _cableName = value; }
            get { return _cableName; }
        }

        public CwColor RecordColor
        {
            get { return _recordColor; }
            set { _recordColor = value; }
        }
    }
}
