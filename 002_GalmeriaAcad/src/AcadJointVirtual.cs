/*
 * Defines a joint node in a net. It stores a 3D position, a joint type and an integer slot used by
 * IDijkstraJoint. getNestedObjects returns the child nodes that are neither joints, segments nor
 * non-vertical traces, as an AcadObject array. A static holder exposes the joint type, initialised
 * to AcadJointVirtual.
 */
using System;
using Galmeria.Kit;
using Galmeria.Utils.NetLib;
using Galmeria.Utils;
using Galmeria.Common.Nets;
using System.Collections;

namespace Galmeria.Acad
{
	public class AcadJointVirtual : Galmeria.Common.Nets.Node, IJointObject, Galmeria.Common.Nets.IDijkstraJoint
	{
        #region Версия
        public new const int version = 2;
        #endregion

        #region Тип соединения

        public static Type JointVirtualType
		{
			get
			{
				return _jointType.Value;
			}
		}

        /// <summary>
        /// Static, so the value is shared by every instance and read through JointVirtualType.
        /// </summary>
        protected static ClearableEmptyWithoutDefCtor<Type> _jointType = new ClearableEmptyWithoutDefCtor<Type>(typeof(AcadJointVirtual));

        #endregion

		#region Position

		public Point3d Position
		{
			get 
			{ 
				return _Position; 
			}
			set 
			{ 
				_Position = value;
			}
		}
		#endregion


		#region Вложенные объекты

		/// <summary>
		/// A trace child is kept only when it is also an ITraceVertical whose IsVerticalObject is
		/// true. For example, a far link reports false and is skipped, while a child that is
		/// neither a joint, a trace nor a segment is kept.
		/// </summary>
		public AcadObject[] getNestedObjects()
		{
			ArrayList obs = new ArrayList();
			foreach (Galmeria.Common.Nets.Node n in this.Nodes)
			{
				if (n is IJointObject) continue;

				if (n is ITraceObject)
				{
					ITraceVertical tv = n as ITraceVertical;
					if (tv == null || !tv.IsVerticalObject)
					{
						continue;
					}
				}
				if (n is ITraceSegment)
				{
					continue;
				}

				obs.Add(n);
			}

			// ArrayList.ToArray(Type) throws InvalidCastException if any kept node is not an
			// AcadObject.
			return (AcadObject[])obs.ToArray(typeof(AcadObject));
		}
		#endregion

        #region свойства

        /// <summary>
        /// Exposes the joint type as an int; the setter casts without a range check, so any integer
        /// is stored.
        /// </summary>
        [UgoPropertyAttribute]
        public int JointTraceTypeSerializer
        {
            get { return (int)_jointTraceType; } 
            set 
            {
                _jointTraceType = (AcadJointType)value;
            }
        }

        public AcadJointType JointTraceType
        {
            get { return _jointTraceType; }
            set { _jointTraceType = value; }
        }

        #endregion

        #region IDijkstraJoint Members

        /// <summary>
        /// Only stores the value; it holds whatever id the caller assigns.
        /// </summary>
        int IDijkstraJoint.DijkstraId
        {
            get { return _dijkstraId; }
            set { _dijkstraId = value; }
        }

        #endregion

        #region Закрытые переменные

        private AcadJointType _jointTraceType = AcadJointType.MIDLE;
        private Point3d _Position;
        private int _dijkstraId;

        #endregion
    }
}
