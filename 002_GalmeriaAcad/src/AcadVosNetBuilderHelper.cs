/*
 * Loads 2D nets with only main joints and rebuilds each vertical trace. It links the pipes
 * reaching the trace to the virtual joint at each pipe's height. Pipes are taken from the trace's
 * joint, grouped by level, and matched to joints by exact position.
 */
using Galmeria.Data;
using Galmeria.Utils;
using System.Collections.Generic;

namespace Galmeria.Acad
{
    public class AcadVosNetBuilderHelper : AcadBaseNetBuilderHelper
    {
        public AcadVosNetBuilderHelper(Galmeria.Studio.UI.IStatus status): base(status){}
        public void Load(AcadNet net)
        {
            // The flag stays set on this helper after the load returns.
            LoadOnlyMainJoints = true;
            base.Load(net, false);
        }

        protected override void ProcessVerticalTrace(ITraceVertical verticalTrace)
        {
            // Existing joints and traces are cleared first; a trace that is not IDynamicStructure
            // is left cleared and not rebuilt.
            if (verticalTrace == null) return;
            verticalTrace.ClearJoints();
            verticalTrace.ClearTraces();

            var dinVertTr = verticalTrace as IDynamicStructure;
            if (dinVertTr == null)
            {
                return;
            }
            dinVertTr.UpdateStructure();
            // Multi-joint traces are processed once per non-null main joint; others are processed
            // once, with the joint resolved in ProcessJoint.
            if (verticalTrace.IsMultiJoint)
            {
                List<IJointObject> joints = ToolwareModule.NetService.GetMainObjectJoints(verticalTrace as AcadNode);
                foreach (var joint in joints)
                {
                    if (joint != null)
                        ProcessJoint(verticalTrace, joint as AcadJoint);
                }
            }
            else
            {
                ProcessJoint(verticalTrace, null);
            }
        }

        private void ProcessJoint(ITraceVertical verticalTrace, AcadJoint joint)
        {
            if (joint == null)
                joint = ToolwareModule.NetService.GetMainObjectJoint(verticalTrace as AcadObject) as AcadJoint;

            var pipes = GetVerticalTracePipes(verticalTrace as AcadNode, joint);

            var hightLevels = AcadHeightLevel.GetHightLevels(pipes);
            foreach (var hightLevel in hightLevels)
            {
                double h = hightLevel.Level;
                IJointObject levelJoint = getLevelJoint(h, joint.Position, verticalTrace.VirtualJoints);
                if (levelJoint != null)
                {
                    foreach (var pipe in hightLevel.levelPipes)
                        pipe.Pipe.Nodes.Add(levelJoint as Galmeria.Common.Nets.Node);
                }
            }
        }

        /// <summary>
        /// Looks for a virtual joint straight above or below the given position, e.g. joint (10, 5,
        /// 0) and level 3.2 give (10, 5, 3.2). Positions must compare equal exactly, and pipes of a
        /// level with no match stay unlinked.
        /// </summary>
        private IJointObject getLevelJoint(double height, Point3d pos, IEnumerable<AcadJointVirtual> joints)
        {
            Point3d levelPoint = new Point3d(pos.X, pos.Y, height);
            foreach (var joint in joints)
            {
                if (joint.Position == levelPoint)
                    return joint;
            }
            return null;
        }
    }
}
