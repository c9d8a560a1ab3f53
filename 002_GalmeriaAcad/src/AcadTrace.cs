/*
 * Models a trace object of the drawing net. Attach caches the trunk flag, curvature, segment count
 * and length from the wrapper, and OnSave writes back only the trunk flag. Virtual trace segments
 * come from a subclass factory; they are numbered, kept in a list and registered with the net.
 * Each geometry accessor opens a new wrapper on AcId, reads or writes one value, and then closes
 * it. AcadSchemaTrace is a schema variant that creates no virtual segments.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Reflection;
using Galmeria.Utils.NetLib;
using PropertyAttribute = Galmeria.Reflection.PropertyAttribute;

namespace Galmeria.Acad
{
    public class AcadTrace : AcadNode, IAcadTrace
    {
        public const int version = 2;
        public AcadTrace()
        {
        }

        /// <summary>
        /// The position of each item in this list equals its SegmentId, as long as segments are
        /// only added through AddTrace.
        /// </summary>
        private ClearableList<AcadTraceVirtual> _virtualTraces = new ClearableList<AcadTraceVirtual>();

        private double _Length;
        [UgoPropertyAttribute]
        public double Length { get { return _Length; } set { _Length = value; } }
        /// <summary>
        /// LengthInMeters divides Length by 1000 and rounds to 2 places. For example, 15678 gives
        /// 15.68.
        /// </summary>
        [Galmeria.Reflection.Property(Text = "Длина, м", Category = "2. Проектные параметры", ReadOnly = true)]
        [PropertyOrder(100)]
        public double LengthInMeters { get { return System.Math.Round(_Length/1000, 2); } }

        private bool _isCurved;
        private bool _IsTrunk;
        public bool IsTrunk { get { return _IsTrunk; } set { _IsTrunk = value; } }

        private ClearableSetNull<AcadNetTrunkLine> _trunkLine = new ClearableSetNull<AcadNetTrunkLine>();

        public  override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            _IsTrunk = wo.Connector.IsTrunk;
            _isCurved = wo.get_ConnIsCurved();
            // A trace with n vertices has n - 1 segments, so 4 vertices give 3. Until Attach runs,
            // SegmentCount reads 1.
            _segmentCount = wo.Count - 1;
            _Length = wo.Length;
        }

        public override void OnSave(IWsWoWrapper wo)
        {
            // Only the trunk flag is written back; length, curvature and segment count are not.
            wo.IsTrunk = IsTrunk;

            base.OnSave(wo);
        }

        /// <summary>
        /// Only the local list is cleared. Nodes already passed to Net.AddVirtualNode are not
        /// touched, and the next AddTrace numbers from 0 again.
        /// </summary>
        public void ClearTraces()
        {
            _virtualTraces.Clear();

            
        }

        /// <summary>
        /// Subclasses must override this factory. If it is not overridden, AddTrace throws; if the
        /// override returns null, AddTrace returns null.
        /// </summary>
        protected virtual AcadTraceVirtual CreateVirtualTraceSegment()
        {
            throw new System.Exception("CreateVirtualTraceSegment not implemented");
        }


        /// <returns> созданный виртуальный участок </returns>
        public AcadTraceVirtual AddTrace()
        {

            AcadTraceVirtual traceSeg = CreateVirtualTraceSegment();
            if (traceSeg == null)
                return null;

            // The id is the count before insertion, so the first segment gets 0 and the second
            // gets 1.
            traceSeg.SegmentId = _virtualTraces.Value.Count;

            _virtualTraces.Value.Add(traceSeg);
            var net = this.Net;
            // Without a net, the segment is kept only in the local list.
            if (net != null)
                net.AddVirtualNode(traceSeg);
            return traceSeg;
        }

     
        public  List<AcadTraceVirtual> VirtualTraces	
        {
            get { return _virtualTraces.Value; } 
        }

        public AcadNetTrunkLine TrunkLine
        {
            get { return _trunkLine.Value; }
            set { _trunkLine.Value = value; }
        }

        public bool IsCurved
        {
            get
            {
                return _isCurved;
            }
        }

        public int SegmentCount
        {
            get
            {
                return _segmentCount;
            }
        }
        int _segmentCount = 1;


        #region Методы доступа
        /// <summary>
        /// The out values are preset so they are defined even when the returned ErrCode reports a
        /// failure. A segId of -1 means no segment was found.
        /// </summary>
        public ErrCode GetConnClosestPoint(out Point3d closestPoint, out int segId, Point3d pickPoint, Point3d viewDir)
        {
            closestPoint = new Point3d();
            segId = -1;

            // The using block disposes the wrapper after it is closed.
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();

                var err = wo.getConnClosestPoint(ref closestPoint, ref segId, pickPoint, viewDir);

                wo.Close();

                return err;

            }
        }

        public ErrCode GetConnCpIdDirection(int cpIndex, ref Point3d vec)
        {
            vec = new Point3d();
            
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();

                var err = wo.getConnCpIdDirection(cpIndex, ref vec);

                wo.Close();

                return err;

            }
        }

        public void AddVertex(int verId, Point3d pos)
        {
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();

                // This changes the live vertex count, but the SegmentCount cache is only refreshed
                // by the next Attach.
                wo.Connector.Insert(verId, pos);

                wo.Close();

            }
        }

        public void RemoveVertex(int index)
        {
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();

                wo.Connector.RemoveAt(index);

                wo.Close();

            }
        }


        public void SetVertextPosition(int verId, Point3d pos)
        {
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();

                wo.Connector[verId] = pos;

                wo.Close();     
            }
        }

        public Point3d GetVertextPosition(int verId)
        {
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();

                var result = wo.Connector[verId];

                wo.Close();

                return result;
            }
        }

        public Point3d GetSegmentDirection(int segId)
        {
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();

                var result = wo.get_ConnSegDirection(segId);

                wo.Close();
                
                // The direction is projected onto the XY plane without renormalising. For example,
                // (0.6, 0, 0.8) becomes (0.6, 0, 0), which has length 0.6.
                result.Z = 0;
                return result;
            }
        }

        public Point3d GetDirection(int cpId)
        {
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();

                var result = wo.get_ConnDirection(cpId);

                wo.Close();

                result.Z = 0;
                return result;
            }
        }

        public Point3d[] GetVertices()
        {
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();

                Point3d[] result = wo.get_ConnPointArray();

                wo.Close();

                return result;
            }
        }

        /// <summary>
        /// Returns the vertex array between the two given connection-point indices.
        /// </summary>
        public Point3d[] GetVertices(int fCpInd, int sCpInd)
        {
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();

                var result = wo.get_ConnPointArray(fCpInd, sCpInd);

                wo.Close();

                return result;
            }
        }

        public ConnectorOrientation Orientation
        {
            get
            {
                // LEFT is only an initial value; the value read from the wrapper replaces it.
                ConnectorOrientation orientation = ConnectorOrientation.LEFT;
                using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wo.workWith(AcId);
                    wo.Open();
                    orientation = wo.conOrientation;
                    wo.Close();
                }
                return orientation;
           }

            set
            {
                using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wo.workWith(AcId);
                    wo.Open();
                    // Each assignment opens the drawing object and writes to it at once; nothing
                    // is cached in this object.
                    wo.conOrientation = value;
                    wo.Close();
                }
            }
        }

        /// <summary> Возвращает количество вершин трассы. </summary>
        public int GetVertexCount()
        {
            // Reads the live vertex count, unlike the SegmentCount cached at Attach.
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();

                var result = wo.Connector.Count;

                wo.Close();

                return result;
            }
        }
        #endregion

    }

    /// <summary>
    /// Registered as UGO type 106 and hidden in the UGO editor.
    /// </summary>
    [UgoTypeAttribute(106, Text = "Объект схемы УГО - траса", Version = 2, IsVisibleInUgoEditor = false)]
    public sealed class AcadSchemaTrace : AcadTrace, ISchemaObject
    {
        public const int version = 2;
        protected override AcadTraceVirtual CreateVirtualTraceSegment()
        {
            // Returning null makes AddTrace return null without adding anything.
            return null;
        }
    }
}
