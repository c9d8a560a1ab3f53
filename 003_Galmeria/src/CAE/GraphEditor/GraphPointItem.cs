/*
 * Represents one serializable point of a graph whose parent GraphItem keeps its points ordered by
 * X and rebuilds a spline from them; the grid-facing setters push each edit back to that parent.
 */
using System;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE.GraphEditor
{
	/// <summary>
	/// Точка графика
	/// </summary>
	[ItemSerializable]
	public class GraphPointItem : ItemComposite, IComparable<GraphPointItem>
	{
		private double _x;
		private double _y;

		public GraphPointItem()
		{
		}

		public GraphPointItem(double x, double y)
		{
			_x = x;
			_y = y;
		}

		[ItemPropertySerializable]
		public double X
		{
			get { return _x; }
			set
			{
				_x = value;
				OnTextChanged();
			}
		}

		/// <summary>
		/// Grid entry for X: after storing the value it re-sorts the siblings because CompareTo
		/// orders by X, then rebuilds the spline and raises the change event; the plain X setter
		/// does none of these.
		/// </summary>
		[Property(Text = "X", Category = "1. Координаты точки")]
		[PropertyOrder(0)]
		public double XPrp
		{
			get
			{
				return this.X;
			}
			set
			{
				this.X = value;
				(this.Parent as GraphItem).SortChildren();
				(this.Parent as GraphItem).CreateSplineLine();
				(this.Parent as GraphItem).OnGraphChange(EventArgs.Empty);
			}
		}

		[ItemPropertySerializable]
		[Property(Text = "Y", Category = "1. Координаты точки")]
		[PropertyOrder(1)]
		public double Y
		{
			get { return _y; }
			// Changing Y leaves the X order intact, so only the spline and the change event are
			// refreshed.
			set
			{
				_y = value;
				OnTextChanged();
				(this.Parent as GraphItem).CreateSplineLine();
				(this.Parent as GraphItem).OnGraphChange(EventArgs.Empty);
			}
		}

		#region IComparable Members

		public int CompareTo(GraphPointItem other)
		{
			return this.X.CompareTo(other.X);
		}

		#endregion


		#region overrides
		public override string Text
		{
			get
			{
				// Needs a GraphItem parent for the axis names; a point at X 2 and Y 5 shows as
				// "(NameX; NameY) (2; 5)" with the parent's names substituted.
				GraphItem parent = Parent as GraphItem;
				return string.Format("({0}; {1}) ({2}; {3})", parent.NameX, parent.NameY, X, Y);
			}
		}

		public override Enum Image
		{
			get { return Images.point; }
		}
		#endregion
	}
}
