/*
 * Exposes an electrical consumer's rated characteristics through an abstract item whose properties
 * all read and write a shared ConsumerDataContainer. The container holds the values and applies
 * defaults and range rules, such as resetting an out-of-range power factor or efficiency to 1. The
 * attributed properties supply captions, categories and ordering for a property grid, and
 * IsActiveSupply decides which of Pnom and Qnom the dynamic filters tie to the current state.
 * Current calculation goes to a calculator held in a static property, so it is shared by all
 * consumers and must be assigned before CalcConsumerInom is called.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Electrica;
using Galmeria.Et;
using Galmeria.Reflection;

namespace Galmeria.CAE
{

    public abstract class ConsumerData : EtPowerCalcItem
    {
        /// <summary>
        /// Every forwarding property dereferences Data, which returns this field, so a subclass
        /// must assign it before any property is read or written.
        /// </summary>
        protected ConsumerDataContainer _data;

        [Property(Text = "Номинальная мощность (кВт)", Category = "1. Характеристики", ReadOnly = true)]
        [PropertyOrder(100)]
        [DynamicPropertyFilter("IsActiveSupply", "True")]
        public double Pnom
        {
            get { return Data.Pnom; }
            set { Data.Pnom = value; }
        }

        [PropertyOrder(101)]
        [Property(Text = "Реактивная мощность (кВАр)", Category = "1. Характеристики", ReadOnly = true)]
        [DynamicPropertyFilter("IsActiveSupply", "False")]
        public double Qnom
        {
            get { return Data.Qnom; }
            set { Data.Qnom = value; }
        }

        /// <summary>
        /// Treats the consumer as active whenever Qnom is zero or negative; for example Qnom = 0
        /// gives true and Qnom = 5 gives false. The filters on Pnom and Qnom test this value
        /// against opposite strings.
        /// </summary>
        public bool IsActiveSupply
        {
            get
            {
                if (Data.Qnom > 0)
                    return false;
                else
                    return true;
            }
        }

        
        public double Ki
        {
            get { return Data.Ki; }
            set { Data.Ki = value; }
        }

        public ConsumerId ConsumerId
        {
            get { return Data.ConsumerId; }
            set { Data.ConsumerId = value; }
        }

        public AcadObject ConsumerObject
        {
            get { return Data.ConsumerObject; }
            set { Data.ConsumerObject = value;}
        }

        [PropertyOrder(102)]
        [Property(Text = "Коэффициент мощности", Category = "1. Характеристики", ReadOnly = true)]
        public double CosPhi
        {
            get { return Data.CosPhi; }
            set { Data.CosPhi = value; }
        }

        [PropertyOrder(103)]
        [Property(Text = "Тангенс коэффициента мощности", Category = "1. Характеристики", ReadOnly = true)]
        public double TgPhi
        {
            get
            {
                return Data.TgPhi;
            }
        }

        [Property(Text = "КПД", Category = "1. Характеристики", ReadOnly = true)]
        [PropertyOrder(104)]
        public double Kpd
        {
            get { return Data.Kpd; }
            set { Data.Kpd = value; }
        }

        [PropertyOrder(106)]
        [Property(Text = "Фаза", Category = "1. Характеристики", ReadOnly = true)]
        public ElPhaseEnum Phase
        {
            get { return Data.Phase; }
            set { Data.Phase = value; }
        }

        [Property(Text = "Количество", Category = "1. Характеристики", ReadOnly = true)]
        [PropertyOrder(107)]
        public int Count
        {
            get { return Data.Count; }
            set { Data.Count = value; }
        }

        public double Inom
        {
            get { return Data.Inom; }
            set { Data.Inom = value; }
        }

        [Property(Text = "Номинальный ток", Category = "2. Характеристики", ReadOnly = true)]
        [PropertyOrder(200)]
        public string InomProp
        {
            // Rounds to two decimals and formats with the current culture; for example Inom =
            // 12.3456 is shown as 12.35.
            get { return Math.Round(Inom, 2).ToString();  }
        }

        [PropertyOrder(201)]
        [Property(Text = "Коэф. пуск. тока", Category = "2. Характеристики", ReadOnly = true)]
        public double Kstart
        {
            get { return Data.Kstart; }
            set { Data.Kstart = value; }
        }


        [PropertyOrder(202)]
        [Property(Text = "Пусковой ток", Category = "2. Характеристики", ReadOnly = true)]
        public double Istart
        {
            get { return Data.Istart; }
            set { Data.Istart = value; }
        }


        public bool IsSupply
        {
            get { return Data.IsSupply; }
            set { Data.IsSupply = value; }
        }

        
       
        /// <summary>
        /// Appends each item of addList whose ConsumerId is not yet in list. Because list grows
        /// during the loop, a second item in addList with the same id as an earlier one is also
        /// skipped. Each check is a linear scan, so the cost grows with the product of both list
        /// sizes.
        /// </summary>
        public static void AddUniqRange(List<ConsumerData> list, List<ConsumerData> addList)
        {
            foreach (ConsumerData dataItem in addList)
            {
                if(!IsConsumerData(list,dataItem))
                    list.Add(dataItem);
            }
        }

        /// <summary>
        /// Compares ids with the == operator of ConsumerId and stops at the first match; an empty
        /// list always gives false.
        /// </summary>
        public static bool IsConsumerData(List<ConsumerData> list, ConsumerData item)
        {
            foreach (ConsumerData dataItem in list)
            {
                if (dataItem.ConsumerId == item.ConsumerId)
                    return true;
            }
            return false;
        }

        public ConsumerDataContainer Data
        {
            get { return _data; }
        }

        public void CalcConsumerInom()
        {
            // Hands this consumer to the static calculator; this throws if PowerCalculator has not
            // been assigned.
            PowerCalculator.CalcConsumer(this);
        }

        private static IConsumerPowerCalculator _powerCalculator;

        public static IConsumerPowerCalculator PowerCalculator
        {
            get { return _powerCalculator; }
            set { _powerCalculator = value; }
        }

    }

    public class ConsumerDataContainer
    {
        private double _Pnom;

        public double Pnom
        {
            get { return _Pnom; }
            set { _Pnom = value; }
        }

        private double _Qnom;

        public double Qnom
        {
            get { return _Qnom; }
            set { _Qnom = value; }
        }

        public bool IsActiveSupply
        {
            get
            {
                if (Qnom > 0)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Ki, CosPhi, Kpd and Count start at 1, so a container that is never filled in still gives
        /// non-zero factors.
        /// </summary>
        private double _Ki = 1;

        public double Ki
        {
            get { return _Ki; }
            set { _Ki = value; }
        }

        private ConsumerId _consumerId = new ConsumerId();

        public ConsumerId ConsumerId
        {
            get { return _consumerId; }
            set { _consumerId = value; }
        }

        private AcadObject _consumerObject;

        public AcadObject ConsumerObject
        {
            get { return _consumerObject; }
            set { _consumerObject = value; }
        }

        private double _cosPhi = 1;

        public double CosPhi
        {
            get { return _cosPhi; }
            set
            {
                // Values outside (0, 1] are reset to 1 rather than clamped; for example 1.2, 0 and
                // -0.5 all store 1, while 0.85 is kept.
                if (value <= 0 || value > 1)
                    _cosPhi = 1;
                else
                    _cosPhi = value;
            }
        }


        public double TgPhi
        {
            get
            {
                // The CosPhi setter keeps the value in (0, 1], so the else branch is only a guard.
                // Example: CosPhi = 0.8 gives sqrt(1 - 0.64) / 0.8 = 0.6 / 0.8 = 0.75. CosPhi = 1
                // gives 0.
                if (CosPhi > 0)
                    return Math.Round(Math.Sqrt(1 - CosPhi * CosPhi) / CosPhi, 2);
                else
                    return 0;
            }
        }

        private double _Kpd = 1;

        public double Kpd
        {
            get { return _Kpd; }
            set
            {
                // Follows the same rule as CosPhi: anything not in (0, 1] becomes 1.
                if (value <= 0 || value > 1)
                    _Kpd = 1;
                else
                    _Kpd = value;
            }
        }

        private ElPhaseEnum _phase;

        public ElPhaseEnum Phase
        {
            get { return _phase; }
            set { _phase = value; }
        }

        private int _count = 1;
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        private double _Inom;

        public double Inom
        {
            get { return _Inom; }
            set { _Inom = value; }
        }

        /// <summary>
        /// Kstart and Istart start at -1 rather than 0 until a value is assigned.
        /// </summary>
        private double _Kstart = -1;

        public double Kstart
        {
            get { return _Kstart; }
            set { _Kstart = value; }
        }

        private double _Istart = -1;

        public double Istart
        {
            get { return _Istart; }
            set { _Istart = value; }
        }

        private bool _isSupply;
        public bool IsSupply
        {
            get { return _isSupply; }
            set { _isSupply = value; }
        }
    }
}
