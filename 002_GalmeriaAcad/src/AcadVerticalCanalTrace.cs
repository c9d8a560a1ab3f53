/*
 * A vertical section of a canal trace between low and up heights in metres, with its canal taken
 * from its content list. It owns lists of virtual joints and segments and registers new ones with
 * the net when one is present. Segment creation throws unless a derived type overrides it.
 * RecalcHeight sets the ends from the lowest and highest canal heights among connected traces plus
 * extra heights. Height changes made through ITraceVertical call Modify first. Get3DViews draws a
 * line or a canal section along Z. Far linking always reports no link here; derived types override
 * it.
 */
using System;
using System.Collections.Generic;
using Galmeria.Common.Nets;
using Galmeria.Data;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.DataBase;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Utils;
using Galmeria.Utils.NetLib;

namespace Galmeria.Acad
{
	[NoteTable(Text = "Вертикальные участки трасс")]
	public class AcadVerticalCanalTrace : AcadNode, ITraceVertical, ITraceObject, I3DViewPartsObject
	{
		private string _traceName = "";
		private ClearableList<AcadJointVirtual> _virtualJoints = new ClearableList<AcadJointVirtual>();
		private ClearableList<AcadTraceVirtual> _virtualTraces = new ClearableList<AcadTraceVirtual>();

		public virtual bool IsVerticalObject
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsMultiJoint
		{
			get
			{
				return false;
			}
		}

		public const int version = 3;

		public virtual double ObjectHeight
		{
			get
			{
				return 0;
			}
			set
			{

			}
		}

		[NoteField(Text = "Канал (Короб/Лотки/Труба) [Выноска]")]
		public ICanalObject TraceCanal
		{
			get
			{
				// A single canal is required: zero or two canals in the content give null.
				var tr = (ITraceObject)this;

				if (tr.CanalList.Count != 1)
				{
					return null;
				}
				else return tr.CanalList[0];
			}
		}

		List<ICanalObject> ITraceObject.CanalList
		{
			get
			{
				List<ICanalObject> result = new List<ICanalObject>();
				ICanalObject canal;
				// Content items are filtered to canals, keeping their order.
				foreach (IAcadObject obj in ContentList)
				{
					canal = obj as ICanalObject;
					if (canal != null)
						result.Add(canal);
				}
				return result;
			}
		}

		#region Height
		double _lowEndHeight = 0;
		double _upEndHeight = 0;

		[UgoProperty]
		[NoteField(Text = "Высота нижней точки [Выноска]")]
		public double LowEndHeight
		{
			get
			{
				return _lowEndHeight;
			}
			set
			{
				_lowEndHeight = value;
			}
		}

		[UgoProperty]
		[NoteField(Text = "Высота верхней точки [Выноска]")]
		public double UpEndHeight
		{
			get
			{
				return _upEndHeight;
			}
			set
			{
				_upEndHeight = value;
			}
		}

		/// <summary>
		/// Это свойство для выводов
		/// </summary>
		[NoteField(Text = "Высота нижней точки [Выноска], мм")]
		public string LowEndHeightMm
		{
			get
			{
				string result = string.Empty;
				// A plus sign is added only above zero: 1.25 m gives "+1250", -0.3 gives "-300", 0
				// gives "0".
				if (_lowEndHeight > 0)
					result = result + "+";
				result = result + Math.Round(_lowEndHeight * 1000, 0);
				return result;
			}
		}

		[NoteField(Text = "Высота верхней точки [Выноска], мм")]
		public string UpEndHeightMm
		{
			get
			{
				string result = string.Empty;
				if (_upEndHeight > 0)
					result = result + "+";
				result = result + Math.Round(_upEndHeight * 1000, 0);
				return result;
			}
		}

		protected bool _isUpFixed;
		protected bool _isDownFixed;

		double ITraceVertical.UpHeight
		{
			get
			{
				return UpEndHeight;
			}
			set
			{
				// Modify is called before the new value is stored, and only when the value
				// actually changes.
				if (UpEndHeight != value)
				{
					Modify();
					UpEndHeight = value;
				}
			}
		}

		double ITraceVertical.DownHeight
		{
			get
			{
				return LowEndHeight;
			}
			set
			{
				if (LowEndHeight != value)
				{
					Modify();
					LowEndHeight = value;
				}
			}
		}
		#endregion

		[UgoProperty]
		public virtual string TraceName
		{
			get
			{
				return _traceName;
			}
			set
			{
				_traceName = value;
			}
		}

		/// <summary>
		/// Вычисляемый параметр
		/// </summary>
		public double Length
		{
			get
			{
				// This gives millimetres: up 3.2 and low 0.5 give 2700. The setter ignores writes.
				return (UpEndHeight - LowEndHeight) * 1000;
			}
			set
			{
			}
		}

		[PropertyOrder(100)]
		[Property(Text = "Длина, м", 
            Category = "2. Проектные параметры", 
            ReadOnly = true,
			TypeConverter=typeof(DoubleRoundConverter))]
		public virtual double LengthInMeters
		{
			get
			{
				// In metres; the result is negative when the low end lies above the up end.
				return UpEndHeight - LowEndHeight;
			}
		}

		bool ITraceVertical.IsVertical
		{
			get { return true; }
		}

		bool ITraceVertical.IsFixedDown
		{
			get { return _isDownFixed; }
		}

		bool ITraceVertical.IsFixedUp
		{
			get { return _isUpFixed; }
		}

		public bool IsFarLinkAbstract
		{
			get
			{
				return true;
			}
		}

		#region VirtualTrace methods
		public void ClearJoints()
		{
			this._virtualJoints.Clear();
		}

		public void ClearTraces()
		{
			this._virtualTraces.Clear();
		}

		public virtual AcadJointVirtual CreateVirtualJoint()
		{
			return new AcadJointVirtual(); //типизированный узел остается
		}
		public AcadJointVirtual AddJoint()
		{
			AcadJointVirtual joint = CreateVirtualJoint();
			// The joint is always kept locally and is also registered with the net only when Net
			// is set.
			_virtualJoints.Value.Add(joint);
			AcadNet net = Net;
			if (net != null)
				net.AddVirtualNode(joint);

			return joint;
		}

		protected virtual AcadTraceVirtual CreateVirtualTraceSegment()
		{
			// AddTrace works only where this is overridden.
			throw new Exception("CreateVirtualTraceSegment not implemented");
		}
		public AcadTraceVirtual AddTrace()
		{
			AcadTraceVirtual trace = CreateVirtualTraceSegment(); //типизированный участок остается
			// The id is the list count before adding, so the first segment gets 0 and the second
			// gets 1; after ClearTraces the ids restart at 0.
			trace.SegmentId = _virtualTraces.Value.Count;
			_virtualTraces.Value.Add(trace);
			AcadNet net = Net;
			if (net != null)
				net.AddVirtualNode(trace);
			return trace;
		}

		bool ITraceVertical.IsFarLinked(bool isUpLevel)
		{
			return IsTraceFarLinked(isUpLevel);
		}

		ITraceVertical ITraceVertical.GetFarLink(bool isUpLevel)
		{
			return GetFarLinkTrace(isUpLevel) as ITraceVertical;
		}


		AcadJointVirtual ITraceVertical.GetJoint(AcadJointType jT)
		{
			// The first joint of the requested type wins; null is returned if none matches.
			foreach (var joint in _virtualJoints.Value)
			{
				if (jT == joint.JointTraceType)
					return joint;
			}
			return null;
		}

		protected virtual bool IsTraceFarLinked(bool isUpLevel)
		{
			return false;
		}

		protected virtual IAcadObject GetFarLinkTrace(bool isUpLevel)
		{
			return null;
		}

		#endregion
		public List<AcadJointVirtual> VirtualJoints
		{
			get
			{
				return _virtualJoints.Value;
			}

		}

		public List<AcadTraceVirtual> VirtualTraces
		{
			get
			{
				return _virtualTraces.Value;
			}
		}

		public virtual bool Show2DUgo
		{
			get { return true; }
		}

		public void RecalcHeight
			(
				List<double> additionalHeights,
                bool recalcUpHeight = true,
                bool recalcDownHeight = true
			)
		{
			// Connected traces count only if they are ITraceObject with exactly one canal; the
			// others add no height.
			var ids = GetTraceIds();
			var heights = new List<double>();
			foreach (var id in ids)
			{
				var trace = Net.OpenObject(id) as ITraceObject;
				if (trace != null && trace.CanalList.Count == 1)
				{
					heights.Add(trace.CanalList[0].Height);
				}
			}
			heights.AddRange(additionalHeights);

			// With no heights at all, both ends stay unchanged.
			if (heights.Count == 0)
				return;

			// Example: canal heights 0.5 and 2.0 plus an extra 3.0 sort to [0.5, 2.0, 3.0], giving
			// down 0.5 and up 3.0.
			heights.Sort();

			// Assigning through ITraceVertical means Modify runs only for heights that change.
			var theTrace = (ITraceVertical)this;
			if (recalcDownHeight)
			{
				theTrace.DownHeight = heights[0];
			}
			if (recalcUpHeight)
			{
				theTrace.UpHeight = heights[heights.Count - 1];
			}
		}

		List<GlobalId> GetTraceIds()
		{
			// For each graph node of this object, the ids on the input side are gathered without
			// duplicates; the output side is ignored.
			var jointIds = ToolwareModule.AcadServices.GraphIterator.getNodes(this.AcId);
			var joints = new List<GlobalId>(); //Полные узлы (AcadNodeVertical в том числе)
			foreach (var jointId in jointIds)
			{ //ищем входящие объекты
				GlobalId[] inpJoints;
				GlobalId[] outJoints;//выходыные узлы
				ToolwareModule.AcadServices.GraphIterator.getNodeObjects(out inpJoints, out outJoints, jointId);
				foreach (GlobalId id in inpJoints)
				{ //перебираем узлы
					if (!joints.Contains(id))
						joints.Add(id);
				}
			}
			return joints;
		}

		public virtual List<IViewPart> Get3DViews()
		{
			return GetVerticalTrace();
		}

		protected List<IViewPart> GetVerticalTrace(double shiftZ = 0)
		{
			var vTrace = (ITraceVertical)this;

			//ВД участок нулевой длины
			if (vTrace.UpHeight == vTrace.DownHeight)
			{
				return new List<IViewPart>();
			}

			var canalGeom = TraceCanal as ICanalGeomProvider;

			IViewPart vPart;
			// With no canal geometry, or shape NO, a plain line is drawn; otherwise the canal
			// section is swept between the same two points.
			if (canalGeom == null || canalGeom.CanalGeomShape == CanalShape.NO)
			{
				// Metres are scaled to drawing units by 1000 / AcadUnitSize: heights 0 and 3 with
				// shift 0 and unit size 1 run from Z 0 to 3000. shiftZ lowers both ends by the
				// same amount.
				vPart = new LineViewPart(
					new Point3d(0, 0, -shiftZ*1000/AcadUnitSize),
					new Point3d(0, 0, (vTrace.UpHeight - vTrace.DownHeight - shiftZ)*1000/AcadUnitSize), true);
			} else
			{
				var vPartSection = new SectionTraceViewPart();
				SectionTraceViewPart.AddCanalSectionItems(canalGeom, vPartSection);
				vPartSection.CurvePoints.Add(
					new Point3d(0, 0, -shiftZ*1000/AcadUnitSize));
				vPartSection.CurvePoints.Add(
						new Point3d(0, 0, (vTrace.UpHeight - vTrace.DownHeight - shiftZ)*1000/AcadUnitSize));
				vPart = vPartSection;
			}
			if (TraceCanal != null)
			{
				// The layer is taken from the canal only when the canal provides one.
				var tcLayerProvider = TraceCanal as I3DLayerProvider;
				if (tcLayerProvider != null)
					vPart.LayerName = tcLayerProvider.LayerName;
			}
			return new List<IViewPart>
			{
				vPart //трасса
			};
		}
	}
}
