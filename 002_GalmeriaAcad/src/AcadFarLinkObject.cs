/*
 * Base for far-link nodes that present themselves to tracing as a fixed, inert vertical element.
 * Its ITraceVertical members report a vertical, non-multi-joint, unfixed element with zero heights
 * and a fixed name. Their setters discard values, adding joints or traces returns null, and the
 * joint and trace lists come back empty. Only GetFarLink is left to subclasses. Of the
 * ITraceObject members, CanalList and Length throw, while IsVerticalObject and ObjectHeight return
 * constants.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.Acad
{
    public abstract class AcadFarLinkObject: AcadNode, ITraceVertical, ITraceObject
    {
        #region Версия
        public new const int version = 2;
        #endregion

        #region ITraceVertical
        bool ITraceVertical.IsVertical { get { return true; } }
        bool ITraceVertical.IsMultiJoint { get { return false; } }

        bool ITraceVertical.IsFixedDown { get { return false; } }
        bool ITraceVertical.IsFixedUp { get { return false; } }

        double ITraceVertical.UpHeight { get { return 0; } set {} }
        double ITraceVertical.DownHeight { get { return 0; } set {} }

        /// <summary>
        /// The setter ignores its value, so this name always reads back unchanged.
        /// </summary>
        string ITraceVertical.TraceName { get { return "Дальняя связь"; } set {} }

        void ITraceVertical.ClearJoints() { }
        void ITraceVertical.ClearTraces() { }

        public abstract ITraceVertical GetFarLink(bool isUpLevel);


        AcadJointVirtual ITraceVertical.AddJoint() { return null; }
        AcadTraceVirtual ITraceVertical.AddTrace() { return null; }

        List<AcadJointVirtual> ITraceVertical.VirtualJoints
        {
            get
            {
                // A new empty list is built on every read, so adding to it changes nothing on the
                // object.
                return new List<AcadJointVirtual>();
            }
        }

        List<AcadTraceVirtual> ITraceVertical.VirtualTraces
        {
            get
            {
                return new List<AcadTraceVirtual>();
            }
        }

        /// <summary>
        /// Reports no far link for either level, regardless of what GetFarLink in a subclass
        /// returns.
        /// </summary>
        bool ITraceVertical.IsFarLinked(bool isUpLevel) { return false; }
        AcadJointVirtual ITraceVertical.GetJoint(AcadJointType jT) { return null; }

        #endregion

        public virtual bool IsFarLinkAbstract { get { return true; } }


        #region ITraceObject

        List<ICanalObject> ITraceObject.CanalList
        {
            get
            {
                // Any caller that reads canals or length from a far link through ITraceObject gets
                // an exception.
                throw new Exception("The method or operation is not implemented.");
            }
        }

        double ITraceObject.Length
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Returns false even though ITraceVertical.IsVertical is true. Because of this,
        /// AcadJointVirtual.getNestedObjects leaves far links out of its result.
        /// </summary>
        public bool IsVerticalObject
        {
            get { return false; }
        }

        public double ObjectHeight
        {
            get
            {
                return 0;
            }
            // The assigned height is discarded, so ObjectHeight always reads 0.
            set
            {

            }
        }
        #endregion
    }
}
