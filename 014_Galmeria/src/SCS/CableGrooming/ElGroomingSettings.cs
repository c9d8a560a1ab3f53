/*
 * Holds the user's settings for cable layout as serializable properties in four captioned groups:
 * arrangement inside a tray, duct or shelf, shared routing, separate routing, and relative
 * placement. Each property only stores and returns its backing field, with no checks or side
 * effects, so any value the enum or bool type allows is kept as given. The defaults come from the
 * field initializers, and fields without an initializer start at their type's zero value.
 */
using Galmeria.Reflection;
using Galmeria.Studio.Attributes;

namespace Galmeria.SCS.CableGrooming
{
    /// <summary>
    /// Параметры программы раскладки кабелей
    /// </summary>
    public class ElGroomingSettings
    {
        #region 1. Раскладка кабелей в лотке, коробе, на полке

        /// <summary>
        /// Power cables of 16 mm² and less, and control cables, default to multi-layer arrangement.
        /// </summary>
        private CableGroomingTypeEnum _powerCable16Arrangement = CableGroomingTypeEnum.MULTI_LAYER;
        /// <summary>
        /// No initializer, so the larger power cables start at the enum member whose value is zero,
        /// not at the multi-layer default of the other two fields.
        /// </summary>
        private CableGroomingTypeEnum _powerCableBigger16Arrangement;
        private CableGroomingTypeEnum _controlCableArrangement = CableGroomingTypeEnum.MULTI_LAYER;

        /// <summary>
        /// Раскладка силовых кабелей площадью сечения <= 16
        /// </summary>
        [Property(Text = "Раскладка силовых кабелей S ≤ 16 мм²", Category = "1. Раскладка кабелей в лотке, коробе, на полке")]
        [PropertyOrder(1)]
        [Serialize]
        public CableGroomingTypeEnum PowerCable16Arrangement
        {
            get { return _powerCable16Arrangement; }
            // The value is stored as given; any enum value is accepted, including one that names
            // no member.
            set { _powerCable16Arrangement = value; }
        }

        /// <summary>
        /// Раскладка силовых кабелей площадью сечения > 16
        /// </summary>
        [Property(Text = "Раскладка силовых кабелей S > 16 мм²", Category = "1. Раскладка кабелей в лотке, коробе, на полке")]
        [PropertyOrder(2)]
        [Serialize]
        public CableGroomingTypeEnum PowerCableBigger16Arrangement
        {
            get { return _powerCableBigger16Arrangement; }
            set { _powerCableBigger16Arrangement = value; }
        }

        /// <summary>
        /// Раскладка контрольных кабелей
        /// </summary>
        [Property(Text = "Раскладка контрольных кабелей", Category = "1. Раскладка кабелей в лотке, коробе, на полке")]
        [PropertyOrder(3)]
        [Serialize]
        public CableGroomingTypeEnum ControlCableArrangement
        {
            get { return _controlCableArrangement; }
            set { _controlCableArrangement = value; }
        }

        #endregion 1. Раскладка кабелей в лотке, коробе, на полке
        #region 2. Совместная прокладка в лотке, коробе, на полке
        /// <summary>
        /// Both shared-routing options start switched on, so circuits of one position or one setup
        /// may share a route until the user turns that off.
        /// </summary>
        private bool _circuitSameTechPos = true;
        private bool _circuitSameTechSetup = true;

        /// <summary>
        /// Всех цепей одной технологической позиции
        /// </summary>
        [Property(Text = "Всех цепей одной технологической позиции", Category = "2. Совместная прокладка в лотке, коробе, на полке")]
        [PropertyOrder(1)]
        [Serialize] 
        public bool CircuitSameTechPos
        {
            get { return _circuitSameTechPos; }
            set { _circuitSameTechPos = value; }
        }

        /// <summary>
        /// Всех цепей одной технологической установки
        /// </summary>
        [Property(Text = "Всех цепей одной технологической установки", Category = "2. Совместная прокладка в лотке, коробе, на полке")]
        [PropertyOrder(2)]
        [Serialize]
        public bool CircuitSameTechSetup
        {
            // Stored as is; this flag is independent of CircuitSameTechPos, and nothing here keeps
            // the two consistent.
            get { return _circuitSameTechSetup; }
            set { _circuitSameTechSetup = value; }
        }
        #endregion 2. Совместная прокладка в лотке, коробе, на полке

        #region 3. Раздельная прокладка кабелей
        /// <summary>
        /// Only the first-category cables get an explicit default of separate traces.
        /// </summary>
        private ScsCablePlace _cablePlace1Category = ScsCablePlace.DIFFERENT_TRACES;
        /// <summary>
        /// No initializer, so second-category cables start at the zero-valued member of
        /// ScsCablePlace, which need not be the same as the first category's default.
        /// </summary>
        private ScsCablePlace _cablePlace2Category;
        /// <summary>
        /// Work and emergency lighting default to separate traces, while the two fields below
        /// default to separate shelves.
        /// </summary>
        private ScsCircuitArrangement _workAndAlarmCircuit = ScsCircuitArrangement.DIFFERENT_TRACES;
        private ScsCircuitArrangement _lightCircuit = ScsCircuitArrangement.DIFFERENT_SHELFS;
        private ScsCircuitArrangement _controlCircuit = ScsCircuitArrangement.DIFFERENT_SHELFS;

        /// <summary>
        /// Взаиморезервируемые кабели к ЭП I категории
        /// </summary>
        [Property(Text = "Взаиморезервируемые кабели к ЭП I категории", Category = "3. Раздельная прокладка кабелей")]
        [PropertyOrder(1)]
        [Serialize]
        public ScsCablePlace CablePlace1Category
        {
            get { return _cablePlace1Category; }
            set { _cablePlace1Category = value; }
        }

        /// <summary>
        /// Взаиморезервируемые кабели к ЭП II категории
        /// </summary>
        [Property(Text = "Взаиморезервируемые кабели к ЭП II категории", Category = "3. Раздельная прокладка кабелей")]
        [PropertyOrder(2)]
        [Serialize]
        public ScsCablePlace CablePlace2Category
        {
            get { return _cablePlace2Category; }
            set { _cablePlace2Category = value; }
        }

        /// <summary>
        /// Цепи рабочего и аварийного освещения
        /// </summary>
        [Property(Text = "Цепи рабочего и аварийного освещения", Category = "3. Раздельная прокладка кабелей")]
        [PropertyOrder(3)]
        [Serialize]
        public ScsCircuitArrangement WorkAndAlarmCircuit
        {
            get { return _workAndAlarmCircuit; }
            set { _workAndAlarmCircuit = value; }
        }

        /// <summary>
        /// Осветительные цепи до 42В и выше 42В
        /// </summary>
        [Property(Text = "Осветительные цепи до 42 В и выше 42 В", Category = "3. Раздельная прокладка кабелей")]
        [PropertyOrder(4)]
        [Serialize]
        public ScsCircuitArrangement LightCircuit
        {
            get { return _lightCircuit; }
            set { _lightCircuit = value; }
        }

        /// <summary>
        /// Контролы
        /// </summary>
        [Property(Text = "Контрольные цепи до 42 В, выше 42 В и искробезопасные цепи", Category = "3. Раздельная прокладка кабелей")]
        [PropertyOrder(5)]
        [Serialize]
        public ScsCircuitArrangement ControlCircuit
        {
            get { return _controlCircuit; }
            // Stored as is with no checks, like the other settings.
            set { _controlCircuit = value; }
        }
        #endregion 3. Раздельная прокладка кабелей


        /// <summary>
        /// Declared outside its region and without an initializer, so control cable placement
        /// starts at the zero value of ScsControlCableArrangement.
        /// </summary>
        private ScsControlCableArrangement _controlCablePosition;
        #region 4. Взаимное расположение

        /// <summary>
        /// Контрольные кабели
        /// </summary>
        [Property(Text = "Контрольные кабели", Category = "4. Взаимное расположение")]
        [PropertyOrder(6)]
        [Serialize]
        public ScsControlCableArrangement ControlCablePosition
        {
            // Its PropertyOrder is 6 although it is the only property in its category, so the
            // number only fixes its place among properties of that category.
            get { return _controlCablePosition; }
            set { _controlCablePosition = value; }
        }
        #endregion 4. Взаимное расположение
    }
}
