/*
 * A lightweight graph segment standing for part of a trace in network and Dijkstra routing. It
 * stores a segment id, start and end points, a length, the real trace object it represents,
 * optional geometry, and flags for far links and leaf-object weighting. Start and end coordinates
 * are also exposed one axis at a time as Ugo properties, which read and write the same point
 * fields. FirstNode and SecondNode resolve only when exactly two nodes are connected.
 */
using Galmeria.Common.Nets;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Utils.NetLib;
using System;

namespace Galmeria.Acad
{
	/// <summary>
	/// Поддерживает Принадлежность трассе через свойство SegmentId
	/// </summary>
	public class AcadTraceVirtual : Node, ITraceSegment, IDijkstraSegment
	{
		/// <summary>
		/// AcadVerticalCanalTrace.AddTrace sets this to the segment's index in its list.
		/// </summary>
		private int _segmentId;
		//класс используемый по-умолчанию для типа тарассы
		protected static ClearableEmptyWithoutDefCtor<Type> _traceType = new ClearableEmptyWithoutDefCtor<Type>(typeof(AcadTraceVirtual));
		private bool _isFarLinkAbstract;

		private ClearableEmptyWithoutDefCtor<AcadObject> _realTrace = new ClearableEmptyWithoutDefCtor<AcadObject>(null);
		//Исходный объект трассы

		private double _length;

		public const int version = 2;

		//свойство, позволяющее реализовать взвешивание участков для алгоритма Дейкстры
		private bool _isLeafObjectSegment;

		private bool _isFarLink;

		private Point3d _start = new Point3d();
		private Point3d _end = new Point3d();
		private ClearableSetNull<AcadTraceGeoms> _traceGeoms = new ClearableSetNull<AcadTraceGeoms>();

		public int SegmentId
		{
			get
			{
				return _segmentId;
			}
			set
			{
				_segmentId = value;
			}
		}

		public static Type TraceVirtualType
		{
			get
			{
				return _traceType.Value;
			}
		}

		public AcadObject RealTrace
		{
			get
			{
				return _realTrace.Value;
			}
			set
			{
				_realTrace.Value = value;
			}
		}

		/// <summary>
		/// Length and SegmentLength share _length; only SegmentLength can change it.
		/// </summary>
		public double Length
		{
			get
			{
				return _length;
			}
		}

		[UgoProperty]
		public double SegmentLength
		{
			get
			{
				return _length;
			}
			set
			{
				_length = value;
			}
		}

		[UgoProperty]
		public double StartX
		{
			set
			{
				_start.X = value;
			}
			get
			{
				return _start.X;
			}
		}

		[UgoProperty]
		public double StartY
		{
			set
			{
				_start.Y = value;
			}
			get
			{
				return _start.Y;
			}
		}

		[UgoProperty]
		public double StartZ
		{
			set
			{
				_start.Z = value;
			}
			get
			{
				return _start.Z;
			}
		}

		[UgoProperty]
		public double EndX
		{
			set
			{
				_end.X = value;
			}
			get
			{
				return _end.X;
			}
		}

		[UgoProperty]
		public double EndY
		{
			set
			{
				_end.Y = value;
			}
			get
			{
				return _end.Y;
			}
		}

		[UgoProperty]
		public double EndZ
		{
			set
			{
				_end.Z = value;
			}
			get
			{
				return _end.Z;
			}
		}

		public Point3d StartPoint
		{
			set
			{
				_start = value;
			}
			get
			{
				return _start;
			}
		}

		public Point3d EndPoint
		{
			set
			{
				_end = value;
			}
			get
			{
				return _end;
			}
		}

		public bool IsFarLinkAbstract
		{
			set
			{
				_isFarLinkAbstract = value;
			}
			get
			{
				return _isFarLinkAbstract;
			}
		}

		public virtual bool IsWayByGroup(object group)
		{
			// This base version accepts every group; an override can narrow it.
			return true;
		}

		public bool IsLeafObjectSegment
		{
			set
			{
				_isLeafObjectSegment = value;
			}
			get
			{
				return _isLeafObjectSegment;
			}
		}

		public bool IsFarLink
		{
			set
			{
				_isFarLink = value;
			}
			get
			{
				return _isFarLink;
			}
		}

		public AcadTraceGeoms TraceGeoms
		{
			set
			{
				_traceGeoms.Value = value;
			}
			get
			{
				return _traceGeoms.Value;
			}
		}

		public IJointObject FirstNode
		{
			get
			{
				// With one or three connected nodes, both FirstNode and SecondNode give null; a
				// node that is not an IJointObject also gives null.
				if (Nodes.Count == 2)
					return Nodes[0] as IJointObject;
				return null;
			}
		}

		public IJointObject SecondNode
		{
			get
			{
				if (Nodes.Count == 2)
					return Nodes[1] as IJointObject;
				return null;
			}
		}
	}
}
