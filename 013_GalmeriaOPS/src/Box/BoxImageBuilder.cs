using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Galmeria.OPS.Box
{
	/// <summary>
	/// The picture of a junction box for its property page: the contact pairs in a column (side A on the left,
	/// side B on the right) and, for each contact group, a line joining the contacts it takes. Contacts in a
	/// group are drawn filled.
	/// </summary>
	public static class BoxImageBuilder
	{
		private const double Step = 12;
		private const double ContactSize = 8;
		private const double Width = 80;

		public static ImageSource CreateImage(OpsBox box)
		{
			int count = box.Db != null ? box.Db.ContactPairCount : 0;
			var used = new HashSet<int>[] { new HashSet<int>(), new HashSet<int>() };
			var drawing = new DrawingGroup();
			var pen = new Pen(Brushes.Black, 1);

			drawing.Children.Add(new GeometryDrawing(null, pen,
				new RectangleGeometry(new Rect(0, 0, Width, Step * (count + 1)))));

			foreach (OpsBoxContactGroup group in box.GetChildren<OpsBoxContactGroup>(typeof(OpsBoxContactGroup)))
			{
				var points = new List<Point>();
				foreach (OpsBoxContact contact in group.GetContacts())
				{
					int side = contact.ContactSide == OpsBoxLinkContactSide.A ? 0 : 1;
					foreach (int number in contact.Contacts)
					{
						used[side].Add(number);
						points.Add(Centre(side, number));
					}
				}
				for (int i = 1; i < points.Count; i++)
					drawing.Children.Add(new GeometryDrawing(null, pen, new LineGeometry(points[i - 1], points[i])));
			}

			for (int number = 1; number <= count; number++)
			{
				for (int side = 0; side < 2; side++)
				{
					Point centre = Centre(side, number);
					Brush fill = used[side].Contains(number) ? Brushes.Black : Brushes.White;
					drawing.Children.Add(new GeometryDrawing(fill, pen, new RectangleGeometry(
						new Rect(centre.X - ContactSize / 2, centre.Y - ContactSize / 2, ContactSize, ContactSize))));
				}
			}

			var image = new DrawingImage(drawing);
			image.Freeze();
			return image;
		}

		private static Point Centre(int side, int number)
		{
			return new Point(side == 0 ? Step : Width - Step, Step * number);
		}
	}
}
