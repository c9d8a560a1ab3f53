/*
 * Represents a net joint that holds a drawing position and a model position copied from its
 * wrapper on attach, an id slot reachable only through the Dijkstra joint interface, and a case
 * joint height.
 */
using System.Collections;
using System.Linq;
using Galmeria.Common.Nets;

namespace Galmeria.Acad
{
    public class AcadJoint : AcadNode, IJointObject, Galmeria.Common.Nets.IDijkstraJoint
    {
        /// <summary>
        /// Public int field read by the version test, which compares it with the type attribute's
        /// version and with the base class's field.
        /// </summary>
        public const int version = 2;

        private Point3d _CadPosition;
        private Point3d _Position;

        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            this.Position = wo.Position;
            this.CadPosition = wo.CadPosition;
            this.AcadUnitSize = wo.AcadUnitSize;
        }

        public Point3d CadPosition
        {
            get { return _CadPosition; }
            set { _CadPosition = value; }
        }

        public Point3d Position
        {
            get { return _Position; }
            set { _Position = value; }
        }


        /// <summary>
        /// Keeps child nodes that are not joints, segments or IAcadTrace, and drops trace objects
        /// unless they are vertical traces flagged IsVerticalObject. The typed ToArray throws
        /// InvalidCastException if a kept node is not an AcadObject.
        /// </summary>
        public AcadObject[] getNestedObjects()
        {
            ArrayList res = new ArrayList();

            foreach (Node node in Nodes)
            {
                if (!(node is IJointObject)
                    && (!(node is ITraceObject) || (node is ITraceVertical) && (node as ITraceVertical).IsVerticalObject)
                    && !(node is ITraceSegment)
                    && !(node is IAcadTrace))
                    res.Add(node);
            }
            return (AcadObject[])res.ToArray(typeof(AcadObject));
        }

        #region IDijkstraJoint Members
        int _dijkstraId;

        int IDijkstraJoint.DijkstraId
        {
            get { return _dijkstraId; }
            set { _dijkstraId = value; }
        }

        #endregion

        double _caseJointHeight;

        public double CaseJointHeight
        {
            get { return _caseJointHeight; }
            set { _caseJointHeight = value; }
        }
    }
}
