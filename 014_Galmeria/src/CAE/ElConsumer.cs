using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Electrica;

namespace Galmeria.CAE
{
    /// <summary>
    /// Электроприемник: потребитель с одной нагрузкой (номинальная мощность, cos, КПД, фаза,
    /// кратность пускового тока). Питается от группы через свой ElFiderSlave.
    /// </summary>
    public class ElConsumer : CaeConsumer
    {
        private readonly ConsumerDataContainer _load = new ConsumerDataContainer();

        /// <summary>
        /// Номинальная мощность (кВт)
        /// </summary>
        [UgoProperty]
        public double Pnom
        {
            get { return _load.Pnom; }
            set { _load.Pnom = value; }
        }

        [UgoProperty]
        public double CosPhi
        {
            get { return _load.CosPhi; }
            set { _load.CosPhi = value; }
        }

        [UgoProperty]
        public double Kpd
        {
            get { return _load.Kpd; }
            set { _load.Kpd = value; }
        }

        [UgoProperty]
        public ElPhaseEnum Phase
        {
            get { return _load.Phase; }
            set { _load.Phase = value; }
        }

        /// <summary>
        /// Кратность пускового тока (-1 - не задана)
        /// </summary>
        [UgoProperty]
        public double Kstart
        {
            get { return _load.Kstart; }
            set { _load.Kstart = value; }
        }

        /// <summary>
        /// Одна нагрузка с идентификатором этого объекта; номинальный и пусковой ток считает
        /// калькулятор мощностей.
        /// </summary>
        public override List<ConsumerData> GetConsumerData()
        {
            _load.ConsumerId = new ConsumerId(AcId, 0);
            _load.ConsumerObject = this;
            return new List<ConsumerData> { new ElConsumerData(_load) };
        }

        private int _dbId = -1;
        [UgoProperty]
        public override int DbId
        {
            get { return _dbId; }
            set { _dbId = value; }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        private bool _isSpec = true;
        [UgoProperty]
        public override bool IsSpec
        {
            get { return _isSpec; }
            set { _isSpec = value; }
        }

        private string _label = "-";
        [UgoProperty]
        public override string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                TitleName = value;
            }
        }

        public override bool IsDoMarking
        {
            get { return false; }
            set { }
        }
    }

    /// <summary>
    /// Данные нагрузки электроприемника для расчета.
    /// </summary>
    public class ElConsumerData : ConsumerData
    {
        public ElConsumerData(ConsumerDataContainer data)
        {
            _data = data;
        }
    }
}
