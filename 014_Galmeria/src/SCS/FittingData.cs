/*
 * Collects the trace arms that meet at a fitting and uses them to set the fitting's angle type.
 * The constructor finds the fitting's joint, fills Arms from the traces connected to it, then at
 * once runs AutoSetInnerOuterAngles, which may change and save the fitting. For each arm it
 * records the trace, its canal, which trace end touches the node and the direction there. The
 * angle rule then compares the two arms' canal types, directions and connector orientations.
 */
using System;
using Galmeria.Acad;
using Galmeria.Common.Nets;

namespace Galmeria.SCS {
    public class FittingData {
        private ScsFitting _fitting;
        public class FittingArmData {
            public ScsTrace Trace {
                get;
                set;
            }
            public ScsCanal Canal {
                get;
                set;
            }
            /// <summary>
            /// Индекс (первый, второй) коннектора фитинга, водостока, к которому присоединилась сщв.
            /// </summary>
            public int CpInd {
                get;
                set;
            }
            /// <summary>
            /// Направление подключения сщв к фитингу.
            /// </summary>
            public Point3d Direction {
                get;
                set;
            }
            /// <summary>
            /// Ориентация коннектора фитинга.
            /// </summary>
            public ConnectorOrientation Orienation {
                get;
                set;
            }
        }

        /// <summary>
        /// Opens the object with the given id and returns its connection direction at end cpId; the
        /// using block disposes the wrapper even if reading fails.
        /// </summary>
        public static Point3d GetTraceEndInfo(GlobalId id, int cpId) {
            Point3d result;
            using(IWsWoWrapper wrapper =
                ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper()) {
                wrapper.workWith(id);
                wrapper.Open();
                result = wrapper.get_ConnDirection(cpId);
                wrapper.Close();
            }
            // в направлении 2-го коннектора изменяем знак (из логнета не совсем правильно заходит)
            if(cpId == 1) {
                result = result * -1;
            }
            return result;
        }

        /// <summary>
        /// Id of the node the arms were collected from; FillTraceSegments resets it to a new
        /// GlobalId before each fill.
        /// </summary>
        public GlobalId nodeId { get; set; }


        public FittingData(ScsFitting fitting) {
            _fitting = fitting;
            // A fitting without a joint gets no arms, and AutoSetInnerOuterAngles then returns at
            // once because it needs exactly two.
            IJointObject jo = ToolwareModule.NetService.GetMainObjectJoint(fitting);
            if(jo != null) {
                FillTraceSegments(jo as Node);
            }
            AutoSetInnerOuterAngles();
        }

        /// <summary>
        /// Заполнение отрезков трасс присоединенных к фитингу
        /// </summary>
        private void FillTraceSegments(Node node) {
            AcadNode ncNode = node as AcadNode;
            nodeId = new GlobalId();
            // Arms is cleared, so a repeated fill rebuilds the list rather than appending to it.
            Arms.Clear();
            if(ncNode != null) {
                nodeId = ncNode.AcId;
                IGraphIterator iter = ToolwareModule.AcadServices.GraphIterator;
                GlobalId[] segids;
                GlobalId[] nodeids;
                ToolwareModule.AcadServices.GraphIterator.getNodeObjects(
                    out segids, out nodeids, ncNode.AcId);
                foreach(GlobalId id in segids) {
                    FittingArmData d = new FittingArmData();
                    d.CpInd = -1;
                    // Segments that do not open as a trace are skipped.
                    ScsTrace trace = ncNode.Net.OpenObject(id) as ScsTrace;
                    if(trace != null) {
                        d.Trace = trace;
                        ScsCanal canal = ScsCanalAutoLink.GetTraceCanal(trace);
                        d.Canal = canal;
                        GlobalId startInd = iter.getNode(id, 0);
                        GlobalId endInd = iter.getNode(id, 1);
                        // CpInd marks which trace end lies at this node: 0 for the start, 1 for
                        // the end, -1 for neither, in which case no direction is read; if both
                        // ends match, 1 wins.
                        if(startInd == nodeId) {
                            d.CpInd = 0;
                        }
                        if(endInd == nodeId) {
                            d.CpInd = 1;
                        }
                        if(d.CpInd != -1) {
                            d.Direction = GetTraceEndInfo(id, d.CpInd);
                        }
                        d.Orienation = trace.Orientation;
                        Arms.Add(d);
                    }
                }
            } else {
                // Without an AcadNode, arms come from the node's sub-nodes, and CpInd, Direction
                // and Orienation keep their defaults here.
                foreach(Node subnode in node.Nodes) {
                    ITraceSegment ts = subnode as ITraceSegment;
                    if(ts != null) {
                        FittingArmData d = new FittingArmData();
                        ScsTrace trace = ts.RealTrace as ScsTrace;
                        if(trace != null) {
                            d.Trace = trace;
                            ScsCanal canal = ScsCanalAutoLink.GetTraceCanal(trace);
                            d.Canal = canal;
                            Arms.Add(d);
                        }
                    }
                }
            }
        }

        public ScsFitting Fitting {
            get {
                return _fitting;
            }
        }

        private System.Collections.Generic.List<FittingArmData> _arms =
            new System.Collections.Generic.List<FittingArmData>();
        public System.Collections.Generic.List<FittingArmData> Arms {
            get {
                return _arms;
            }
        }

        /// <summary>
        /// Returns a new list of the arms whose canal has the given type; Arms itself is not
        /// changed.
        /// </summary>
        public System.Collections.Generic.List<FittingArmData> GetArms(
            ScsCanalTypeEnum canalType) {
            System.Collections.Generic.List<FittingArmData> retVal =
                new System.Collections.Generic.List<FittingArmData>();
            foreach(FittingArmData arm in this.Arms) {
                // Arms whose trace has no canal do not match any canal type.
                if(arm.Canal != null && arm.Canal.CanalType == canalType) {
                    retVal.Add(arm);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Acts only on exactly two arms. Two gutter arms give a plain angle. Two cable arms with
        /// nonzero, non-parallel directions get an inside or outside angle from their connector
        /// orientations, and parallel ones get inside. Any other mix leaves the fitting unchanged
        /// and unsaved.
        /// </summary>
        public void AutoSetInnerOuterAngles() {
            if(Arms.Count != 2) {
                return;
            }
            System.Collections.Generic.List<FittingArmData> cableTrays = GetArms(ScsCanalTypeEnum.GUTTER);
            if(cableTrays.Count == 2) {
                _fitting.AngleType = ScsAngleType.PLAIN;
                _fitting.Modify();
                return;
            }
            System.Collections.Generic.List<FittingArmData> cable = GetArms(ScsCanalTypeEnum.CABLE);
            if(cable.Count == 2) {
                FittingArmData arm1 = cable[0];
                FittingArmData arm2 = cable[1];
                // A zero direction gives nothing to compare, so the fitting is left as it is.
                if(arm1.Direction == new Point3d(0,0,0)) {
                    return;
                }
                if(arm2.Direction == new Point3d(0, 0, 0)) {
                    return;
                }
                if(ToolwareModule.AcadServices.MathService.isParallel(arm1.Direction, arm2.Direction) == true) {
                    _fitting.AngleType = ScsAngleType.INSIDE;
                    _fitting.Modify();
                    return;
                }
                // The angle between the two directions is measured about the Z axis.
                double angle = ToolwareModule.AcadServices.MathService.angleToVector(arm1.Direction, arm2.Direction, new Point3d(0, 0, 1));
                bool modify = false;
                bool clockwise = true;
                ConnectorOrientation cOr1 = arm1.Orienation;
                ConnectorOrientation cOr2 = arm2.Orienation;
                // arm1's orientation is flipped when it joins at its start (CpInd 0), and arm2's
                // when it joins at its end (CpInd 1).
                if(arm1.CpInd == 0) {
                    if(cOr1 == ConnectorOrientation.RIGHT) {
                        cOr1 = ConnectorOrientation.LEFT;
                    } else {
                        cOr1 = ConnectorOrientation.RIGHT;
                    }
                }
                if(arm2.CpInd == 1) {
                    if(cOr2 == ConnectorOrientation.RIGHT) {
                        cOr2 = ConnectorOrientation.LEFT;
                    } else {
                        cOr2 = ConnectorOrientation.RIGHT;
                    }
                }
                // Equal orientations choose a direction, RIGHT clockwise and LEFT
                // counterclockwise, while mixed ones leave modify false and the fitting untouched;
                // an angle above π reverses it. Example: both RIGHT with an angle of 3π/2 turns
                // counterclockwise, giving OUTSIDE.
                if(cOr1 == ConnectorOrientation.RIGHT && cOr2 == ConnectorOrientation.RIGHT) {
                    modify = true;
                    clockwise = true;
                }
                if(cOr1 == ConnectorOrientation.LEFT && cOr2 == ConnectorOrientation.LEFT) {
                    modify = true;
                    clockwise = false;
                }
                if(angle > Math.PI) {
                    clockwise = !clockwise;
                }
                if(modify) {
                    if(clockwise) {
                        _fitting.AngleType = ScsAngleType.INSIDE;
                    } else {
                        _fitting.AngleType = ScsAngleType.OUTSIDE;
                    }
                    _fitting.Modify();
                }
            }
        }
    }
}
