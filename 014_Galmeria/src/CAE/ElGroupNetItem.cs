using Galmeria.Electrica;
using Galmeria.SCS;

using System;
using System.Collections.Generic;

using Galmeria.Et;

namespace Galmeria.CAE
{
    /// <summary>
    /// Элемент группы. КЛасс для отображения в сетевке.
    /// </summary>
    public class ElGroupNetItem : EtConnNetItem
    {
        private List<ConsumerData> _directConsumers = new List<ConsumerData>();

        /// <summary>
        /// Потребители железно присоединенные к данному узлу.
        /// Для трансформатора - это потребители присоединенные к вторичной обмотке.
        /// </summary>
        public List<ConsumerData> DirectConsumers
        {
            get { return _directConsumers; }
        }

        private List<IElSupplyObject> _supplyConsumers = new List<IElSupplyObject>();

        /// <summary>
        /// Потребители получающие питание от данного узла.
        /// Исключая потребителей группы
        /// </summary>
        public List<IElSupplyObject> SupplyConsumers
        {
            get { return _supplyConsumers; }
        }

        /// <summary>
        /// Удаление потребителей
        /// </summary>
        public void ClearConsumers()
        {
            // Clears both consumer lists, while the calculated currents and results are kept.
            _directConsumers.Clear();
            _supplyConsumers.Clear();
        }

        /// <summary>
        /// Добавляет потребителей, которые должны быть под этим узлом, 
        /// но в объектной модели записаны на других объектах.
        /// </summary>
        public virtual void AddOwnConsumers()
        {
        }

        /// <summary>
        /// Нормированный ток по активной мощности (А)
        /// </summary>
        private double _IcalcNormal;
        public double IcalcNormal
        {
            get { return _IcalcNormal; }
            set { _IcalcNormal = value; }
        }
        /// <summary>
        /// Фактический ток по полной мощности (А)
        /// </summary>
        private double _Icalc;
        public double Icalc
        {
            get { return _Icalc; }
            set { _Icalc = value; }
        }

        /// <summary>
        /// Cos(phi) - Нормированный.
        /// </summary>
        private double _cosPhiNormal = 1;
        public double CosPhiNormal
        {
            get { return _cosPhiNormal; }
            set { _cosPhiNormal = value; }
        }
        /// <summary>
        /// Sin(phi) - Нормированный.
        /// (Вычисляется)
        /// </summary>
        public double SinPhiNormal
        {
            // Derived from cos, e.g. cos 0.8 gives sin 0.6; a cos above 1 in magnitude gives NaN.
            get { return Math.Sqrt(1 - CosPhiNormal * CosPhiNormal); }
        }

        /// <summary>
        /// Cos(phi) - Фактический
        /// </summary>
        private double _cosPhi = 1;
        public double CosPhi
        {
            get { return _cosPhi; }
            set { _cosPhi = value; }
        }
        /// <summary>
        /// Sin(phi) - Фактический.
        /// (Вычисляется)
        /// </summary>
        public double SinPhi
        {
            // Same derivation as SinPhiNormal, from the actual cos(phi).
            get { return Math.Sqrt(1 - CosPhi * CosPhi); }
        }

        private bool _isNetResistance = true;
        public bool IsNetResistance
        {
            get { return _isNetResistance; }
            set { _isNetResistance = value; }
        }

        /// <summary>
        /// Throws unless a derived node overrides it, so callers must use only subclasses that
        /// supply a resistance.
        /// </summary>
        public virtual double ActiveResistance
        {
            get { throw new Exception("Not implemented"); }
        }

        public virtual double ReactiveResistance
        {
            get { throw new Exception("Not implemented"); }
        }

        /// <summary>
        /// Always present, unlike the three minimum short-circuit results, which stay null until
        /// assigned.
        /// </summary>
        private ScsElKzResult _calcData = new ScsElKzResult();
        public ScsElKzResult CalcData
        {
            get { return _calcData; }
        }
        private ScsElKzResult _min1KzData;
        public ScsElKzResult Min1KzData 
        {
            get { return _min1KzData; }
            set { _min1KzData = value; }
        }
        private ScsElKzResult _min2KzData;
        public ScsElKzResult Min2KzData 
        {
            get { return _min2KzData; }
            set { _min2KzData = value; }
        }
        private ScsElKzResult _min3KzData;
        public ScsElKzResult Min3KzData
        {
            get { return _min3KzData; }
            set { _min3KzData = value; }
        }
        private ElWire _inWire;
        public ElWire InWire
        {
            get { return _inWire; }
            set { _inWire = value; }
        }
        private double _dUthis;
        /// <summary>
        /// Падение напряжения по проводам от узла питания до текущего узла при протекании тока потребления.
        /// </summary>
        public double dUthis
        {
            get { return _dUthis; }
            set { _dUthis = value; }
        }
        private double _dUup;
        /// <summary>
        /// Падение напряжения по проводам от текущего узла до ближнего потребителя при протекании тока потребления
        /// </summary>
        public double dUup
        {
            get { return _dUup; }
            set { _dUup = value; }
        }
        private double _dUdown;
        /// <summary>
        /// Падение напряжения по проводам от текущего узла до дальнего потребителя при протекании тока потребления
        /// </summary>
        public double dUdown
        {
            get { return _dUdown; }
            set { _dUdown = value; }
        }
    }
}
