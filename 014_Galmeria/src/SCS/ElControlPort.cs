/*
 * Models the port at one end of a control cable. It holds plan length, extra length and cable
 * count, a marking label, and power and info database ids. It reports From and To positions from
 * its parent object and from the ElControlPanel reached through its first slave link. The consumer
 * device is found by a fixed search over the parent, the slave panel's owner and their TeSubSlave
 * objects, and its marking keys the grouping done by MarkControlCabelsSegments. Two static passes
 * walk every node of an AcadNet: one numbers ports that share a consumer, the other copies each
 * port's Marking onto its cable segments and calls Modify on their real traces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Galmeria.CAE;
using Galmeria.Acad;
using Galmeria.Reflection;
using Galmeria.Common.Nets;
using Galmeria.Data;
using Galmeria.Electrica;

namespace Galmeria.SCS
{
    [UgoType(3073, Text = "ElControlPort", Version = version, IsDo = true)]
    public class ElControlPort : AcadData, ILabeledObject
    {
        /// <summary>
        /// Read by the UgoType attribute on the class as its Version value.
        /// </summary>
        public const int version = 6;

        public ElControlPort()
        {
            TitleName = "ElControlPort";
            // Sets the inherited master flag; this is separate from IsMasterPort, which has its
            // own field.
            base._isMaster = true;
        }

        [SpecField(Text = "Привязка к БД")]
        public IDbCable Db
        {
            // Null when DbRef is not an IDbCable.
            get { return DbRef as IDbCable; }
        }

        protected override IDbObject EmptyDbRef()
        {
            // Returns the ElWire empty reference, matching DbIdType and DbIdDataObjectSelector,
            // which also work with ElWire.
            return ElWire.EmptyObjRef;
        }

        public bool IsMasterPort
        {
            get
            {
                return _isMasterPort;
            }
            set { _isMasterPort = value; }
        }
        private bool _isMasterPort = true;

	    protected override int GetDbId()
	    {
		    // DbId is an alias of PowerDbId, so the base class sees the power id; InfoDbId plays
		    // no part here.
		    return this.DbId;
	    }

        public override Enum Image
        {
            get
            {
                return Galmeria.ObjectLib.WireCommon.Images.ControlConnection;
            }
        }

        [UgoProperty]
        public int UsingCableId
        {
            get { return _usingCabelId; }
            set { _usingCabelId = value; }
        }
        /// <summary>
        /// Starts at -1, the same starting value as PowerDbId and InfoDbId.
        /// </summary>
        private int _usingCabelId = -1;



        public ElControlPanel SlavePanel
        {
            get
            {
                // Only the first slave link counts. The result is null when there are no slaves or
                // when that first link's RefObject is not an ElControlPanel.
                if (base.SlaveList.Count == 0)
                    return null;
                return base.SlaveList[0].RefObject as ElControlPanel;
            }
        }

        [UgoProperty]
        [Property(Text = "Длина кабеля по плану, м", Category = "2. Технические параметры", ReadOnly = true)]
        [PropertyOrder(203)]
        public double CableLength
        {
            get { return _cableLength; }
            set { _cableLength = value; }
        }
        private double _cableLength;

        [PropertyOrder(203)]
        [UgoProperty]
        [Property(Text = "Добавочная длина, м", Category = "2. Технические параметры", ReadOnly = true)]
        public double AddCableLength
        {
            get { return _addCableLength; }
            set { _addCableLength = value; }
        }
        private double _addCableLength;

        [PropertyOrder(204)]
        [Property(Text = "Запас кабеля на укладку, %", ReadOnly = true, Category = "2. Технические параметры")]
        public double CableSafeCoef
        {
            // Read from the shared ElGroupCable service on every access as a percentage; the port
            // keeps no copy of it.
            get { return ElGroupCable._cableInfoService.GetCableSafeCoef(); }
        }

        public double FullCableLength
        {
            get
            {
                // The safety percentage scales only the plan length, not the added length: plan 20
                // m, 10 % and extra 1.5 m give 20 * 1.1 + 1.5 = 23.5 m.
                return CableLength * (1 + CableSafeCoef / 100) + AddCableLength;
            }
        }

        [Property(Text = "Полная длина, м", Category = "2. Технические параметры", ReadOnly = true)]
        [PropertyOrder(205)]
        [SpecField(Text = "Полная длина, м")]
        public double FullCableLengthPrp
        {
            // Math.Round with two digits uses its default midpoint-to-even rounding;
            // FullCableLength keeps the unrounded value.
            get { return Math.Round(FullCableLength, 2); }
        }


        #region ILabeledObject - метки
        [UgoProperty]
        [Property(Text = "Маркировка кабеля", Category = "1. Параметры маркировки")]
        [PropertyOrder(100)]
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }
        /// <summary>
        /// Starts as an empty string, so Label and Marking are never null unless null is assigned.
        /// </summary>
        private string _label = "";

        /// <summary>
        /// Статическое создание меток на всеглобальной сети ECN
        /// </summary>
        /// <param name="net"></param>
        public static void MarkControlCabelsSegments(AcadNet net)
        {
            // Groups ports by CustomerMarking, so ports serving the same consumer device share one
            // numbering sequence. Ports whose consumer search finds nothing share the key "-".
            Dictionary<string, List<ElControlPort>> _dic = new Dictionary<string, List<ElControlPort>>();
            foreach (var node in net.Nodes)
            {
                var port = node as ElControlPort;
                if (port != null)
                {
                    var slavePnl = port.SlavePanel;
                    // A port with no slave panel gets number 0 and empty suffixes, and it is left
                    // out of every group.
                    if (slavePnl == null)
                    {
                        port.ConsumerSegmentNumber = 0;
                        port.ConsumerSegmentNumberDush = string.Empty;
                        port.ConsumerSegmentNumberDot = string.Empty;
                        continue;
                    }
                    List<ElControlPort> linkList;
                    if (!_dic.TryGetValue(port.CustomerMarking, out linkList))
                    {
                        linkList = new List<ElControlPort>();
                        _dic.Add(port.CustomerMarking, linkList);
                    }
                    linkList.Add(port);
                }
            }

            foreach (var keyValuePair in _dic)
            {
                // Numbers run from 1 within each group, in the order ports appear in net.Nodes.
                // Three ports with the same consumer get 1, 2 and 3 with suffixes -1/.1, -2/.2 and
                // -3/.3, while a lone port gets 1 and empty suffixes.
                int i = 1;
                foreach (var item in keyValuePair.Value)
                {
                    item.ConsumerSegmentNumber = i;
                    if (keyValuePair.Value.Count > 1)
                    {
                        item.ConsumerSegmentNumberDush = "-" + i.ToString();
                        item.ConsumerSegmentNumberDot = "." + i.ToString();
                    }
                    else
                    {
                        item.ConsumerSegmentNumberDush = string.Empty;
                        item.ConsumerSegmentNumberDot = string.Empty;
                    }
                    i++;
                }
            }
        }

        [Property(Text = "Автоматическая маркировка", Category = "1. Параметры маркировки")]
        [PropertyOrder(101)]
        [UgoProperty(DefValue = true)]
        public bool IsDoMarking
        {
            get { return _isDoMarking; }
            set { _isDoMarking = value; }
        }
        private bool _isDoMarking = true;

        [Property(Text = "Тип контрольной цепи", Category = "2. Технические параметры")]
        [PropertyOrder(199)]
        public ElControlPortTypeEnum PortType
        {
            get { return _portType; }
            set { _portType = value; }
        }
        private ElControlPortTypeEnum _portType;

        [Property(Text = "Тип кабеля", Category = "2. Технические параметры")]
        [UgoProperty(DefValue = "CONTROL")]
        [PropertyOrder(200)]
        public CableTypeEnum CableType
        {
            get { return _cableType; }
            set { _cableType = value; }
        }
        private CableTypeEnum _cableType = CableTypeEnum.CONTROL;

        [Property(Text = "Число кабелей", Category = "2. Технические параметры")]
        [PropertyOrder(202)]
        [UgoProperty(DefValue = 1)]
        public int CableCount
        {
            get { return _cableCount; }
            set { _cableCount = value; }
        }
        private int _cableCount = 1;


        #region Привязка к БД
        [Property(Text = "Привязка к БД", Category = "2. Технические параметры", EditorType = typeof(Galmeria.Data.UI.DbIdEditorModal))]
        [PropertyOrder(201)]
        [TypeConverter(typeof(Galmeria.Acad.DbIdConverter))]
        [RefreshProperties(RefreshProperties.All)]
        public int DbId
        {
            // Writes straight through to PowerDbId; RefreshProperties.All asks a property grid to
            // re-read every property after an edit here.
            set { PowerDbId = value; }
            get { return PowerDbId; }
        }

        [UgoProperty(DefValue = -1)]
        public int PowerDbId
        {
            get { return _powerDbId; }
            set { _powerDbId = value; }
        }
        private int _powerDbId = -1;

        [UgoProperty(DefValue = -1)]
        public int InfoDbId
        {
            get { return _infoDbId; }
            set { _infoDbId = value; }
        }
        private int _infoDbId = -1;

        public Type DbIdType
        {
            get { return typeof(ElWire); }
        }

        public IDataObject DbIdDataObjectSelector()
        {
            return ToolwareModule.DatabaseProxy.SelectDataObject(typeof(ElWire));
        }
        #endregion

        [Property(Text = "Позиция [от]", Category = "1. Параметры маркировки", ReadOnly = true)]
        [Markable("Позиция [от]")]
        [ColumnInfo(Name = "Позиция [от]", ReadOnly = true, ColumnNumber = 1, Width = 30)]
        [PropertyOrder(102)]
        public string FromNode
        {
            get
            {
                // Dot-separated full title of the parent object; a port without a parent throws
                // here.
                return ParentObject.GetFullTitleName(".");
            }
        }

        [Markable("Позиция [до]")]
        [Property(Text = "Позиция [до]", Category = "1. Параметры маркировки", ReadOnly = true)]
        [ColumnInfo(Name = "Позиция [до]", ReadOnly = true, ColumnNumber = 2, Width = 30)]
        [PropertyOrder(103)]
        public string ToNode
        {
            get
            {
                var slavePanel = this.SlavePanel;
                // Empty when no slave panel is linked, matching the grouping rule in
                // MarkControlCabelsSegments.
                if (slavePanel == null)
                    return string.Empty;
                else
                    return slavePanel.ParentObject.GetFullTitleName(".");
            }
        }

        //Данные для маркировки
        [Markable("Позиция ТО")]
        public string CustomerMarking
        {
            get
            {
                IAcadObject consumer = this.GetConsumerDevice();
                // Returns "-" when no consumer is found. Otherwise it returns the consumer's own
                // Marking if the consumer is labelled, else its TitleName.
                if (consumer == null) return "-";
                var labelled = this.GetConsumerDevice() as ILabeledObject;
                return labelled != null ? labelled.Marking : consumer.TitleName;
            }
        }

        [Markable("№ в рамках ТО")]
        public int ConsumerSegmentNumber { get; set; }
        [Markable("-№ в рамках ТО")]
        public string ConsumerSegmentNumberDush { get { return _consumerSegmentNumberDush; } set { _consumerSegmentNumberDush = value; } }
        string _consumerSegmentNumberDush = string.Empty;
        [Markable(".№ в рамках ТО")]
        public string ConsumerSegmentNumberDot { get { return _consumerSegmentNumberDot; } set { _consumerSegmentNumberDot = value; } }
        string _consumerSegmentNumberDot = string.Empty;

        public IAcadObject GetConsumerDevice()
        {
            // Search order: first the parent if it is loading equipment, then the slave panel's
            // owner. Next come the TeSubSlave of the parent and then that of the slave owner, when
            // those are ITeInfoMark and the sub-slave is ILoadingEq. If none qualify, MainOwner is
            // returned; a null MainOwner makes CustomerMarking yield "-".
            ILoadingEq eq = null;
            eq = this.ParentObject as ILoadingEq;
            if (eq != null) return this.ParentObject;
            var slavePanel = this.SlavePanel;
            var slaveOwner = slavePanel != null ? slavePanel.ParentObject : null;
            eq = slaveOwner as ILoadingEq;
            if (eq != null) return slaveOwner;

            var pretable = this.ParentObject as ITeInfoMark;
            var postable = slaveOwner as ITeInfoMark;
            // eq is still null here from the two failed checks, so it becomes non-null only when
            // pretable exists and its sub-slave qualifies.
            if (pretable != null)
                eq = pretable.TeSubSlave as ILoadingEq;
            if (eq != null) return pretable.TeSubSlave;
            if (postable != null)
                eq = postable.TeSubSlave as ILoadingEq;
            if (eq != null) return postable.TeSubSlave;

            return this.MainOwner;
        }


        /// <summary>
        /// Статическое создание меток на всеглобальной сети ECN
        /// </summary>
        /// <param name="net"></param>
        public static void MarkControlCabels(AcadNet net)
        {
            foreach (var node in net.Nodes)
            {
                var port = node as ElControlPort;
                if (port != null)
                {
                    // Each segment's Label is overwritten with the port's Marking, whatever value
                    // the segment held before.
                    foreach (var seg in port.CableSegList)
                    {
                        seg.Label = port.Marking;
                    }
                    foreach (var trace in port.TraceList)
                    {
                        // Traces without a RealTrace are skipped rather than failing.
                        if (trace.RealTrace != null)
                        {
                            trace.RealTrace.Modify();
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Alias of Label for ILabeledObject; CustomerMarking reads this property on consumer
        /// devices that are labelled.
        /// </summary>
        public string Marking { get { return Label; } set { Label = value; } }

        [UgoProperty(DefValue = true)]
        [Property(Text = "Выводить в спецификацию", Category = "2. Технические параметры")]
        public bool IsSpec
        {
            get { return _isSpec; }
            set { _isSpec = value; }
        }
        private bool _isSpec = true;

        private Galmeria.Utils.NetLib.ClearableList<ScsTraceSegment> _traceList = new Galmeria.Utils.NetLib.ClearableList<ScsTraceSegment>();
        /// <summary>
        /// Both lists are read through the Value of a ClearableList created once per port, and
        /// MarkControlCabels iterates them.
        /// </summary>
        public List<ScsTraceSegment> TraceList
        {
            get
            {
                return _traceList.Value;
            }
        }

        private Galmeria.Utils.NetLib.ClearableList<ScsSegmentCable> _cabelSegList = new Galmeria.Utils.NetLib.ClearableList<ScsSegmentCable>();
        public List<ScsSegmentCable> CableSegList
        {
            get
            {
                return _cabelSegList.Value;
            }
        }
    }
}
