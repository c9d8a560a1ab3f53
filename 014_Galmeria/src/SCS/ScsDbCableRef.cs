using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Acad;

namespace Galmeria.SCS
{
    /// <summary>
    /// Cable placed along a tray section: links a drawing segment to a database cable and its
    /// position number in the section.
    /// </summary>
    [UgoType(2042, Text = "ScsDbCabelRef", Version = version, IsDo = true)]
    [SuppressMessage("Microsoft.Usage", "CA2217:DoNotMarkEnumsWithFlags")]
    public class ScsDbCableRef
    {
        public const int version = 2;

        [UgoProperty]
        public List<int> ThreadData
        {
            get { return threadData; }
            set { threadData = value; }
        }
        private List<int> threadData = new List<int>();

        /// <summary>
        /// Идентификатор AutoCAD участка кабельной линии
        /// </summary>
        [UgoProperty]
        public GlobalId SegId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор из БД кабеля
        /// </summary>
        [UgoProperty]
        public int CabelDbId
        {
            get { return _cabelDbId; }
            set { _cabelDbId = value; }
        }
        private int _cabelDbId;

        /// <summary>
        /// Номер кабеля, проложенный по сечению кабельного канала
        /// </summary>
        [UgoProperty]
        public int CabelNumber
        {
            // Valid range is 1 to 10; any value outside it, whether stored or assigned, reads back
            // as 1 and is never clamped to 10.
            get { return _cabelNumber < 1 || _cabelNumber > 10 ? 1 : _cabelNumber; }
            set { if (value < 1) _cabelNumber = 1; else if (value > 10) _cabelNumber = 1; else _cabelNumber = value; }
        }
        private int _cabelNumber = 1;//только для хранения

        /// <summary>
        /// Данные кабеля из ЭЛТ перед обновлением кабеля из БД (НЕ ХРАНИТЬ ОСОБЕННО ЭЛТ ОБЪЕКТЫ В АВТОКАДЕ)
        /// </summary>
        public object DbWire
        {
            get { return _dbWire; }
            set { _dbWire = value; }
        }
        private object _dbWire;
    }
}
