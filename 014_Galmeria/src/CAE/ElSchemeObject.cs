/*
 * Wraps scheme graph edges in a typed form for cable-system joints and traces. ElEdgeCreator plugs
 * into the IEdgeCreator factory so that every edge it builds is an ElEdge, whose properties
 * re-read the base Edge's Source, Target and Connector as ScsJoint or ITraceObject.
 */
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.Common;
using Galmeria.Studio.Forms;
using Galmeria.Electrica.Wires;
using Galmeria.Studio.Tree;
using Galmeria.Data;
using Galmeria.Utils;
using Galmeria.SCS;
using Galmeria.Electrica;
using Galmeria.Common.Nets;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.CAE
{
    internal class ElEdgeCreator : IEdgeCreator
    {
        #region IEdgeCreator Members

        /// <summary>
        /// Explicit interface implementation, so callers reach it only through an IEdgeCreator
        /// reference; each call returns a new, unshared edge.
        /// </summary>
        IEdge IEdgeCreator.Create()
        {
            return new ElEdge();
        }

        #endregion
    }

    public class ElEdge : Edge
    {
        public ScsJoint PrevJoin
        {
            // The as cast yields null when the source end is not an ScsJoint, so callers must
            // null-check rather than expect an exception.
            get { return this.Source as ScsJoint; }
        }

        public ScsJoint NextJoint
        {
            get { return this.Target as ScsJoint; }
        }
        public ITraceObject Trace
        {
            // Null when the connector is absent or does not implement ITraceObject.
            get { return this.Connector as ITraceObject; }
        }
    }
}
