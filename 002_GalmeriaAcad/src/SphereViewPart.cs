
/*
 * Describes a sphere by center, radius and layer, with the layer defaulting to an empty string.
 * SetViewPart passes exactly these values to the wrapper's AddSphereView.
 */
namespace Galmeria.Acad
{
	public class SphereViewPart : IViewPart
	{
		private readonly double _radius;
		private readonly Point3d _center;

		public SphereViewPart(Point3d center, double radius, string layerName = "")
		{
			_center = center;
			LayerName = layerName;
			_radius = radius;
		}

		#region IViewPart Members

		public string LayerName { get; set; }

		public double Radius { get { return _radius; } }

		public Point3d Center { get { return _center; } }

		public void SetViewPart(IWsWoWrapper woWrap)
		{
			woWrap.AddSphereView(_center, _radius, LayerName);
		}
		#endregion
	}
}
