using System;
using System.Collections.Generic;
using Galmeria.Electrica;

namespace Galmeria.Et
{
    /// <summary>
    /// Сеть подключений объекта для окна модели: корневой элемент дерева связей и кабельный журнал
    /// (записи и их тип для таблицы).
    /// </summary>
    public class EtConnGroupNet
    {
        private readonly List<object> _cabelRecords = new List<object>();

        /// <summary>
        /// Корень дерева связей.
        /// </summary>
        public EtConnNetItem RootItem { get; set; }

        /// <summary>
        /// Записи кабельного журнала (главы и кабели вперемешку).
        /// </summary>
        public List<object> CabelRecords
        {
            get { return _cabelRecords; }
        }

        /// <summary>
        /// Тип записей журнала, по которому строятся колонки таблицы.
        /// </summary>
        public Type CabelRecordType { get; set; }

        /// <summary>
        /// Кабельный журнал построен заново.
        /// </summary>
        public event EventHandler<EventArgs> OnBuildCableTable;

        protected void RiseOnBuildCableTable()
        {
            if (OnBuildCableTable != null)
                OnBuildCableTable(this, EventArgs.Empty);
        }

        /// <summary>
        /// Выбор марки кабеля для записи журнала. Сеть без своих правил выбора ничего не меняет.
        /// </summary>
        public virtual ElWire EditRecord(Object target)
        {
            return null;
        }
    }
}
