/*
 * Describes a 3D trace built from cross-section shapes swept along a curve. Each SectionItem holds
 * an offset and sends its own shape (box, polyline or circle) to the wrapper. SectionTraceViewPart
 * collects items and curve points. SetViewPart starts the trace on its layer, adds each section,
 * then sets the path curve. AddCanalSectionItems adds one centred section matching a canal's
 * shape.
 */
using System.Collections.Generic;
using Galmeria.Reflection;

namespace Galmeria.Acad
{

	/// <summary>
	/// Base for one cross-section shape. The shift values are fixed at construction and sent along
	/// with the shape.
	/// </summary>
	public abstract class SectionItem
	{
		protected readonly double _shiftX;
		protected readonly double _shiftY;

        public abstract void AddSectionItem(IWsWoWrapper woWrap);
		
		public SectionItem(double shiftX, double shiftY)
		{
			_shiftX = shiftX;
			_shiftY = shiftY;
		}

		public double ShiftX { get { return _shiftX; } }

		public double ShiftY { get { return _shiftY; } }
	}

	public class BoxSectionItem : SectionItem
	{
		private readonly double _x;
		private readonly double _y;

		public double X { get { return _x; } }

		public double Y { get { return _y; } }

        /// <summary>
        /// The first two arguments are the box sizes along X and Y, and the last two are its
        /// offset.
        /// </summary>
        public BoxSectionItem(double xSize, double ySize, double xShift, double yShift) : base(xShift, yShift)
		{
			_x = xSize;
			_y = ySize;
		}

        public override void AddSectionItem(IWsWoWrapper woWrap)
        {
            woWrap.AddBoxSectionItem(_x, _y, _shiftX, _shiftY);
        }
	}

	public class PolyLineSectionItem : SectionItem
	{
		/// <summary>
		/// Callers fill Points after construction, and the points are sent as an array when the
		/// item is added.
		/// </summary>
		private readonly List<Point3d> _points = new List<Point3d>();

		public List<Point3d> Points { get { return _points; } }

		public PolyLineSectionItem(double shiftX = 0, double shiftY = 0) : base(shiftX, shiftY)
		{}

		public override void AddSectionItem(IWsWoWrapper woWrap)
		{
			woWrap.AddPolyLineSectionItem(Points.ToArray(), _shiftX, _shiftY);
		}
	}

	public class CircleSectionItem : SectionItem
	{
        private readonly double _radius;

		public double Radius { get { return _radius; } }

        public CircleSectionItem(double radius, double shiftX, double shiftY) : base(shiftX, shiftY)
		{
            _radius = radius;
		}

        public override void AddSectionItem(IWsWoWrapper woWrap)
        {
            woWrap.AddCircleSectionItem(_radius, _shiftX, _shiftY);
        }
	}

    public class SectionTraceViewPart : ViewPart
	{
        private readonly List<SectionItem> _sectionItems = new List<SectionItem>();
        private readonly List<Point3d> _curvePoints = new List<Point3d>();

        /// <summary>
        /// Fallback size used when a canal dimension is zero or negative.
        /// </summary>
        private const double Default3DSize = 200;

        public SectionTraceViewPart(bool rotate3DByUgo = false
            , double xRot = 0, double yRot = 0, double zRot = 0)
            : base(rotate3DByUgo,xRot,yRot,zRot)
		{}


        public List<SectionItem> SectionItems { get { return _sectionItems; } }

        public List<Point3d> CurvePoints { get { return _curvePoints; } }

        public override void SetViewPart(IWsWoWrapper woWrap)
        {
            woWrap.AddSectionTraceView(LayerName);

            // Sections are sent in the order they were added to SectionItems.
            foreach (var sectionItem in SectionItems)
            {
                sectionItem.AddSectionItem(woWrap);
            }

            woWrap.SetPathCurve(CurvePoints.ToArray());
        }

        /// <summary>
        /// Построение сечений SectionTrace-трассы
        /// для виртуального канализационного канала в зависимости от его формы
        /// </summary>
        public static void AddCanalSectionItems(ICanalGeomProvider canalGeomProvider, SectionTraceViewPart sectionTrace)
        {
            // Shapes other than CIRCLE and RECT add no section.
            switch (canalGeomProvider.CanalGeomShape)
            {
                case CanalShape.CIRCLE:
                    // The radius is half the diameter. With CanalGeomD = 0 the default gives 200 /
                    // 2 = 100.
                    double diameter = canalGeomProvider.CanalGeomD > 0 ? canalGeomProvider.CanalGeomD : Default3DSize;
                    sectionTrace.SectionItems.Add(new CircleSectionItem(diameter / 2, 0, 0));
                    break;
                case CanalShape.RECT:
                    // Height and width fall back to 200 independently, so H = 0 and W = 50 give a
                    // 200 by 50 box. Height is passed as the X size and width as the Y size.
                    double height = canalGeomProvider.CanalGeomH > 0 ? canalGeomProvider.CanalGeomH : Default3DSize;
                    double width = canalGeomProvider.CanalGeomW > 0 ? canalGeomProvider.CanalGeomW : Default3DSize;
                    sectionTrace.SectionItems.Add(new BoxSectionItem(height, width, 0, 0));
                    break;
            }
        }

	}
}
