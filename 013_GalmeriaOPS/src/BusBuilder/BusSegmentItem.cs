using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio.Tree;
using System;
using System.Collections.Generic;

namespace Galmeria.OPS.BusBuilder
{
    public class BusSegmentItem : ItemComposite
    {
        int _segmentIndex;

        string _controlDeviceName;

        /// <summary>
        /// Номер участка шлейфа
        /// </summary>
        [Property(Text = "Номер участка в шлейфе", ReadOnly = true)]
        [PropertyOrder(3)]
        public int SegmentIndex { get { return _segmentIndex; } }

        /// <summary>
        /// Имя контрольного устройства этого шлейфа
        /// </summary>
        public string ControlDeviceName { get { return _controlDeviceName; } }

        /// <summary>
        /// Сегменты трассы
        /// </summary>
        public List<ITraceSegment> Segments { get; private set; }

        /// <summary>
        /// Starts with an empty cable so Wire is never null until something assigns null.
        /// </summary>
        ScsCord _wire = new ScsCord();
        /// <summary>
        /// Кабель
        /// </summary>
        [PropertyOrder(1)]
        [Property(Text = "Кабель", ReadOnly = true)]
        public ScsCord Wire { get { return _wire; } set { _wire = value; } }

        /// <summary>
        /// True by default, so a new segment counts when the bus is recalculated.
        /// </summary>
        bool _takeIntoAccount = true;
        /// <summary>
        /// Учитывать данный отрезок при пересчете шлейфа или нет. По умолчанию учитывается.
        /// </summary>
        public bool TakeIntoAccount { get { return _takeIntoAccount; } set { _takeIntoAccount = value; } }

        /// <summary>
        /// Конструктор
        /// </summary>
        public BusSegmentItem(int segmentIndex, string controlDeviceName)
        {
            Segments = new List<ITraceSegment>();
            _segmentIndex = segmentIndex;
            _controlDeviceName = controlDeviceName;
        }

        /// <summary>
        /// Образ
        /// </summary>
        public override Enum Image
        {
            get { return OpsImages.SegmentSection; }
        }

        bool _isRouted = true;
        /// <summary>
        /// Найдена ли для линейного участка трасса
        /// </summary>
        public bool IsRouted { get { return _isRouted; } set { _isRouted = value; } }

        /// <summary>
        /// Текст элемента
        /// </summary>
        public override string Text
        {
            get
            {
                if (IsRouted)
                {
                    string title = "Участок шлейфа ";
                    // Shows the length in metres after GetSafeLength, the same value as
                    // LengthWithSafePrp.
                    title += LengthWithSafePrp + " м.";
                    return title;
                }
                else
                    return "Трасса не найдена";
            }
        }

        /// <summary>
        /// Sum of trace segment lengths in millimetres; zero when there are no segments.
        /// </summary>
        public double GetLength()
        {
            double result = 0;
            foreach (ITraceSegment seg in Segments)
            {
                result += seg.Length;
            }
            return result;
        }

        /// <summary>
        /// Длина в метрах
        /// </summary>
        [Property(Text = "Длина кабеля, м", ReadOnly = true)]
        [PropertyOrder(2)]
        public double LengthWithSafePrp { get { return OpsSlotSocket.GetSafeLength(this.Length / 1000);} }

        /// <summary>
        /// Raw metres, without GetSafeLength.
        /// </summary>
        public double DebugLength { get { return this.Length / 1000; } }

        double _length;
        /// <summary>
        /// Длина в мм
        /// </summary>
        public double Length
        {
            get
            {
                // With Precise the length comes from the segments and the value set here is
                // ignored; otherwise the stored value is used.
                if (TraceRoutingMethod == TraceRoutingMethodEnum.Precise)
                    return GetLength();
                else
                    return _length;
            }
            set { _length = value; }
        }

        /// <summary>
        /// Трасса определеяется длиной или сегментами
        /// </summary>
        public TraceRoutingMethodEnum TraceRoutingMethod { get; set; }
    }
}
