/*
 * Extends a device node into a pipe trace that holds a trunk flag, curvature and length read from
 * the drawing, plus a list of virtual trace segments. Attach copies all three values from the
 * wrapper, but OnSave writes only the trunk flag back. GetDirection and GetVertices each open a
 * new wrapper on AcId, query the connection data and close it again. AddTrace gets a segment from
 * an overridable factory, stores it and registers it with the network if one exists.
 */
using System;
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Utils.NetLib;
using Galmeria.Data;

namespace Galmeria.Acad
{
	public class AcadPipeTrace : AcadDevice, IAcadTrace
	{
		public const int version = 2;

		#region Свойства
		bool _IsTrunk;

		public bool IsTrunk
		{
			get { return _IsTrunk; }
			set { _IsTrunk = value; }
		}

		double _Length;

		[UgoProperty]
		[Property(Text = "Длина, мм", Category = "Расчетные параметры", ReadOnly = true)]
		public double Length
		{
			get { 
					return _Length; 
				}
			set { 
					_Length = value; 
				}
		}

		#endregion

		/// <summary>
		/// Holds the segments created by AddTrace; ClearTraces empties it.
		/// </summary>
		private ClearableList<AcadTraceVirtual> _virtualTraces = new ClearableList<AcadTraceVirtual>();

        /// <summary>
        /// Defaults to 1; within this class it is only stored and returned.
        /// </summary>
        private double _acadUnitSize = 1;

        private ClearableSetNull<AcadNetTrunkLine> _trunkLine = new ClearableSetNull<AcadNetTrunkLine>();

		public override void Attach(IWsWoWrapper wo) {

            base.Attach(wo);
            _IsTrunk = wo.Connector.IsTrunk;
			// Curvature is only read from the drawing and is never written back in OnSave.
			_isCurved = wo.get_ConnIsCurved();
			_Length = wo.Length;

        }

		public override void OnSave(IWsWoWrapper wo) {

			wo.IsTrunk = IsTrunk;
			base.OnSave(wo);

        }

		private bool _isCurved;

		public bool IsCurved
		{
			get { return _isCurved; }
		}

		public Point3d GetDirection(int cpId)
		{
			using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
			{
				wo.workWith(AcId);
				wo.Open();
				var result = wo.get_ConnDirection(cpId);
				wo.Close();
				// The Z component is zeroed, so the returned direction lies in the XY plane.
				result.Z = 0;
				return result;
			}
		}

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

		public void ClearTraces()
		{
			_virtualTraces.Clear();
		}

	    protected virtual AcadTraceVirtual CreateVirtualTraceSegment()
	    {
            // The base version throws, so AddTrace works only in subclasses that override this
            // factory.
            throw new Exception("CreateVirtualTraceSegment not implemented");
	    }


        public AcadTraceVirtual AddTrace()
        {
            AcadTraceVirtual segment = CreateVirtualTraceSegment();
            // The segment is stored first; when Net is null it stays only in the local list and is
            // not registered with a network.
            _virtualTraces.Value.Add(segment);

            AcadNet net = Net;
            if (net != null) {
                net.AddVirtualNode(segment);
            }

            return segment;
        }

        public List<AcadTraceVirtual> VirtualTraces { get { return _virtualTraces.Value; } }

        public AcadNetTrunkLine TrunkLine
        {
            get { return _trunkLine.Value; }
            set { _trunkLine.Value = value; }
        }

        public double AcadUnitSize
        {
            get { return _acadUnitSize; }
            set
            {
                _acadUnitSize = value;
            }
        }
    }
}
