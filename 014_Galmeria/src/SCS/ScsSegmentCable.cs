/*
 * Holds one cable laid along a trace segment: its database bindings, the master port and output it
 * comes from, its cable and connection types, its marking and how many parallel cables it stands
 * for. The marking properties build a label for each cable in the bundle through GetThreadLabel,
 * which reads two static settings shared by every instance. The properties that describe the
 * master port resolve MasterId through the net given by SetNet and return an empty string whenever
 * that fails. MarkRemove and CheckModify are meant to be called as a pair around an update pass,
 * to tell whether the segment really changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;
using Galmeria.Utils;
using Galmeria.Acad;
using Galmeria.Studio;
using Galmeria.Studio.DocCore;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Platform;
using Galmeria.Electrica;
using Galmeria.Kit;
using Galmeria.CAE;
using System.ComponentModel;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
    /// <summary>
    /// Кабель, проложенный на участке трассы
    /// </summary>
    [UgoType(2089, Text = "Участок кабеля", Version = version, IsDo = true)]
    [NoteTable(Text = "Участок кабеля", Visible = false)]
    public class ScsSegmentCable : RefToDbObject
    {
        #region Connecting
        /// <summary>
        /// Passed to the UgoType attribute as the stored version of this type.
        /// </summary>
        public const int version = 1;

        private CableTypeEnum _cableType;
        private CableTypeEnum _connectionType;

        /// <summary>
        /// Set only through SetNet and used by the three master-port properties to open MasterId.
        /// Until SetNet is called it is null, and the OpenObject call throws inside their try
        /// block, so they return an empty string.
        /// </summary>
        private AcadNet _net;

        [NoteField(Text = "Привязка к БД")]
        public IDbCable Db { get { return DbRef as IDbCable; } }

        protected override IDbObject EmptyDbRef()
        {
            // The empty reference is ElWire's, which matches DbIdType.
            return ElWire.EmptyObjRef;
        }

        [UgoProperty]
        public GlobalId MasterId { get; set; }

        [UgoProperty]
        public GlobalId OutId { get; set; }

        [UgoProperty]
        public CableTypeEnum CableType 
        {
            get { return _cableType; }
            set { _cableType = value; }
        }

        [UgoProperty]
        public CableTypeEnum ConnectionType 
        {
            get { return _connectionType; }
            set { _connectionType = value; }
        }
        #endregion

        #region Attaching
        [UgoProperty]
        public ApplicationTypeEnum AppType { get; set; }

        private string _volumeLabel = string.Empty;
        public string VolumeLabel
        {
            get { return _volumeLabel; }
            set { _volumeLabel = value; }
        }

        public bool IsVolumeAttached { get; set; }
        #endregion

        #region Wire

        /// <summary>
        /// A value of -1 means no database object is bound for that role.
        /// </summary>
        private int _powerDbId = -1;
        private int _controlDbId = -1;
        private int _infoDbId = -1;

        [Property(
            Text = "Привязка к БД",
            Category = "1. Общие характеристики",
            ReadOnly = true)
        ]
        [RefreshProperties(RefreshProperties.All)]
        [UgoProperty]
        [PropertyOrder(101)]
        [PropPageButton(
            Text = "Привязка к БД",
            Icon = Galmeria.Data.Images.dbs,
            HandlerType = typeof(DbIdEditorButtonHandler)
        )]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof (UITypeEditor))]
        [TypeConverter(typeof(DbIdConverter))]
        public int DbId
        {
            // DbId aliases PowerDbId, so the property editor and GetDbId read and write only the
            // power binding; ControlDbId and InfoDbId are reached only through their own
            // properties.
            get { return PowerDbId; }
            set { PowerDbId = value; }
        }
        protected override int GetDbId()
        {
            return DbId;
        }

        [UgoProperty]
        public int PowerDbId
        {
            get { return _powerDbId; }
            set { _powerDbId = value; }
        }

        [UgoProperty]
        public int ControlDbId
        {
            get { return _controlDbId; }
            set { _controlDbId = value; }
        }

        [UgoProperty]
        public int InfoDbId
        {
            get { return _infoDbId; }
            set { _infoDbId = value; }
        }

        private string _label = string.Empty;

		[NoteField(Text = "Маркировка кабеля <single line>")]
        public string SingleLabel
        {
            get
            {
                // A single cable keeps its plain marking with no thread suffix.
                if (CableCount == 1)
                    return Label;

                // Example: Label "K1", CableCount 3, DASH separator, STRING style gives the thread
                // labels "-0", "-1" and "-2", so the result is "K1 (-0,-1,-2)". With CableCount 0,
                // as after MarkRemove, the loop does not run and the result is "K1 ()".
                string threadStr = string.Empty;
                for (int count = 0; count < CableCount; count++)
                {
                    if (!string.IsNullOrEmpty(threadStr))
                        threadStr += ",";
                    threadStr += GetThreadLabel(count, CableCount);
                }

                return string.Format("{0} ({1})", Label, threadStr);
            }
        }

        /// <summary>
        /// Builds the suffix for the zero-based cable num. Both settings are static, so changing
        /// them alters the labels of every cable. Example: DOT separator, letter style, num 2,
        /// cableCount 4 gives ".c".
        /// </summary>
        public static string GetThreadLabel(int num, int cableCount)
        {
            string separator = ".";
            if (SegmentCableSeparator == ScsSegmentCableSeparatorEnum.DASH)
                separator = "-";

            string name = string.Empty;
            // Bundles of more than nine cables always use numbers, because only ten letters are
            // available.
            if (SegmentCableThreadLabel == ScsSegmentCableThreadLabelEnum.STRING || cableCount > 9)
                name = num.ToString();
            else
                name = GetMarkSimbol(num);

            return separator + name;
        }

        /// <summary>
        /// Ten letters, indexed 0 to 9 by GetMarkSimbol.
        /// </summary>
        private static string _simbolCabelMarking = "abcdefghij";

		[NoteField(Text = "Маркировка кабеля <List>")]
        public List<string> LabelList
        {
            get
            {
                // Unlike SingleLabel, each entry joins Label and the suffix with no space, e.g.
                // "K1-0", "K1-1".
                List<string> ret = new List<string>();
                if (CableCount == 1)
                {
                    ret.Add(Label);
                    return ret;
                }

                for (int count = 0; count < CableCount; count++)
                {
                    ret.Add(string.Format("{0}{1}", Label, GetThreadLabel(count, CableCount)));
                }

                return ret;
            }
        }
        /// <summary>
        /// Maps a zero-based index to a letter: 0 gives "a" and 9 gives "j". A negative index
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static string GetMarkSimbol(int cableNumber)
        {
            if (cableNumber > 9)
                return "." + cableNumber.ToString();

            return new string(_simbolCabelMarking[cableNumber], 1);
        }

        [UgoProperty]
        [Property(
            Text = "Маркировка")
        ]
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        #region IDbIdProvider
        public Type DbIdType
        {
            get { return typeof(ElWire); }
        }
        public IDataObject DbIdDataObjectSelector()
        {
            return ToolwareModule.DatabaseProxy.SelectDataObject(typeof(ElWire));
        }
        #endregion
        #endregion


        private int _cableCount = 1;

		[NoteField(Text = "Количество кабелей")]
        [Property(Text = "CableCount")]
        [UgoProperty]
        public int CableCount 
        {
            get { return _cableCount; }
            set { _cableCount = value; }
        }

		[NoteField(Text = "Количество кабелей (Count==1)?-:Nx")]
        public string CableCountStrX
        {
            get
            {
                // Zero and one both give an empty string; 4 gives "4x".
                if (CableCount <= 1)
                    return string.Empty;

                return string.Format("{0}x", CableCount);
            }
        }

        [Property(Text = "SegId")]
        [UgoProperty]
        public int SegId { get; set; }

		[NoteField(Text = "Имя отходящего устройства")]
        public string MasterName
        {
            get 
            {
                // A null id gives an empty result without touching the net or the far-link
                // service.
                if (MasterId.IsNull)
                    return string.Empty;

                CAE.IPort port;
                try
                {
                    // The liveness check comes before OpenObject, and any exception from either
                    // call also gives an empty string.
                    if (!ToolwareModule.AcadServices.FarLinkService.isObjectAlive(MasterId))
                        return string.Empty;

                    port = _net.OpenObject(MasterId) as CAE.IPort;
                }
                catch (Exception)
                {
                    return string.Empty;
                }

                if (port == null)
                    return string.Empty;

                return port.OutLabel;
            }
        }

		[NoteField(Text = "Обозначение шкафа/щита для силовых кабелей")]
        public string ElBoardLabel
        {
            get
            {
                if (MasterId.IsNull)
                    return string.Empty;

                CAE.IPort port;
                try
                {
                    if (!ToolwareModule.AcadServices.FarLinkService.isObjectAlive(MasterId))
                        return string.Empty;

                    port = _net.OpenObject(MasterId) as CAE.IPort;
                }
                catch (Exception)
                {
                    return string.Empty;
                }

                if (port == null)
                    return string.Empty;

                // Only ports that implement IPowerCableFiderInfo, such as power feeders, carry a
                // board label; any other port gives an empty string.
                IPowerCableFiderInfo pcfInfo = port as IPowerCableFiderInfo;
                if (pcfInfo == null)
                    return string.Empty;

                return pcfInfo.BoardLabel;
            }
        }

		[NoteField(Text = "Обозначение номера группы для силовых кабелей")]
        public string ElGroupNumber
        {
            get
            {
                if (MasterId.IsNull)
                    return string.Empty;
                
                CAE.IPort port;
                try
                {
                    if (!ToolwareModule.AcadServices.FarLinkService.isObjectAlive(MasterId))
                        return string.Empty;

                    port = _net.OpenObject(MasterId) as CAE.IPort;
                }
                catch (Exception)
                {
                    return string.Empty;
                }

                if (port == null)
                    return string.Empty;

                // The lookup steps are the same as in ElBoardLabel; only the feeder field that is
                // read differs.
                IPowerCableFiderInfo pcfInfo = port as IPowerCableFiderInfo;
                if (pcfInfo == null)
                    return string.Empty;

                return pcfInfo.FiderGroupNumber;
            }
        }

        internal void SetNet(AcadNet acadNet)
        {
            _net = acadNet;
        }

        public override string ToString()
        {
            // Reads the name through the IDbCable cast in Db.
            return Db.DbName;
        }

        /// <summary>
        /// Static and shared by all instances. The default DASH joins the label and the thread
        /// number with "-".
        /// </summary>
        private static ScsSegmentCableSeparatorEnum _segmentCableSeparator = ScsSegmentCableSeparatorEnum.DASH;

        public static ScsSegmentCableSeparatorEnum SegmentCableSeparator
        {
            get
            {
                return _segmentCableSeparator;
            }
            set
            {
                _segmentCableSeparator = value;
            }
        }


        /// <summary>
        /// With the default STRING, threads are numbered; letters are used only after switching
        /// this setting and only for bundles of at most nine.
        /// </summary>
        private static ScsSegmentCableThreadLabelEnum _segmentCableThreadLabel = ScsSegmentCableThreadLabelEnum.STRING;

        public static ScsSegmentCableThreadLabelEnum SegmentCableThreadLabel
        {
            get
            {
                return _segmentCableThreadLabel;
            }
            set
            {
                _segmentCableThreadLabel = value;
            }
        }

        #region mark for update
        /// <summary>
        /// Метка с соответствии с процедурой обновления выясняет, 
        /// что этот сегмент кабеля нужно удалить, независимо от того изменился
        /// этот кабель или нет
        /// </summary>
        public bool MarkedRemove { get; private set; }

        /// <summary>
        /// Отметить кабель к удалению
        /// </summary>
        public void MarkRemove()
        {
            // A repeated call returns here, so the count saved by the first call is not
            // overwritten with the zeroed value.
            if (MarkedRemove)
                return;

            MarkedRemove = true;
            // The count is saved and then zeroed. If the update pass appends this cable again it
            // sets CableCount anew, and CheckModify compares the two. Example: count 3 is saved
            // and set to 0; reset to 3 means no change, left at 0 means changed.
            MarkedCableCount = CableCount;
            CableCount = 0;
        }

        protected int MarkedCableCount { get; private set; }

        /// <summary>
        /// Сверяем с учетом сохраненной инфы действительно ли 
        /// что сегмент действительно изменился
        /// </summary>
        public bool CheckModify()
        {
            // A segment that was never marked reports no change and keeps its state.
            if (!MarkedRemove)
                return false;

            // The mark and the saved count are cleared, so the next update pass starts fresh.
            MarkedRemove = false;
            bool ret = MarkedCableCount != CableCount;
            MarkedCableCount = 0;
            return ret;
        }

        #endregion
    }
} 
