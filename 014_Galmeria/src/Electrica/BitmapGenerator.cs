/*
 * Renders a schematic side view of a cable-tray mounting knot (its stand, level supports and
 * gutters) into an IDrawContext, and collects Dimension records that describe the drawing.
 * GeneratePicture drives the whole process. It stores the knot, system, context and options in
 * fields and classifies the knot with GetStandAndLevelType. Init then computes the scale, picture
 * size and per-plain widths before the canvas is created. DrawInstallType must run before any
 * shape drawer because it sets _floorY and _centerX, which every Draw* method reads. The shape
 * drawers call DrawGutter, DrawPlainWidth and DrawLevelHeight, which append dimensions whose
 * points are mapped through the context transform. FillDimensions then derives level-to-level and
 * overall horizontal dimensions from those records, and GetDimension hands the list to the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using Galmeria.Acad;
using Galmeria.SCS;
using Galmeria.Studio.Drawing;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Color = System.Drawing.Color;


namespace Galmeria.Electrica
{
	/// <summary>
	/// Keeps all per-picture state in instance fields, so one instance produces one picture at a
	/// time. Most model values become picture coordinates by multiplying them by _resizeCoef, and
	/// labels divide by it again to show model numbers.
	/// </summary>
	internal class BitmapGenerator
	{
		/// <summary>
		/// Dimension records gathered while drawing. The list is cleared at the start of every
		/// GeneratePicture call, so entries from the previous picture are gone before any early
		/// return.
		/// </summary>
		private readonly List<Dimension> _dimensions = new List<Dimension>();
		/// <summary>
		/// Stand length in picture units. Init resets it to 400 and then replaces it with
		/// Stand.Length * _resizeCoef, or with a value derived from level heights for knots without
		/// a stand.
		/// </summary>
		private double _knotStandLength = 400.0f;
		/// <summary>
		/// Model-to-picture scale factor. Init chooses it and GeneratePicture returns it as
		/// scaleFactor after a full drawing; paths that skip Init leave the previous value in
		/// place.
		/// </summary>
		private double _resizeCoef = 1;

		/// <summary>
		/// Inputs of the current GeneratePicture call, kept in fields so the many drawing helpers
		/// need no parameters for them.
		/// </summary>
		private IDrawContext _drawContext;
		private DbGcMountSystem _gcSystem;
		private DbScsGutterUtilitySet _knot;
		private PictureGenaratorOptions _options;

		/// <summary>
		/// Static pens shared by every instance, created once for the type.
		/// </summary>
		private static readonly DrawPen _penBlack1 = new DrawPen(CwColors.Black, 1f);
		private static readonly DrawPen _penBlack3 = new DrawPen(CwColors.Black, 3f);

		/// <summary>
		/// Canvas size in pixels, set by Init and floored to int when the canvas is created.
		/// </summary>
		private double PictureWidth { get; set; }

		private double PictureHeight { get; set; }

		/// <summary>
		/// Grid spacing for DrawCells. Like the sizes below, it is a base pixel size times
		/// _resizeCoef; for example, a coefficient of 0.5 gives 25.
		/// </summary>
		private double CellSize
		{
			get { return 50f * _resizeCoef; }
		}

		private double ConsoleWidth
		{
			get { return 25f * _resizeCoef; }
		}

		private double ConsoleForPostWidth
		{
			get { return 50f * _resizeCoef; }
		}

		private double StandWidth
		{
			get { return 25f * _resizeCoef; }
		}

		private double StudWidth
		{
			get { return 10f * _resizeCoef; }
		}

		private double ProfileWidth
		{
			get { return 20f * _resizeCoef; }
		}

		/// <summary>
		/// Returns the stand width in model units by dividing the scaled width back by _resizeCoef:
		/// 25 for POST and SUPPORT, 20 for PROFILE, and 0 for STUD, NO and PERFOTAPE. The default
		/// branch returns the scaled StandWidth. FillHorizontalClearance multiplies the result by
		/// _resizeCoef for coordinates and adds it unscaled to the dimension value.
		/// </summary>
		private double GetStandWidth()
		{
			switch (_knot.StandType)
			{
				case DbGcKnotStandType.POST:
					return StandWidth/ _resizeCoef;  
				case DbGcKnotStandType.STUD:
					return 0.0f;                          
				case DbGcKnotStandType.SUPPORT:
					return StandWidth / _resizeCoef; 
				case DbGcKnotStandType.PROFILE:
					return ProfileWidth / _resizeCoef; 
				case DbGcKnotStandType.NO:
					return 0.0f; 
				case DbGcKnotStandType.PERFOTAPE:
					return 0.0f; 
				default:
					return StandWidth;
			}
		}

		/// <summary>
		/// These three margins are fixed pixel sizes with no scaling. FloorPos is the ceiling band
		/// height for CEIL, WallPos is the wall band width for WALL, and GroundPos is the floor
		/// band height for GROUND.
		/// </summary>
		private double FloorPos
		{
			get { return 30.0f; }
		}

		private double WallPos
		{
			get { return 30.0f; }
		}

		private double GroundPos
		{
			get { return 30.0f; }
		}

		/// <summary>
		/// Widest tray width in picture units, set by Init to maxLevelWidth * _resizeCoef. Drawers
		/// use it to centre single trays and to place level-height marks to the right of the trays.
		/// </summary>
		private double LevelWidth { get; set; }

		/// <summary>
		/// Tray widths keyed first by level Number, then by plain Number. OriginalValue holds model
		/// units for labels; Value holds picture units after Init's last loop. Init fills it from
		/// the same _knot.Stand.Levels that the drawers iterate. Duplicate level or plain numbers
		/// make Init's Dictionary.Add throw ArgumentException.
		/// </summary>
		private Dictionary<int, Dictionary<string, LevelWidthValue>> LevelWidth1 { get; set; }

		/// <summary>
		/// Side clearance around a gutter inside its support. Widths add GutterOffset * 2, so at
		/// scale 1 a 200-wide tray takes 240.
		/// </summary>
		private double GutterOffset
		{
			get { return 20.0f * _resizeCoef; }
		}

		/// <summary>
		/// Gap left between the support surface and the bottom of the gutter drawn on it.
		/// </summary>
		private double GutterOffsetBottom
		{
			get { return 10.0f * _resizeCoef; }
		}

		private static DrawPen PenBlack3
		{
			get { return _penBlack3; }
		}

		private static DrawPen PenBlack1
		{
			get { return _penBlack1; }
		}

		/// <summary>
		/// Returns the internal list itself, which the next GeneratePicture call clears and
		/// refills.
		/// </summary>
		public List<Dimension> GetDimension()
		{
			return _dimensions;
		}

		/// <summary>
		/// Draws one knot picture and reports the scale used. scaleFactor is 1 on every early exit.
		/// Once a knot is classified, options must be non-null because Init and the mirroring step
		/// read it.
		/// </summary>
		public void GeneratePicture(DbScsGutterUtilitySet knot, DbGcMountSystem gcSystem, IDrawContext drawContext,
			PictureGenaratorOptions options, out double scaleFactor)
		{
			_drawContext = drawContext;
			_options = options;
			_gcSystem = gcSystem;
			_knot = knot;

			// Cleared before any early exit, so error and empty pictures come back with no
			// dimensions.
			_dimensions.Clear();

			scaleFactor = 1;
			// Without a context nothing can be drawn: scaleFactor stays 1 and the dimension list
			// stays empty.
			if (drawContext == null)
				return;

			// A missing knot, or a knot with neither stand nor level, shows only the system's
			// first gutter when a system exists, and the crossed placeholder otherwise.
			if (knot == null || (knot.StandType == DbGcKnotStandType.NO && knot.LevelType == DbGcKnotLevelType.NO))
			{
				if (gcSystem != null)
					DrawEmptyConfig();
				else
					DrawError();

				return;
			}

			// Runs after _knot is assigned because the classification also reads _knot.KnotType
			// and _knot.StructureType.
			StandAndLevelType t = GetStandAndLevelType(knot.StandType, knot.LevelType, knot.InstallType);

			if (t == StandAndLevelType.UNKNOWN)
			{
				DrawError();
				return;
			}

			// Must precede InitNew because it computes PictureWidth and PictureHeight. For
			// example, 740.6 by 550.2 becomes a 740 by 550 canvas.
			Init();

			_drawContext.InitNew((int) Math.Floor(PictureWidth), (int) Math.Floor(PictureHeight));

			// Mirroring is applied before anything is drawn, so all later shapes are mirrored.
			if (_options.IsMirrow)
				_drawContext.Mirror();

			_drawContext.Clear(GalvaRio.Utils.SystemColors.WindowColor);

			// The grid goes down first so the knot shapes are drawn over it.
			DrawCells();

			// A knot with no levels gets the placeholder instead. DrawEmpty re-creates the canvas
			// at 400x400, and scaleFactor stays 1 with no dimensions.
			if (knot.Stand.Levels.Count > 0)
			{
				// Sets _floorY and _centerX and draws the mount band and stand dimensions; Draw
				// relies on those fields.
				DrawInstallType();
				Draw(t);
			}
			else
			{
				DrawError();
				return;
			}

			scaleFactor = _resizeCoef;
			// Runs last because it works only from the dimensions that the drawing steps already
			// appended.
			FillDimensions();
		}

		private void FillDimensions()
		{
			FillVericalDimensionLevels();
			FillHorizontalClearance();
		}

		/// <summary>
		/// Collects LEVEL and ELEVATION_DIMENSIONS entries and sorts them by transformed Y. For
		/// each neighbouring pair whose values differ, it adds a VERICAL_LEVELS dimension. For
		/// example, values 0, 500, 500 and 1200 in Y order produce dimensions 500 and 700; the
		/// equal pair is skipped.
		/// </summary>
		private void FillVericalDimensionLevels()
		{
			var levelDimensions = new List<Dimension>();
			foreach (var dimension in _dimensions)
			{
				if (dimension.DimensionType == DimensionType.ELEVATION_DIMENSIONS ||
				    dimension.DimensionType == DimensionType.LEVEL)
					levelDimensions.Add(dimension);
			}

			// The Y difference is cast to int, so points less than one pixel apart compare as
			// equal and keep no particular order.
			levelDimensions.Sort((dim1, dim2) => (int) (dim1.FirstPoint.Y - dim2.FirstPoint.Y));

			for (int i = 0; i < levelDimensions.Count - 1; i++)
			{
				Dimension firstDim = levelDimensions[i];
				Dimension secondDim = levelDimensions[i + 1];

				// Levels with the same value get no zero-length dimension.
				if (Math.Abs(firstDim.Value - secondDim.Value) == 0)
					continue;

				_dimensions.Add(CreateVericalLevelsDimension(Math.Abs(firstDim.Value - secondDim.Value), firstDim.FirstPoint,
					secondDim.FirstPoint));
			}
		}

		/// <summary>
		/// Finds the leftmost and rightmost x over all PLAIN_BOTTOM endpoints and adds one
		/// HORIZONTAL_DIMENSION spanning them. Returns without adding anything when no plain width
		/// was recorded.
		/// </summary>
		private void FillHorizontalClearance()
		{
			var dimensions = new List<Dimension>();
			foreach (var dimension in _dimensions)
			{
				if (dimension.DimensionType == DimensionType.PLAIN_BOTTOM)
					dimensions.Add(dimension);
			}

			if (dimensions.Count == 0)
				return;

			// Infinite starting bounds make the first endpoint examined always become both
			// extremes.
			var minX = double.PositiveInfinity;
			var maxX = double.NegativeInfinity;

			Dimension minXDim = null;
			Dimension maxXDim = null;

			foreach (var dim in dimensions)
			{
				if (dim.FirstPoint.X < minX)
				{
					minX = dim.FirstPoint.X;
					minXDim = dim;
				}

				if (dim.FirstPoint.X > maxX)
				{
					maxX = dim.FirstPoint.X;
					maxXDim = dim;
				}

				// Second points are checked as well because left-pointing plains are recorded with
				// a negative length, which puts SecondPoint left of FirstPoint.
				if (dim.SecondPoint.X < minX)
				{
					minX = dim.SecondPoint.X;
					minXDim = dim;
				}

				if (dim.SecondPoint.X > maxX)
				{
					maxX = dim.SecondPoint.X;
					maxXDim = dim;
				}
			}

			// For one-sided knots the span is widened by the stand: by one stand width on both
			// sides for TWO, on the left for ONE (on the right when mirrored), and by two widths
			// on the left for BACK_TO_BACK.
			if (_knot.KnotType == ScsGcStandType.ONE_SIDE)
			{
				switch (_knot.StructureType)
				{
					case DbGcKnotStandStructureType.TWO:
						minX -= GetStandWidth() * _resizeCoef;
						maxX += GetStandWidth() * _resizeCoef;
						break;

					case DbGcKnotStandStructureType.ONE:
						if (!_options.IsMirrow)
							minX -= GetStandWidth() * _resizeCoef;
						else
							maxX += GetStandWidth() * _resizeCoef;

						break;

					case DbGcKnotStandStructureType.BACK_TO_BACK:
						minX -= 2 * GetStandWidth() * _resizeCoef;
						break; 
				}
			}

			double value;

			// One-sided knots use the value of the dimension holding the leftmost point. Otherwise
			// the values of the leftmost and rightmost holders are summed; for example, 200 and
			// 300 plus a POST width of 25 give 525.
			if (_knot.KnotType == ScsGcStandType.ONE_SIDE)
			{
				value = minXDim.Value;
			}
			else
			{
				value = minXDim.Value + maxXDim.Value;
			}

			// Points lie on y 0. The label is produced by double.ToString in the current culture.
			_dimensions.Add(new Dimension
			{
				FirstPoint = new Point3d(minX, 0, 0),
				SecondPoint = new Point3d(maxX, 0, 0),
				Value = value + GetStandWidth(),
				StrValue = (value + GetStandWidth()).ToString(),
				DimensionType = DimensionType.HORIZONTAL_DIMENSION
			});
		}

		/// <summary>
		/// Draws light-grey grid lines every CellSize when the options ask for it. The loops
		/// compare against a fractional bound, so a width of 740 with cells of 50 draws 15 vertical
		/// lines, at 0 through 700.
		/// </summary>
		private void DrawCells()
		{
			if (!_options.DrawCells)
				return;

			for (int i = 0; i < PictureWidth / CellSize; i++)
			{
				_drawContext.DrawLine(DrawPens.LightGray, (float) (CellSize * i), 0, (float) (CellSize * i),
					(float) PictureHeight);
			}

			for (int i = 0; i < PictureHeight / CellSize; i++)
			{
				_drawContext.DrawLine(DrawPens.LightGray, 0f, (float) (CellSize * i), (float) PictureWidth,
					(float) (CellSize * i));
			}
		}

		/// <summary>
		/// Draws one U-shaped cramp per plain standing on a hatched floor. For CEIL and WALL it
		/// first turns the whole context, then clears and redraws the grid, wiping the band
		/// DrawInstallType painted. The cramp height is the scaled stand length. Its width comes
		/// from the gutter reached through _gcSystem.GetChild, so it does not vary with the loop's
		/// level or plain; without one it is LevelWidth.
		/// </summary>
		private void DrawCramp()
		{
			_drawContext.Clear(GalvaRio.Utils.SystemColors.WindowColor);

			switch (_knot.InstallType)
			{
				case DbGcKnotInstallType.CEIL:
					// Translating by minus the picture size and then rotating 180 degrees maps a
					// point (x, y) to (W - x, H - y), which flips the drawing inside the same
					// canvas.
					_drawContext.TranslateTransform((float) -PictureWidth, (float) -PictureHeight, MatrixOrder.Append);
					_drawContext.RotateTransform(180.0, MatrixOrder.Append);
					break;

				case DbGcKnotInstallType.WALL:
					// The translate and the quarter-turn rotation turn the ground-oriented drawing
					// so the cramp stands against the wall.
					_drawContext.TranslateTransform(0.0, (float) -PictureHeight);
					_drawContext.RotateTransform(90.0, MatrixOrder.Append);
					break;

				case DbGcKnotInstallType.GROUND:
					break;
			}

			DrawCells();

			foreach (var level in _knot.Stand.Levels)
			{
				foreach (var plain in level.Plains)
				{
					double crampHeight = _knot.Stand.Length * _resizeCoef;
					double crampWidth = LevelWidth;

					if (_gcSystem != null)
					{
						var systemPlain = _gcSystem.GetChild<DbGcSystemPlain>();
						if (systemPlain != null)
						{
							var gutter = systemPlain.GetChild<DbGcSystemGutter>();
							if (gutter != null && gutter.Gutter != null)
								crampWidth = (float) gutter.Gutter.GutterDepth * _resizeCoef + GutterOffset * 2;
						}
					}

					// The floor line uses the same formula as the GROUND case in DrawInstallType;
					// the transform above supplies the other orientations.
					double floorY = PictureHeight - GroundPos - _knotStandLength;
					double centerX = PictureWidth / 2.0;

					using (var brush = _drawContext.CreateDrawHatchBrush(HatchStyle.WideUpwardDiagonal, CwColors.Black, GalvaRio.Utils.SystemColors.WindowColor))
						_drawContext.FillRectangle(brush, 0.0, (float) (floorY + _knotStandLength), (float) PictureWidth, 10.0);

					_drawContext.DrawLine(PenBlack1, 0.0, (float) (floorY + _knotStandLength), (float) PictureWidth,
						(float) (floorY + _knotStandLength));

					// Two pixels above the floor line, so the feet of the cramp sit on it.
					double baseY = _knotStandLength + floorY - 2;
					double startX = centerX - crampWidth / 2.0;
					double footLength = 20.0 * _resizeCoef;
					double thickness = 5.0 * _resizeCoef;
					double boltWidth = 10.0 * _resizeCoef;
					double boltHeight = 5.0 * _resizeCoef;

					// крепеж слева
					var rect = new RectangleF((float) (startX - thickness - footLength / 2 - boltWidth / 2),
						(float) (baseY - thickness - boltHeight), (float) boltWidth, (float) boltHeight);
					// The bolts are filled black and then outlined. The left one is centred under
					// the middle of the left foot, and the right one mirrors it.
					_drawContext.FillRectangle(_drawContext.Brushes.Black, rect);
					_drawContext.DrawRectangle(PenBlack1, rect.X, rect.Y, rect.Width, rect.Height);

					// крепеж справа
					rect = new RectangleF((float) (startX + crampWidth + thickness + footLength / 2 - boltWidth / 2),
						(float) (baseY - thickness - boltHeight), (float) boltWidth, (float) boltHeight);
					_drawContext.FillRectangle(_drawContext.Brushes.Black, rect);
					_drawContext.DrawRectangle(PenBlack1, rect.X, rect.Y, rect.Width, rect.Height);

					var crampPen = new DrawPen(CwColors.Black, (float) thickness);
					// Polyline order: left foot, left side up, top across, right side down, right
					// foot.
					var points = new List<PointF>
					{
						new PointF((float) (startX - thickness - footLength), (float) baseY),
						new PointF((float) startX, (float) baseY),
						new PointF((float) startX, (float) (baseY - crampHeight)),
						new PointF((float) (startX + crampWidth), (float) (baseY - crampHeight)),
						new PointF((float) (startX + crampWidth), (float) baseY),
						new PointF((float) (startX + crampWidth + thickness + footLength), (float) baseY)
					};
					_drawContext.DrawLines(crampPen, points.ToArray());

					// After ResetTransform the gutter is drawn in untransformed coordinates, so
					// its label is not upside down; baseY is recomputed for that frame.
					if (_knot.InstallType == DbGcKnotInstallType.CEIL)
					{
						_drawContext.ResetTransform();
						baseY = GroundPos + crampHeight;
					}

					// The gutter is centred on the picture using this plain's scaled width from
					// LevelWidth1.
					DrawGutter(level, plain, centerX - LevelWidth1[level.Number][plain.Number].Value / 2.0,
						baseY - 5 - GutterOffsetBottom - crampHeight);
				}
			}
		}

		/// <summary>
		/// Draws a C- or L-shaped bracket per plain on every level as two nested polylines, the
		/// outer and inner contours, ConsoleWidth apart. The back runs along _centerX and the shelf
		/// has the tray width. On levels with several plains, any plain other than "2" gets orient
		/// -1 and its shelf points left. Heights and widths come from the matching system plain
		/// when one exists.
		/// </summary>
		private void DrawLCBracket()
		{
			double standLength = _knotStandLength;

			foreach (var level in _knot.Stand.Levels)
			{
				double levelHeight = level.Height;

				// On a ceiling without system data, levels are spaced evenly. For example, a 400
				// stand with 4 levels puts levels 1 to 4 at 0, 100, 200 and 300. A matching system
				// plain overrides this below.
				if (_knot.InstallType == DbGcKnotInstallType.CEIL)
				{
					double levelStep = _knotStandLength / _knot.LevelCount;
					levelHeight = levelStep * (level.Number - 1);
				}

				DbGcSystemPlain heightPlain = null;

				foreach (var plain in level.Plains)
				{
					double orient = 1;
					if (level.Plains.Count > 1)
					{
						orient = -1;
						if (plain.Number == "2")
							orient = 1;
					}

					// Plain height defaults to the stand share. It is 200 without a system and 0
					// with one, unless HeightSelection gives a value.
					double plainHeight = _knotStandLength / _knot.LevelCount;
					double plainWidth = LevelWidth;

					if (_gcSystem == null)
					{
						plainHeight = 200;
					}
					else
					{
						plainHeight = 0;
						DbGcSystemPlain systemPlain = null;
						// The typed foreach casts every child to DbGcSystemPlain, so a child of
						// any other type throws InvalidCastException.
						foreach (DbGcSystemPlain plain2 in _gcSystem.Children)
						{
							if (plain2.LayerNumber == level.Number && plain2.Number == plain.Number)
							{
								systemPlain = plain2;
								break;
							}
						}

						if (systemPlain != null)
						{
							// A selection of 0 means none was chosen, and the defaults above stay.
							if (systemPlain.WidthSelection != 0)
								plainWidth = (float) systemPlain.WidthSelection * _resizeCoef;

							if (systemPlain.HeightSelection != 0)
								plainHeight = (float) systemPlain.HeightSelection * _resizeCoef;

							levelHeight = systemPlain.LevelHeight * _resizeCoef;

							// The plain numbered "2" supplies the height for this level's
							// elevation mark.
							if (plain.Number == "2")
								heightPlain = systemPlain;
						}
					}

					// From here on plainWidth includes the side clearances.
					plainWidth += GutterOffset * 2;

					// Top of the bracket: the bottom of the stand, raised by the plain height and
					// by the level height.
					double startY = _floorY + standLength;
					startY -= plainHeight;
					startY -= (float) levelHeight;

					double startX = _centerX;

					var outerPoints = new List<PointF>();
					var innerPoints = new List<PointF>();

					// у кронштейна на потолке верхняя полка смещена
					double shelfOffset = 0;
					// For example, a 240-wide shelf moves its top arm 60 outward.
					if (_knot.InstallType == DbGcKnotInstallType.CEIL)
						shelfOffset = plainWidth / 4;

					// The outer contour goes from the top arm end down to the shelf end and climbs
					// ConsoleWidth at the tip. The inner contour follows it ConsoleWidth inside,
					// giving a closed-looking profile.
					outerPoints.Add(new PointF((float) (startX + (shelfOffset + ConsoleWidth) * orient),
						(float) (startY + ConsoleWidth)));

					var topEnd = new PointF((float) (startX + (shelfOffset + ConsoleWidth) * orient), (float) startY);
					outerPoints.Add(topEnd);
					innerPoints.Add(new PointF(topEnd.X, (float) (topEnd.Y + ConsoleWidth)));

					var topCorner = new PointF((float) startX, (float) startY);
					outerPoints.Add(topCorner);
					innerPoints.Add(new PointF((float) (topCorner.X + ConsoleWidth * orient), (float) (topCorner.Y + ConsoleWidth)));

					var bottomCorner = new PointF((float) startX, (float) (startY + plainHeight));
					outerPoints.Add(bottomCorner);
					innerPoints.Add(new PointF((float) (bottomCorner.X + ConsoleWidth * orient),
						(float) (bottomCorner.Y - ConsoleWidth)));

					var bottomEnd = new PointF((float) (startX + (plainWidth + ConsoleWidth) * orient),
						(float) (startY + plainHeight));
					outerPoints.Add(bottomEnd);
					innerPoints.Add(new PointF(bottomEnd.X, (float) (bottomEnd.Y - ConsoleWidth)));

					outerPoints.Add(new PointF((float) (startX + (plainWidth + ConsoleWidth) * orient),
						(float) (startY + plainHeight - ConsoleWidth)));

					_drawContext.DrawLines(PenBlack3, outerPoints.ToArray());
					_drawContext.DrawLines(PenBlack3, innerPoints.ToArray());

					// The gutter starts just inside the back and sits GutterOffsetBottom above the
					// shelf.
					DrawGutter(level, plain, startX + (ConsoleWidth + GutterOffset) * orient,
						startY - ConsoleWidth + plainHeight - GutterOffsetBottom);

					// Only the last level gets a width label. It converts back to model units; for
					// example, at scale 0.5 a 400 selection becomes 200 plus 20 clearance, and 220
					// - 20 = 200, divided by 0.5, gives the label "400".
					if (_knot.Stand.Levels.IndexOf(level) == _knot.Stand.Levels.Count - 1)
					{
						double width = plainWidth - GutterOffset * 2;
						width /= _resizeCoef;
						DrawPlainWidth(width.ToString(), level, plain, _centerX, startY + plainHeight,
							plainWidth + ConsoleWidth, width);
					}
				}

				// Ceiling brackets without system data have synthetic heights, so they get no
				// elevation mark.
				if (_gcSystem != null || _knot.InstallType != DbGcKnotInstallType.CEIL)
					DrawLevelHeight(level, heightPlain, _centerX + ConsoleWidth + (LevelWidth + GutterOffset * 2));
			}
		}

		/// <summary>
		/// Shows only the first system plain's gutter, centred on a canvas 200 larger than the
		/// gutter each way. With GutterDepth 100 and GutterHeight 60 at scale 1, the canvas is 300
		/// by 260. Init has not run on this path, so _resizeCoef keeps its current value, which is
		/// 1 on a new instance.
		/// </summary>
		private void DrawEmptyConfig()
		{
			if (_gcSystem.Plains.Count < 1)
			{
				DrawError();
				return;
			}

			DbGcSystemPlain plain = _gcSystem.Plains[0];
			DbGcSystemGutter gutter = GetGutter(plain);

			if (gutter == null)
			{
				DrawError();
				return;
			}

			double depth = gutter.Gutter.GutterHeight * _resizeCoef;
			double height = gutter.Gutter.GutterDepth * _resizeCoef;

			var width = (int) (height + 200);
			var h = (int) (depth + 200);

			_drawContext.InitNew(width, h);

			_drawContext.Clear(CwColors.White);

			// width / 2 is integer division. The y argument is the gutter bottom, so the gutter
			// sits centred vertically.
			DrawGutter(plain, width / 2 - height / 2, h / 2 + depth / 2);
		}


		/// <summary>
		/// Dispatches the classified shape to its drawer. Several pairs share a drawer, and UNKNOWN
		/// or any other value draws the placeholder.
		/// </summary>
		private void Draw(StandAndLevelType standAndLevelType)
		{
			switch (standAndLevelType)
			{
				case StandAndLevelType.C_BRACKET:
				case StandAndLevelType.L_BRACKET:
					DrawLCBracket();
					break;

				case StandAndLevelType.PERFOTAPE:
					DrawPerfotape();
					break;

				case StandAndLevelType.NONE:
					DrawEmptyStand();
					break;

				case StandAndLevelType.POST_CONSOLE:
				case StandAndLevelType.PROFILE_CONSOLE:
					DrawPostProfileOrConsole();
					break;

				case StandAndLevelType.PROFILE_PROFILE:
				case StandAndLevelType.POST_PROFILE:
					DrawPostProfileOrConsole();
					break;

				case StandAndLevelType.STUD_PROFILE:
				case StandAndLevelType.STUD_CROSSBAR:
					DrawStudProfile();
					break;

				case StandAndLevelType.STUD:
					DrawStud();
					break;

				case StandAndLevelType.SUPPORT_CROSSBAR:
				case StandAndLevelType.SUPPORT_PROFILE:
					DrawSupportProfile();
					break;
				case StandAndLevelType.CRAMP:
					DrawCramp();
					break;
				case StandAndLevelType.CONSOLE:
					DrawConsole();
					break;
				case StandAndLevelType.UNKNOWN:
					DrawError();
					break;

				default:
					DrawError();
					break;
			}
		}

		/// <summary>
		/// Draws, per plain, two short posts under the ceiling band. A dashed tape runs down from
		/// the left post, across at the level height and back up to the right post, and the gutter
		/// sits on the lower run. The whole width, tray plus clearances plus two posts, is centred
		/// on _centerX.
		/// </summary>
		private void DrawPerfotape()
		{
			foreach (var knotLevel in _knot.Stand.Levels)
			{
				foreach (var plain in knotLevel.Plains)
				{
					// Tray width plus clearance on both sides, in picture units.
					double distance = LevelWidth1[knotLevel.Number][plain.Number].Value + GutterOffset * 2;
					// стартовый икс (левый столбик)
					double startX = _centerX - (distance + StandWidth * 2) / 2;
					// стартовый игрек левого столбика
					double startY = WallPos + 5;
					// высота маленьких столбиков
					double smallHeight = 4;
					// Bolt rectangles 10 by 5 at scale 1, centred under each post top.
					double width = 10.0f * _resizeCoef;
					double height = 5.0f * _resizeCoef;
					
					var rect = new RectangleF((float) (startX + StandWidth / 2 - width / 2), 
						(float) (startY + smallHeight), (float) width, (float) height);
					_drawContext.FillRectangle(_drawContext.Brushes.Black, rect);
					_drawContext.DrawRectangle(DrawPens.Black, rect.X, rect.Y, rect.Width, rect.Height);

					rect = new RectangleF((float) (startX + StandWidth + distance + StandWidth / 2 - width / 2), 
						(float) (startY + smallHeight), (float) width, (float) height);
					_drawContext.FillRectangle(_drawContext.Brushes.Black, rect);
					_drawContext.DrawRectangle(DrawPens.Black, rect.X, rect.Y, rect.Width, rect.Height);

					var points = new List<PointF>();

					// верхние края столбиков (и левый нижний) 
					points.Add(new PointF((float) startX, (float) startY));
					points.Add(new PointF((float) (startX + StandWidth), (float) startY));
					// нижний край левого столбика
					points.Add(new PointF((float) (startX + StandWidth),
						(float) (startY + _knotStandLength - knotLevel.Height * _resizeCoef)));
					// нижний край ступеньки
					points.Add(new PointF((float) (startX + StandWidth + distance),
						(float) (startY + _knotStandLength - knotLevel.Height * _resizeCoef)));
					// верхний край ступеньки
					points.Add(new PointF((float) (startX + StandWidth + distance), (float) (startY)));
					// правый верхний столбик
					points.Add(new PointF((float) (startX + StandWidth * 2 + distance), (float) (startY)));

					// A thick dashed pen marks the tape so it reads differently from solid
					// supports.
					var drawPen = new DrawPen(CwColors.Black, 4);
					drawPen.DashStyle = DashStyle.Dash;
					drawPen.DashPattern = new float[] {4.0f, 2.0f};
					_drawContext.DrawLines(drawPen, points.ToArray());

					// The gutter starts inside the left post plus clearance, on the lower run of
					// the tape.
					DrawGutter(knotLevel, plain,
						startX + StandWidth + GutterOffset, startY + _knotStandLength - knotLevel.Height * _resizeCoef - GutterOffsetBottom);

					// Only the last level gets a width label. It shows the model width while the
					// drawn length uses the scaled Value.
					if (_knot.Stand.Levels.IndexOf(knotLevel) == _knot.Stand.Levels.Count - 1)
					{
						var s = LevelWidth1[knotLevel.Number][plain.Number].OriginalValue.ToString();
						var oldVal = LevelWidth1[knotLevel.Number][plain.Number].Value;
						DrawPlainWidth(s, knotLevel, plain, startX + StandWidth + GutterOffset, _knotStandLength + _floorY , oldVal,
							LevelWidth1[knotLevel.Number][plain.Number].OriginalValue);
					}
				}
			}
		}

		private void DrawConsole()
		{
			// Overrides the centre set by DrawInstallType so the consoles start at the wall line.
			_centerX = WallPos;
			foreach (var knotLevel in _knot.Stand.Levels)
			{
				foreach (var plain in knotLevel.Plains)
				{
					var startX = _centerX;
					var startY = _knotStandLength + _floorY - knotLevel.Height * _resizeCoef;

					// Fixed at 1, so wall consoles always point right; the factor only keeps the
					// formulas shared with the post consoles.
					int consoleOrient = 1;

					// Each console begins at the middle of the wall plate drawn below.
					startX += StandWidth/2;
					var points = new List<PointF>
					{
						new PointF((float) startX, (float) startY),
						new PointF((float) (startX + (LevelWidth1[knotLevel.Number][plain.Number].Value + GutterOffset * 2) * consoleOrient),
							(float) startY),
						new PointF((float) (startX + (LevelWidth1[knotLevel.Number][plain.Number].Value + GutterOffset * 2) * consoleOrient),
							(float) (startY + ConsoleForPostWidth * 0.4)),
						new PointF((float) (startX), (float) (startY + ConsoleForPostWidth))
					};

					// The tapered console is ConsoleForPostWidth deep at the wall and 0.4 of that
					// at the tip; at scale 1 that is 50 and 20.
					_drawContext.DrawPolygon(PenBlack3, points.ToArray());
					// The wall plate is StandWidth/2 wide and 6*StandWidth tall, starting
					// 2*StandWidth above the console top.
					_drawContext.DrawRectangle(PenBlack3, 
						(float)_centerX, 
						(float) (startY - StandWidth * 2),  
						(float)(StandWidth/2), 
						(float)(StandWidth * 6));

				
					DrawGutter(knotLevel, plain, startX  + GutterOffset * consoleOrient, startY - GutterOffsetBottom);

					// Unlike the other drawers, this one labels the width for every level, with
					// the length including both clearances.
					var s = LevelWidth1[knotLevel.Number][plain.Number].OriginalValue.ToString();
					var oldVal = LevelWidth1[knotLevel.Number][plain.Number].Value + GutterOffset * 2;
					DrawPlainWidth(s, knotLevel, plain, startX,
						startY + StandWidth, oldVal, LevelWidth1[knotLevel.Number][plain.Number].OriginalValue);
				}

				// The elevation mark goes just beyond the widest tray.
				DrawLevelHeight(knotLevel, _centerX + StandWidth/2 + (LevelWidth + GutterOffset * 2));
			}
		}

		/// <summary>
		/// Draws only gutters at their level heights, without a support. Plain "2" (or a lone
		/// plain) goes right of the centre, and other plains on a shared level move left by
		/// StandWidth with direction -1. A level-height mark is drawn per level, and the last
		/// level's widths are labelled.
		/// </summary>
		private void DrawEmptyStand()
		{
			foreach (var knotLevel in _knot.Stand.Levels)
			{
				foreach (var plain in knotLevel.Plains)
				{
					var startX = _centerX + StandWidth/2;
					var startY = (float) (_knotStandLength + _floorY - knotLevel.Height * _resizeCoef);

					int zz = 1;
					// zz is the side factor used for the clearance offset: +1 to the right, -1 to
					// the left.
					if (knotLevel.Plains.Count > 1)
					{
						if (plain.Number == "2")
						{
							zz = 1;
						}
						else
						{
							startX -= StandWidth;
							zz = -1;
						}
					}
					
					DrawGutter(knotLevel, plain, startX  + GutterOffset * zz, startY - GutterOffsetBottom);
				}

				DrawLevelHeight(knotLevel, _centerX + StandWidth/2 + (LevelWidth + GutterOffset * 2));
			}

			// Width labels only for the last level; DrawLevelWidth itself draws nothing without a
			// system.
			if (_knot.Stand.Levels.Count > 0)
				DrawLevelWidth(_knot.Stand.Levels[_knot.Stand.Levels.Count - 1], _centerX);
		}

		/// <summary>
		/// Computes every size before the canvas exists: the LevelWidth1 defaults, tray sizes from
		/// the system, _resizeCoef, _knotStandLength, LevelWidth, PictureWidth and PictureHeight.
		/// The order is required. _resizeCoef must be set before the bracket height sum and
		/// LevelWidth use it, and the closing loop must run last so OriginalValue stays in model
		/// units while Value is scaled.
		/// </summary>
		private void Init()
		{
			LevelWidth1 = new Dictionary<int, Dictionary<string, LevelWidthValue>>();
			
			_knotStandLength = 400.0f;
			// Defaults when no system is given: every plain 200 wide and a picture height of 400.
			var maxLevelWidth = 200.0f;
			var picHeight = 400.0;
			
			foreach (var level in _knot.Stand.Levels)
			{
				var widths = new Dictionary<string, LevelWidthValue>();
				LevelWidth1.Add(level.Number, widths);

				foreach (var plain in level.Plains)
					widths.Add(plain.Number, new LevelWidthValue {OriginalValue = maxLevelWidth, Value = maxLevelWidth});
			}

			// Вычисление ширины лотка.
			if (_gcSystem != null)
			{
				maxLevelWidth = 0;
				double maxHeight = 400;

				// heights[0] collects plain "1" heights and heights[1] all other plains. The
				// taller stacked column sets picHeight, which is never below 400.
				var heights = new List<List<double>> {new List<double>(), new List<double>()};
				foreach (DbGcSystemPlain plain in _gcSystem.Children)
				{
					// AutoSelect runs on each system plain before its WidthSelection and
					// HeightSelection are read.
					plain.AutoSelect();

					var initialGutter = GetGutter(plain);

					double width = 0;

					// The gutter depth is used when the plain has a gutter and no width selected;
					// otherwise WidthSelection is used, even if it is 0.
					width = (initialGutter != null && plain.WidthSelection == 0)
						? initialGutter.Gutter.GutterDepth
						: plain.WidthSelection;

					Dictionary<string, LevelWidthValue> widths;
					// Only system plains that match a knot level and plain update LevelWidth1. The
					// others still count toward maxLevelWidth and the heights.
					if (LevelWidth1.TryGetValue(plain.LayerNumber, out widths))
					{
						if (widths.ContainsKey(plain.Number))
							widths[plain.Number] = new LevelWidthValue(width);
					}

					if (width > maxLevelWidth)
						maxLevelWidth = (float) width;

					// The WidthSelection test also decides between the gutter height and
					// HeightSelection.
					double PlainHeight = (initialGutter != null && plain.WidthSelection == 0)
						? initialGutter.Gutter.GutterHeight
						: plain.HeightSelection;

					if (plain.Number == "1")
						heights[0].Add(PlainHeight);
					else
						heights[1].Add(PlainHeight);
				}

				// For example, plain "1" heights of 150 and 300 sum to 450, which exceeds 400, so
				// picHeight becomes 450.
				heights.ForEach(list =>
				{
					double curPlainHeight = 0;
					list.ForEach(val => curPlainHeight += val);
					if (maxHeight < curPlainHeight)
						maxHeight = curPlainHeight;
				});

				picHeight = maxHeight;
			}

			LevelWidth = 200.0f;

			// 1 если стойка односторонняя, 2 если двухсторонняя
			int multiplayer = 2;

			if (_knot.KnotType == ScsGcStandType.ONE_SIDE)
				multiplayer = 1;

			// A stand longer than the trays need is fitted to 400; otherwise the widest tray is
			// fitted to LevelWidth 200. For example, stand 2000 with a 300 one-sided tray gives
			// 400/2000 = 0.2, and stand 500 with 600 two-sided trays gives 200/600 ≈ 0.333. A zero
			// width keeps scale 1.
			if (maxLevelWidth > 0.0)
			{
				if (_knot.Stand.Length > maxLevelWidth * multiplayer)
				{
					_resizeCoef = _knotStandLength/_knot.Stand.Length;
				}
				else
				{
					_resizeCoef = LevelWidth / maxLevelWidth; 
				}
			}
			else
			{
				_resizeCoef = 1;
			}

			// For example, 2000 * 0.2 = 400 picture units.
			_knotStandLength = _knot.Stand.Length * _resizeCoef;

			// A no-stand console or L-bracket takes the tallest level.Height plus 200 as its
			// length, without applying _resizeCoef.
			if(_knot.StandType == DbGcKnotStandType.NO)
				if (_knot.LevelType==DbGcKnotLevelType.CONSOLE ||
				    _knot.LevelType == DbGcKnotLevelType.L_BRACKET )
				{
					double knotStandLength = 0;

					foreach (var level in _knot.Stand.Levels)
					{
						if (level.Height > knotStandLength)
						{
							knotStandLength = level.Height;
						}
					}

					_knotStandLength = knotStandLength;
					_knotStandLength += 200;
				}

			// Кронштейн С со стороны стен и потолка -- У С кронштейна  должны учитываться размеры лотков и длина кронштейна
			if(_gcSystem != null && _knot.StandType == DbGcKnotStandType.NO)
			{
				// With a system, C and L brackets replace that length with the sum, over levels,
				// of the tallest scaled HeightSelection among each level's plains. At scale 1,
				// levels with plains 100 and 150, and 80, give 230.
				if (_knot.LevelType == DbGcKnotLevelType.C_BRACKET ||
				    _knot.LevelType == DbGcKnotLevelType.L_BRACKET)
				{
					_knotStandLength = 0.0d;
					foreach (var level in _knot.Stand.Levels)
					{
						double curHigh = 0;
						double curVal = 0;  
						foreach (var plain in level.Plains)
						{
							curVal = 0;
							DbGcSystemPlain systemPlain = null;
							foreach (DbGcSystemPlain plain2 in _gcSystem.Children)
							{
								if (plain2.LayerNumber == level.Number && plain2.Number == plain.Number)
								{
									systemPlain = plain2;
									break;
								}
							}

							if(systemPlain != null && systemPlain.HeightSelection!=0)
							{
								curVal = systemPlain.HeightSelection * _resizeCoef;
							}

							if(curVal > curHigh)
							{
								curHigh = curVal;
							}

						}

						_knotStandLength += curHigh;
					}	
				}
				
			}

			// For example, a 300 tray at 0.2 gives LevelWidth 60, and PictureWidth becomes 60 * 1
			// + 500 = 560.
			LevelWidth = maxLevelWidth * _resizeCoef;

			PictureWidth = LevelWidth * multiplayer + 500f;

			// Если это система лотков, то высота калибруется относительно ширины
			// В остальных случаях принимаем высоту равную высоте стойки для удобства представления.
			// Стойка не может быть выше лотков.
			if (_knot.StandType == DbGcKnotStandType.NO)
			{
				if (_knot.LevelType == DbGcKnotLevelType.C_BRACKET ||
				    _knot.LevelType == DbGcKnotLevelType.L_BRACKET ||
				    _knot.LevelType == DbGcKnotLevelType.CONSOLE)
				{
					// Without a system, the bracket picture is as tall as the stand; with one, it
					// uses the stacked gutter heights. Both add 200 plus the ceiling band.
					if (_gcSystem == null)
						picHeight = _knotStandLength;

					PictureHeight = picHeight + 200;
					PictureHeight += FloorPos;

				}
				else
				{
					// Other knots get the stand length plus a fixed 150 margin.
					PictureHeight = _knotStandLength + 150f;
				}
			}
			else
			{
				PictureHeight = _knotStandLength + 150f;
			}


			// The cramp canvas is made square so the quarter and half turns applied in DrawCramp
			// map the picture onto the same area.
			if (_knot.StandType == DbGcKnotStandType.NO && _knot.LevelType == DbGcKnotLevelType.CRAMP)
			{
				if (PictureHeight > PictureWidth)
				{
					PictureWidth = PictureHeight;
				}
				else
				{
					PictureHeight = PictureWidth;
				}
			}


			// Scales every Value by _resizeCoef and leaves OriginalValue unchanged; for example,
			// 300 at 0.2 becomes Value 60 with OriginalValue 300.
			foreach (var widths in LevelWidth1.Values)
			{
				var keyStrs = new List<string>();
				foreach (var keyStr in widths.Keys)
					keyStrs.Add(keyStr);
				for (int i = 0; i < keyStrs.Count; i++)
					widths[keyStrs[i]].Value = widths[keyStrs[i]].Value*_resizeCoef;
			}
		}

		/// <summary>
		/// Maps stand type, level type and install type, together with _knot.KnotType and
		/// StructureType, to a drawing shape. Any combination not matched here ends in UNKNOWN,
		/// which GeneratePicture turns into the placeholder.
		/// </summary>
		private StandAndLevelType GetStandAndLevelType(DbGcKnotStandType standType, DbGcKnotLevelType levelType,
			DbGcKnotInstallType installType)
		{
			switch (standType)
			{
				case DbGcKnotStandType.PERFOTAPE:
					// Perfotape is drawn only on a ceiling, without levels, and for knots that are
					// not TWO_SIDE.
					if (_knot.KnotType != ScsGcStandType.TWO_SIDE && levelType == DbGcKnotLevelType.NO &&
					    installType == DbGcKnotInstallType.CEIL)
						// для перфосистемы создаем
						return StandAndLevelType.PERFOTAPE;

					break;

				case DbGcKnotStandType.POST:
					// A ground post with crossbars is drawn as a support stand.
					if (installType == DbGcKnotInstallType.GROUND && levelType == DbGcKnotLevelType.CROSSBAR)
						// крестовинная стойка на пол
						return StandAndLevelType.SUPPORT_CROSSBAR;

					switch (levelType)
					{
						// A console on a TWO-structure post matches no case and ends as UNKNOWN.
						case DbGcKnotLevelType.CONSOLE when _knot.StructureType != DbGcKnotStandStructureType.TWO:
							// консольная стойка 
							return StandAndLevelType.POST_CONSOLE;

						case DbGcKnotLevelType.PROFILE:
							// профильная стойка
							return StandAndLevelType.POST_PROFILE;
					}

					break;

				case DbGcKnotStandType.STUD:
					// Studs exist only hanging from a ceiling.
					if (installType != DbGcKnotInstallType.CEIL)
						return StandAndLevelType.UNKNOWN;

					// Inside this branch, profile and crossbar need a knot that is not TWO_SIDE,
					// while a bare stud only needs the outer condition.
					if (_knot.KnotType != ScsGcStandType.TWO_SIDE ||
						_knot.StructureType != DbGcKnotStandStructureType.TWO)
					{
						switch (levelType)
						{
							case DbGcKnotLevelType.PROFILE when _knot.KnotType != ScsGcStandType.TWO_SIDE:
								return StandAndLevelType.STUD_PROFILE;

							case DbGcKnotLevelType.CROSSBAR when _knot.KnotType != ScsGcStandType.TWO_SIDE:
								return StandAndLevelType.STUD_CROSSBAR;

							case DbGcKnotLevelType.NO:
								return StandAndLevelType.STUD;
						}
					}

					break;

				case DbGcKnotStandType.SUPPORT:
				{
					// Support stands are recognised only on the ground for one-sided knots.
					if (installType == DbGcKnotInstallType.GROUND && _knot.KnotType == ScsGcStandType.ONE_SIDE)
						switch (levelType)
						{
							case DbGcKnotLevelType.PROFILE:
								// Опорная стойка - профиль
								return StandAndLevelType.SUPPORT_PROFILE;

							case DbGcKnotLevelType.CROSSBAR:
								// Опорная стойка с полкой-кроватью (стойка крестовинная)
								return StandAndLevelType.SUPPORT_CROSSBAR;
						}
					break;
				}

				case DbGcKnotStandType.PROFILE:

					switch (levelType)
					{
						case DbGcKnotLevelType.CONSOLE when _knot.StructureType != DbGcKnotStandStructureType.TWO:
							// Профиль - консоль
							return StandAndLevelType.PROFILE_CONSOLE;

						case DbGcKnotLevelType.PROFILE:
							// Профиль - профиль.
							return StandAndLevelType.PROFILE_PROFILE;
					}

					break;

				case DbGcKnotStandType.NO:

					switch (levelType)
					{
						// Cramps are excluded for two-sided knots.
						case DbGcKnotLevelType.CRAMP when _knot.KnotType != ScsGcStandType.TWO_SIDE:
							return StandAndLevelType.CRAMP;

						case DbGcKnotLevelType.CONSOLE when installType == DbGcKnotInstallType.WALL &&
															_knot.KnotType != ScsGcStandType.TWO_SIDE:
							return StandAndLevelType.CONSOLE;

						case DbGcKnotLevelType.C_BRACKET:
						{
							// C brackets are drawn only on a ceiling.
							if (installType == DbGcKnotInstallType.CEIL)
							{
								return StandAndLevelType.C_BRACKET;
							}

							return StandAndLevelType.UNKNOWN;
						}
						
						case DbGcKnotLevelType.L_BRACKET:
						{
							if (_knot.KnotType != ScsGcStandType.TWO_SIDE)
							{
								if (installType == DbGcKnotInstallType.WALL)
								{
									return StandAndLevelType.L_BRACKET;
								}

								return StandAndLevelType.UNKNOWN;
							}

							// A two-sided L bracket breaks out and ends as UNKNOWN.
							break;
						}

						case DbGcKnotLevelType.NO:
							return StandAndLevelType.NONE;
					}

					break;
			}

			// Тип отображаемого элемента не определен.
			return StandAndLevelType.UNKNOWN;
		}

		// изображение-заглушка (перечеркнутый прямоугольник)
		public static void DrawEmpty(IDrawContext drawContext)
		{
			if (drawContext == null)
				return;

			// A fixed 400 square canvas. The frame and diagonals end at 399 so they stay inside
			// the bitmap.
			int width = 400;
			int height = 400;

			drawContext.InitNew(width, height);

			drawContext.DrawRectangle(DrawPens.Black, 0d, 0d, width - 1, height - 1);
			drawContext.DrawLine(DrawPens.Black, 0d, 0d, width - 1, height - 1);
			drawContext.DrawLine(DrawPens.Black, 0d, height - 1, width - 1, 0d);
		}

		/// <summary>
		/// Top of the stand in picture coordinates (the bottom is _floorY + _knotStandLength) and
		/// the horizontal reference line, both set by DrawInstallType. DrawConsole moves _centerX
		/// to the wall.
		/// </summary>
		private double _floorY;
		private double _centerX;

		/// <summary>
		/// Draws a support stand: a vertical post centred on _centerX and, per plain, a profile
		/// rectangle centred on the post with its gutter on top. Each level gets an elevation mark,
		/// and the last level gets width labels. A base plate with two bolts closes the drawing.
		/// </summary>
		private void DrawSupportProfile()
		{
			// The post spans the full stand height, from _floorY down.
			_drawContext.DrawRectangle(PenBlack3, _centerX - StandWidth / 2, _floorY, StandWidth, _knotStandLength);

			foreach (var level in _knot.Stand.Levels)
			{
				foreach (var plain in level.Plains)
				{
					var x = _centerX - LevelWidth1[level.Number][plain.Number].Value / 2.0;
					var y =  (float) (_knotStandLength + _floorY - level.Height * _resizeCoef);

					_drawContext.DrawRectangle(PenBlack3, x, y, LevelWidth1[level.Number][plain.Number].Value, ProfileWidth);

					DrawGutter(level, plain, x, y - GutterOffsetBottom);
				}

				DrawLevelHeight(level, _centerX + LevelWidth);
			}

			if (_knot.Stand.Levels.Count > 0)
				DrawLevelWidth(_knot.Stand.Levels[_knot.Stand.Levels.Count - 1], _centerX);

			// The base plate is StandWidth/3 tall and 4*StandWidth wide, sitting on the floor
			// line.
			var y2 = _knotStandLength + _floorY - StandWidth / 3;

			var r = new RectangleF((float) (_centerX - StandWidth * 2), (float) y2, (float) (StandWidth * 4),
				(float) (StandWidth / 3));

			_drawContext.FillRectangle(_drawContext.Brushes.Window, r);
			_drawContext.DrawRectangle(PenBlack3, r.X, r.Y, r.Width, r.Height);

			// At StandWidth 25 the first bolt spans about -40.6 to -28.1 from the centre. Moving
			// it 2.75*StandWidth puts the second bolt at 28.1 to 40.6, mirroring it.
			r = new RectangleF((float) (_centerX - StandWidth - StandWidth * 0.75 + StandWidth / 8), 
				(float) (y2 - StandWidth / 4), 
				(float) (StandWidth / 2), 
				(float) (StandWidth / 4));

			_drawContext.FillRectangle(_drawContext.Brushes.Black, r);

			r.X += (float) (StandWidth * 2.75);
			_drawContext.FillRectangle(_drawContext.Brushes.Black, r);
		}

		/// <summary>
		/// A stud with profiles or crossbars: the same drawing as a bare stud, plus the shelves.
		/// </summary>
		private void DrawStudProfile()
		{
			DrawStudProfile(true);
		}

		/// <summary>
		/// Draws hanging studs in two passes. The first draws each rod with a top nut and one nut
		/// per level. The second draws the profiles, gutters, hanger hooks, width labels and
		/// elevation marks. hasPlain is false for a bare stud, which then shows gutters hanging
		/// directly.
		/// </summary>
		private void DrawStudProfile(bool hasPlain)
		{
			double distance = 0;
			int count = 1;

			// TWO puts two studs one tray width plus clearances plus a stud apart; BACK_TO_BACK
			// puts them two stud widths apart; otherwise there is a single stud.
			if (_knot.StructureType == DbGcKnotStandStructureType.TWO)
			{
				distance = LevelWidth + StudWidth + GutterOffset * 2;
				count = 2;
			}

			if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
			{
				distance = StudWidth * 2;
				count = 2;
			}

			// startX is the left stud, so the studs sit symmetrically around _centerX.
			var startX = _centerX - distance * 0.5;
			for (var i = 0; i < count; i++)
			{
				// A hatched rod with a narrower outline inside gives the threaded-rod look.
				using (var brush = _drawContext.CreateDrawHatchBrush(HatchStyle.Horizontal, CwColors.Black, GalvaRio.Utils.SystemColors.WindowColor))
				_drawContext.FillRectangle(brush, startX + distance*i - StudWidth*0.5, _floorY, StudWidth, _knotStandLength);
				_drawContext.DrawRectangle(PenBlack1, startX + distance * i - StudWidth * 0.25, _floorY, StudWidth * 0.5, _knotStandLength);

				// The top nut, twice the stud width, sits at the ceiling line.
				RectangleF rect = new RectangleF((float) (startX + distance*i - StudWidth), (float) _floorY, (float) (StudWidth*2),
					(float) StudWidth);
				_drawContext.FillRectangle(_drawContext.Brushes.Black, rect);
				_drawContext.DrawRectangle(PenBlack1, rect.X, rect.Y, rect.Width, rect.Height);


				foreach (var level in _knot.Stand.Levels)
				{
					float startY = (float) (_knotStandLength + _floorY - level.Height * _resizeCoef);

					// With a profile, the nut sits just below the profile of that level.
					var plainHeight = ProfileWidth;

					// Without a profile on a TWO knot, the nut rises by half the gutter height
					// plus one stud width for each plain with a gutter, up to where the hanger
					// hooks attach.
					if (!hasPlain)
					{
						plainHeight = 0;

						if (_knot.StructureType == DbGcKnotStandStructureType.TWO)
						{
							foreach (var knotPlain in level.Plains)
							{
								if (_gcSystem == null)
									continue;
								DbGcSystemPlain systemPlain = null;
								foreach (DbGcSystemPlain plain in _gcSystem.Children)
								{
									if (level.Number == plain.LayerNumber && plain.Number == knotPlain.Number)
									{
										systemPlain = plain;
										break;
									}
								}

								if (systemPlain == null)
									continue;
								DbGcSystemGutter gutter = systemPlain.GetChild<DbGcSystemGutter>();
								if (gutter == null || gutter.Gutter == null)
									continue;

								plainHeight -= (float) (gutter.Gutter.GutterHeight * _resizeCoef) / 2f +
											   StudWidth;
							}
						}
					}

					rect = new RectangleF((float)(startX + distance*i - StudWidth), startY + (float)plainHeight, (float)(StudWidth*2),
						(float)StudWidth);

					_drawContext.FillRectangle(_drawContext.Brushes.Black, rect);
					_drawContext.DrawRectangle(PenBlack1, rect.X, rect.Y, rect.Width, rect.Height);
				}
			}


			// Second pass: profile, gutter and labels per plain.
			foreach (var level in _knot.Stand.Levels)
			{
				foreach (var plain in level.Plains)
				{
					startX = 0;

					double levelWidth = 0;

					// Twin studs span the common LevelWidth plus clearances, while a single stud
					// uses the plain's own scaled width.
					if (_knot.StructureType == DbGcKnotStandStructureType.TWO ||
					    _knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
						levelWidth = LevelWidth + GutterOffset * 2;
					else
					{
						levelWidth = LevelWidth1[level.Number][plain.Number].Value;
					}

					startX = _centerX - levelWidth / 2.0;
					float startY = (float) (_knotStandLength + _floorY - level.Height * _resizeCoef);

					// The profile overhangs by 2*StudWidth on each side so it reaches past the
					// studs. The white fill hides the rod lines behind it.
					if (hasPlain && LevelWidth1[level.Number][plain.Number].Value != 0)
					{
						var rect = new RectangleF((float) (startX - StudWidth * 2), startY, (float) (levelWidth + StudWidth * 4),
							(float) ProfileWidth);
						_drawContext.FillRectangle(_drawContext.Brushes.White, rect);
						_drawContext.DrawRectangle(new DrawPen(CwColors.Black, 3), rect.X, rect.Y, rect.Width, rect.Height);
					}

					if (_gcSystem != null)
					{
						DbGcSystemPlain systemPlain = null;
						foreach (DbGcSystemPlain plain2 in _gcSystem.Children)
						{
							if (level.Number == plain2.LayerNumber && plain2.Number == plain.Number)
							{
								systemPlain = plain2;
								break;
							}
						}

						if (systemPlain != null)
						{
							DbGcSystemGutter gutter = systemPlain.GetChild<DbGcSystemGutter>();
							if (gutter != null && gutter.Gutter != null)
							{
								double depth = gutter.Gutter.GutterDepth * _resizeCoef;
								// The gutter is centred on the level width.
								double sX = startX + levelWidth / 2.0 - depth / 2.0;
								double y = startY - GutterOffsetBottom;

								// Without a profile, the gutter bottom sits on the level line
								// instead of above a profile.
								if (!hasPlain)
								{
									// На трубе
									y = startY;
								}

								DrawGutter(level, plain, sX, y);


								// Twin studs without a profile get two L-shaped hooks from the
								// studs in to mid-gutter height, holding the gutter from each
								// side.
								if (_knot.StructureType == DbGcKnotStandStructureType.TWO && !hasPlain)
								{
									DrawPen pen = new DrawPen(CwColors.Black, 2);

									List<PointF> pts = new List<PointF>
									{
										new PointF((float) (startX + levelWidth + StudWidth * 2),
											(float) (y - gutter.Gutter.GutterHeight * _resizeCoef / 2d - StudWidth)),
										new PointF((float) (startX + levelWidth - GutterOffset * 3 / 4d),
											(float) (y - gutter.Gutter.GutterHeight * _resizeCoef / 2d - StudWidth)),
										new PointF((float) (startX + levelWidth - GutterOffset * 3 / 4d),
											(float) (y - gutter.Gutter.GutterHeight * _resizeCoef / 2d + GutterOffset * 3 / 4d))
									};
									_drawContext.DrawLines(pen, pts.ToArray());

									List<PointF> pts2 = new List<PointF>
									{
										new PointF((float) (startX + GutterOffset * 3d / 4d),
											(float) (y - gutter.Gutter.GutterHeight * _resizeCoef / 2d - StudWidth)),
										new PointF((float) (startX + GutterOffset * 3d / 4d),
											(float) (y - gutter.Gutter.GutterHeight * _resizeCoef / 2d + GutterOffset * 3 / 4d))
									};
									pts2.Add(new PointF((float) (startX - StudWidth * 2),
										(float) (y - gutter.Gutter.GutterHeight * _resizeCoef / 2d - StudWidth)));
									_drawContext.DrawLines(pen, pts2.ToArray());
								}


								// Only the last level gets a width label.
								if (_knot.Stand.Levels.IndexOf(level) == _knot.Stand.Levels.Count - 1)
								{
									double oldVal = LevelWidth1[level.Number][plain.Number].OriginalValue;
									var s = oldVal.ToString();
									var val = LevelWidth1[level.Number][plain.Number].Value;
									DrawPlainWidth(s, level, plain, _centerX - val / 2, _knotStandLength + _floorY, val, oldVal);
								}
							}
						}
					}
				}

				DrawLevelHeight(level, _centerX + LevelWidth);
			}
		}

		private void DrawStud()
		{
			DrawStudProfile(false);
		}

		/// <summary>
		/// Draws a mounting plate with two bolts at the stand end. It sits at the top for CEIL and
		/// at the bottom for GROUND; other install types get nothing. The plate is StandWidth/2
		/// tall. localOffset places the bolts just below the plate on a ceiling (one plate height)
		/// and on top of it on the ground (one bolt height up).
		/// </summary>
		private void DrawPostHeel(double startX, double length)
		{
			if (_knot.InstallType != DbGcKnotInstallType.GROUND && _knot.InstallType != DbGcKnotInstallType.CEIL)
				return;

			double startY = 0;
			double localOffset = 1;

			if (_knot.InstallType == DbGcKnotInstallType.CEIL)
			{
				startY = _floorY;
				localOffset = StandWidth / 2;
			}
			else
			{
				startY = _knotStandLength + _floorY - StandWidth / 2;
				localOffset = -StandWidth / 4;
			}

			RectangleF rect = new RectangleF((float) startX, (float) startY, (float) length, (float) (StandWidth / 2));

			_drawContext.FillRectangle(_drawContext.Brushes.Window, rect);
			_drawContext.DrawRectangle(PenBlack3, rect.X, rect.Y, rect.Width, rect.Height);

			rect = new RectangleF((float) (startX + StandWidth / 8), (float) (startY + localOffset), (float) (StandWidth / 2),
				(float) (StandWidth / 4));

			_drawContext.FillRectangle(_drawContext.Brushes.Black, rect);
			// Moves the bolt so it ends StandWidth/8 before the plate's right edge, mirroring the
			// first bolt's inset.
			rect.X += (float) (length - StandWidth / 8 * 2 - StandWidth / 2);
			_drawContext.FillRectangle(_drawContext.Brushes.Black, rect);
		}

		/// <summary>
		/// Draws the posts. TWO gives two posts one tray plus clearances plus one post width apart.
		/// BACK_TO_BACK gives two touching posts from _centerX - StandWidth to _centerX +
		/// StandWidth, sharing one 5*StandWidth heel centred on them. Otherwise there is a single
		/// post with a 4*StandWidth heel.
		/// </summary>
		private void DrawPost()
		{
			double distance = 0;
			int count = 1;

			if (_knot.StructureType == DbGcKnotStandStructureType.TWO)
			{
				distance = LevelWidth + GutterOffset * 2 + StandWidth;
				count = 2;
			}

			if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
			{
				distance = StandWidth;
				count = 2;
			}

			var startX = _centerX - distance * 0.5;
			for (var i = 0; i < count; i++)
			{
				_drawContext.DrawRectangle(PenBlack3, startX + distance*i - StandWidth/2, _floorY,
					StandWidth, _knotStandLength);

				if (_knot.StructureType != DbGcKnotStandStructureType.BACK_TO_BACK)
					DrawPostHeel(startX + distance*i - StandWidth*2, StandWidth*4);
			}

			if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
				DrawPostHeel(startX - StandWidth * 2, StandWidth * 5);
		}

		/// <summary>
		/// Draws the posts and then, per plain, a console or profile, its gutter, the last level's
		/// width labels and an elevation mark per level. Plain "2" or a lone plain extends right
		/// from the post edge. Other plains on a shared level move left past the post and extend
		/// left.
		/// </summary>
		private void DrawPostProfileOrConsole()
		{
			DrawPost();

			foreach (var knotLevel in _knot.Stand.Levels)
			{
				foreach (var plain in knotLevel.Plains)
				{
					var startX = _centerX + StandWidth/2;
					// Back-to-back posts are twice as wide, so the start moves out another half
					// width.
					if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
						startX += StandWidth/2;
					var startY = (float) (_knotStandLength + _floorY - knotLevel.Height * _resizeCoef);

					var widthX = startX;

					// Scaled tray width plus clearance on both sides.
					var levelWidth = LevelWidth1[knotLevel.Number][plain.Number].Value + GutterOffset * 2;
					// Для ступенчатой стойки (2 консоли)
					int consoleOrient = 1;

					if (knotLevel.Plains.Count > 1)
					{
						if (plain.Number == "2")
						{
							consoleOrient = 1;
						}
						else
						{
							// Консоль левая.
							if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
							{
								startX -= (StandWidth*2);
							}
							else
							{
								startX -= StandWidth;
							}

							// For a left plain, widthX is the far left end; DrawConsoleOrProfile
							// moves consoles back to the post side.
							widthX = (startX - (LevelWidth1[knotLevel.Number][plain.Number].Value + GutterOffset*2));
							consoleOrient = -1;
						}
					}

					// TWO structures centre the shelf between the two posts.
					if (_knot.StructureType == DbGcKnotStandStructureType.TWO)
						widthX = _centerX - levelWidth/2;

					DrawConsoleOrProfile(widthX, levelWidth, startY, consoleOrient);

					
					var gutter = GetGutter(knotLevel, plain);
					if (gutter != null)
					{
						var gStartX = startX + GutterOffset*consoleOrient;
						if (_knot.StructureType == DbGcKnotStandStructureType.BACK_TO_BACK)
							gStartX += StandWidth*consoleOrient;
						// TWO centres the gutter on _centerX, replacing the side-based start.
						if (_knot.StructureType == DbGcKnotStandStructureType.TWO)
							gStartX = (float)(_centerX  - gutter.Gutter.GutterDepth *_resizeCoef / 2.0);
						
						DrawGutter(knotLevel, plain, gStartX, startY - GutterOffsetBottom);
					}

					// Only the last level gets a width label, measured from the post side, or from
					// the shelf's left end for TWO.
					if (_knot.Stand.Levels.IndexOf(knotLevel) == _knot.Stand.Levels.Count - 1)
					{
						var s = LevelWidth1[knotLevel.Number][plain.Number].OriginalValue.ToString();
						var oldVal = LevelWidth1[knotLevel.Number][plain.Number].Value + GutterOffset*2f;
						var x = startX;

						if (_knot.StructureType == DbGcKnotStandStructureType.TWO)
						{
							x = widthX;
						}

						DrawPlainWidth(s, knotLevel, plain, x, _knotStandLength + _floorY, oldVal,
							LevelWidth1[knotLevel.Number][plain.Number].OriginalValue);
					}
				}


				// The elevation mark goes just beyond the widest tray.
				DrawLevelHeight(knotLevel, _centerX + StandWidth/2 + (LevelWidth + GutterOffset*2f));
			}
		}

		/// <summary>
		/// Draws a level support at startX. A PROFILE is a ProfileWidth-tall rectangle from startX.
		/// A CONSOLE is a tapered polygon growing from its post side in the consoleOrient
		/// direction.
		/// </summary>
		private void DrawConsoleOrProfile(double startX, double levelWidth, double startY, int consoleOrient)
		{
			// Если на стойке лежит профиль
			if (_knot.LevelType == DbGcKnotLevelType.PROFILE)
			{
				_drawContext.DrawRectangle(PenBlack3, (float) startX, (float) startY, (float) levelWidth, (float) ProfileWidth);
			}

			// Если это консольная стойка
			if (_knot.LevelType == DbGcKnotLevelType.CONSOLE)
			{
				// For left consoles, startX arrives as the far left end. Adding levelWidth returns
				// to the post side; for example, a post at 300 and width 240 give 60 + 240 = 300,
				// and the console then runs to 60.
				if (consoleOrient < 0)
				{
					startX += levelWidth;
				}

				var points = new List<PointF>
				{
					new PointF((float) startX, (float) startY),
					new PointF((float) (startX + levelWidth * consoleOrient), (float) startY),
					new PointF((float) (startX + levelWidth * consoleOrient), (float) (startY + ConsoleForPostWidth * 0.4)),
					new PointF((float) (startX), (float) (startY + ConsoleForPostWidth))
				};
				_drawContext.DrawPolygon(PenBlack3, points.ToArray());
			}
		}

		/// <summary>
		/// Labels the widths of one level's plains, and only when a system exists. startX carries
		/// over between plains, so the half-stand shifts accumulate: a plain "1" followed by plain
		/// "2" moves left by 12.5 and then back at scale 1.
		/// </summary>
		private void DrawLevelWidth(DbGcKnotLevel level, double startX)
		{
			if (_gcSystem == null)
				return;

			var startY = _knotStandLength + _floorY;

			foreach (var knotPlain in level.Plains)
			{
				var s = LevelWidth1[level.Number][knotPlain.Number].OriginalValue.ToString();

				var length = LevelWidth1[level.Number][knotPlain.Number].Value + GutterOffset * 2;

				if (level.Plains.Count > 1)
				{
					if (knotPlain.Number == "2")
					{
						startX += StandWidth / 2f;
					}
					else
					{
						startX -= StandWidth / 2;
					}
				}
				else
				{
					startX += StandWidth / 2f;
				}

				DrawPlainWidth(s, level, knotPlain, startX, startY, length,
					LevelWidth1[level.Number][knotPlain.Number].OriginalValue);
			}
		}

		/// <summary>
		/// Draws a horizontal width dimension below startY and always records a PLAIN_BOTTOM
		/// dimension, whether or not it is drawn. m is -1 for plains other than "2" on a shared
		/// level, so those dimensions run leftward and are recorded with a negative length.
		/// </summary>
		private void DrawPlainWidth(string str, DbGcKnotLevel level, DbGcKnotPlain knotPlain, double startX, double startY,
			double length, double value)
		{
			int m = 1;
			if (level.Plains.Count > 1)
			{
				if (knotPlain.Number == "2")
				{
					m = 1;
				}
				else
				{
					m = -1;
				}
			}
			else m = 1;


			// Labels use the system default font family at size 20.
			var fontFamily = SystemFonts.DefaultFont.FontFamily.Name;
			var fontSize = 20;


			var rect = _drawContext.MeasureString(str, fontFamily, fontSize);

			if (_options.DrawDimensions)
			{
				// The line drops 1.7 text heights below startY. The recorded dimension uses this
				// shifted y only when dimensions are drawn.
				startY += rect.Height * 1.7f;
				// Линия размера
				_drawContext.DrawLine(DrawPens.Black, (float) startX, (float) startY, (float) (startX + length * m),
					(float) startY);

				// Опорные линии для размера
				float degrees = (float)((15.0 / 180.0) * Math.PI);
				// The arrow lines are 12.5 long at 15 degrees, about 12.07 along the line and 3.24
				// across.
				float x1 = (float)(12.5 * Math.Cos(degrees));
				float y1 = (float)(12.5 * Math.Sin(degrees));

				_drawContext.DrawLine(DrawPens.Black, (float) startX, (float) startY, (float) (startX + x1 * m),
					(float) (startY + y1));
				_drawContext.DrawLine(DrawPens.Black, (float) startX, (float) startY, (float) (startX + x1 * m),
					(float) (startY - y1));
				_drawContext.DrawLine(DrawPens.Black, (float) (startX + length * m), (float) startY, (float) (startX + length * m - x1 * m),
					(float) (startY + y1));
				_drawContext.DrawLine(DrawPens.Black, (float) (startX + length * m), (float) startY, (float) (startX + length * m - x1 * m),
					(float) (startY - y1));

				// End ticks are 20 tall, centred on the dimension line.
				_drawContext.DrawLine(DrawPens.Black, (float) startX, (float) (startY - 10), (float) startX, (float) (startY + 10));
				_drawContext.DrawLine(DrawPens.Black, (float) (startX + length * m), (float) (startY - 10), (float) (startX + length * m),
					(float) (startY + 10));

				// The text is centred over the line and sits 1.1 text heights above it.
				_drawContext.DrawString(str, fontFamily, fontSize, _drawContext.Brushes.Black,
					new PointF((float)(startX + length / 2f * m - rect.Width / 2), (float)(startY - rect.Height * 1.1f)));
			}

			_dimensions.Add(CreatePlainWidthDimension(startX, startY, length * m, str, value));
		}

		/// <summary>
		/// Draws the elevation mark for the stand top near the picture's right edge. It records two
		/// ELEVATION_DIMENSIONS: the top at standLength/_resizeCoef + BaseLevel, and the bottom at
		/// BaseLevel.
		/// </summary>
		private void DrawFloorHeight(double standLength)
		{
			var x = PictureWidth;
			var y = _floorY;

			// Scaled length back in model units plus the base level; for example, 400 / 0.2 + 0 =
			// 2000.
			var height = standLength / _resizeCoef + _options.BaseLevel;

			// Thousandths with three decimals in the invariant culture, so 2000 becomes "2.000"; a
			// "+" is added for non-negative values.
			var str0 = (height/1000).ToString("F3", CultureInfo.InvariantCulture);
			var level = _options.BaseLevel;
			var levelStr = (level / 1000f).ToString("F3", CultureInfo.InvariantCulture);
			
			var fontFamily = SystemFonts.DefaultFont.FontFamily.Name;
			var fontSize = 20;
			// This sign test uses _knot.Stand.Length plus BaseLevel.
			if (_knot.Stand.Length + _options.BaseLevel >= 0)
				str0 = string.Format("+{0}", str0);
			if (_options.BaseLevel >= 0)
				levelStr = string.Format("+{0}", levelStr);

			var rect = _drawContext.MeasureString( str0, fontFamily, fontSize);
			// The leader line and text sit 1.75 text heights below the stand top and 1.2 text
			// widths in from the right edge.
			y += rect.Height*1.75f;

			x -= rect.Width*1.2f;

			if (_options.DrawDimensions)
			{
				var pen = new DrawPen(CwColors.Black, 1f);

				_drawContext.DrawLine(pen, x, y, x + rect.Width, y);
				_drawContext.DrawLine(pen, x, y, x, _floorY);

				// Опорные линии для размера
				float degrees = (float)((45.0 / 180.0) * Math.PI);
				float x1 = (float)(12.5 * Math.Cos(degrees));
				float y1 = (float)(12.5 * Math.Sin(degrees));

				_drawContext.DrawLine(pen, x, _floorY, (float) (x + x1), (float)(_floorY + y1));
				_drawContext.DrawLine(pen, x, _floorY, (float) (x - x1), (float)(_floorY + y1));

				_drawContext.DrawString(str0, fontFamily, fontSize, _drawContext.Brushes.Black,
					new PointF((float) x, (float) (y - rect.Height * 1.1f)));
			}

			// Both marks are recorded at _centerX, the first at the stand top and the second at
			// its bottom.
			_dimensions.Add(CreateLevelHeightDimension(height, str0, _centerX, _floorY, true));
			_dimensions.Add(CreateLevelHeightDimension(level, levelStr, _centerX, _floorY + standLength, true));
		}

		/// <summary>
		/// Records a STAND dimension and, when dimensions are drawn, draws a vertical dimension
		/// line at startX from _floorY over height, with ±10 ticks, 15-degree arrows and rotated
		/// text. left puts the text on the left side of the line.
		/// </summary>
		private void DrawStandHeight(double height, double startX, double startY, bool left)
		{
			// Model length as text in the current culture; for example, 400 at 0.2 becomes "2000".
			var str = (height/_resizeCoef).ToString();

			// Recorded at _centerX rather than at startX, where the line is drawn.
			_dimensions.Add(CreateStandDimension(_knotStandLength, _centerX, _floorY, str));

			if (_options.DrawDimensions)
			{
				_drawContext.DrawLine(PenBlack1, startX, _floorY, startX, _floorY + height);

				_drawContext.DrawLine(PenBlack1, startX - 10, _floorY, startX + 10, _floorY);
				_drawContext.DrawLine(PenBlack1, startX - 10, _floorY + height, startX + 10, _floorY + height);

				// Линии стрелочки
				var degrees = (float) (15/180.0*Math.PI);
				var a = (float) (25*Math.Sin(degrees));
				var b = (float) (25*Math.Cos(degrees));


				_drawContext.DrawLine(PenBlack1, startX, startY, startX + a, startY + b);
				_drawContext.DrawLine(PenBlack1, startX, startY, startX - a, startY + b);

				_drawContext.DrawLine(PenBlack1, startX, startY + height, startX + a, startY + height - b);
				_drawContext.DrawLine(PenBlack1, startX, startY + height, startX - a, startY + height - b);

				var y = startY + height/2;

				var fontFamily = SystemFonts.DefaultFont.FontFamily.Name;
				var fontSize = 20;
				var rect = _drawContext.MeasureString(str, fontFamily, fontSize);

				var x = startX;

				// Shifts the text one full width left so it ends at the line.
				if (left)
					x = (float) startX - rect.Width;

				_drawContext.DrawString(str, fontFamily, fontSize, _drawContext.Brushes.Black, new PointF((float) x, (float) y),
					90.0, PointF.Empty);
			}
		}

		private void DrawLevelHeight(DbGcKnotLevel level, double x)
		{
			DrawLevelHeight(level, null, x);
		}

		/// <summary>
		/// Draws an elevation mark at a level height and records it as a LEVEL dimension. The
		/// height comes from the system plain when one is given, otherwise from level.Height.
		/// </summary>
		private void DrawLevelHeight(DbGcKnotLevel level, DbGcSystemPlain gcSystemPlain, double x)
		{
			double height = GetLevelHeight(level, gcSystemPlain);
			// The height is measured up from the stand bottom in picture units.
			var y = (float)(_knotStandLength + _floorY - height * _resizeCoef);
			// For example, height 1500 with BaseLevel 100 gives "+1.600".
			var str = ((height + _options.BaseLevel) / 1000.0d).ToString("F3", CultureInfo.InvariantCulture);

			if (height + _options.BaseLevel >= 0)
				str = string.Format("+{0}", str);

			var fontFamily = SystemFonts.DefaultFont.FontFamily.Name;
			var fontSize = 20;
			var rect = _drawContext.MeasureString(str, fontFamily, fontSize);

			// The mark starts 10 right of x: a 100-long base line, a 25-high leader at its middle
			// with 45-degree arrows of about 8.84 each way, and a shelf line under the text.
			var startX = x + 10;

			if (_options.DrawDimensions)
			{
				_drawContext.DrawLine(PenBlack1, startX, y, startX + 100, y);
				_drawContext.DrawLine(PenBlack1, startX + 50, y, startX + 50, y - 25);

				// Опорные линии для размера
				var degrees = (float) (45/180.0*Math.PI);
				var a = (float) (12.5*Math.Sin(degrees));
				var b = (float) (12.5*Math.Cos(degrees));

				_drawContext.DrawLine(PenBlack1, startX + 50, y, startX + 50 + b, y - a);
				_drawContext.DrawLine(PenBlack1, startX + 50, y, startX + 50 - b, y - a);
				_drawContext.DrawLine(PenBlack1, startX + 50, y - 25, startX + 50 + rect.Width, y - 25);

				_drawContext.DrawString(str, fontFamily, fontSize, _drawContext.Brushes.Black,
					new PointF((float) (startX + 50), y - 25 - rect.Height * 1.1f));
			}

			// The dimension is recorded at x and the level's y, not at the shifted drawing start.
			_dimensions.Add(CreateLevelHeightDimension(height + _options.BaseLevel, str, x, y));
		}

		/// <summary>
		/// A supplied system plain takes priority over the knot level's own height.
		/// </summary>
		private double GetLevelHeight(DbGcKnotLevel level, DbGcSystemPlain gcSystemPlain)
		{
			if (gcSystemPlain != null)
				return gcSystemPlain.LevelHeight;
			return level.Height;
		}

		/// <summary>
		/// Returns the gutter of the system plain that matches this level and plain. It returns
		/// null when there is no system, no match, no gutter child or no Gutter data, so a non-null
		/// result always has Gutter set.
		/// </summary>
		private DbGcSystemGutter GetGutter(DbGcKnotLevel level, DbGcKnotPlain knotPlain)
		{
			var systemPlain = GetSysPlain(level, knotPlain);

			return GetGutter(systemPlain);
		}

		private DbGcSystemGutter GetGutter(DbGcSystemPlain sysPlain)
		{
			if (sysPlain == null)
				return null;

			var gutter = sysPlain.GetChild<DbGcSystemGutter>();
			if (gutter == null || gutter.Gutter == null)
				return null;

			return gutter;
		}

		/// <summary>
		/// Linear search for the first system plain whose LayerNumber equals the level Number and
		/// whose Number matches the plain. Returns null without a system.
		/// </summary>
		private DbGcSystemPlain GetSysPlain(DbGcKnotLevel level, DbGcKnotPlain knotPlain)
		{
			if (_gcSystem == null)
				return null;
			DbGcSystemPlain systemPlain = null;
			foreach (DbGcSystemPlain plain in _gcSystem.Children)
			{
				if (level.Number == plain.LayerNumber && plain.Number == knotPlain.Number)
				{
					systemPlain = plain;
					break;
				}
			}

			if (systemPlain == null)
				return null;
			return systemPlain;
		}

		/// <summary>
		/// Draws nothing when the knot plain has no matching system plain.
		/// </summary>
		private void DrawGutter(DbGcKnotLevel level, DbGcKnotPlain knotPlain, double startX, double startY)
		{
			var systemPlain = GetSysPlain(level, knotPlain);

			if (systemPlain == null)
				return;
			DrawGutter(systemPlain, startX, startY);
		}

		/// <summary>
		/// Draws a gutter whose bottom-left corner is at (startX, startY), plus its cover,
		/// partitions and label. depth, from GutterHeight, is the vertical size and height, from
		/// GutterDepth, the horizontal one. Unknown gutter types throw ArgumentOutOfRangeException.
		/// </summary>
		private void DrawGutter(DbGcSystemPlain sysPlain, double startX, double startY)
		{
			var systemGutter = GetGutter(sysPlain);
			if (systemGutter == null)
				return;

			// Gutter sizes in picture units.
			double depth = systemGutter.Gutter.GutterHeight * _resizeCoef;
			double height = systemGutter.Gutter.GutterDepth * _resizeCoef;

			// Костыли, добавляем сдвиг на высоту желоба( у первого уровня)

			var plainCount = 0;

			foreach(var plain in _gcSystem.Plains)
			{
				if(plain.LayerNumber == sysPlain.LayerNumber)
				{
					plainCount++;
				}
			}

			// For example, with two plains on the layer, plain "1" moves left by its own
			// horizontal size, so the x passed in becomes its right edge.
			if (plainCount>1 && sysPlain.Number == "1")
			{
				startX -= height;
			}

			

			// Open U outline: top-left, bottom-left, bottom-right, top-right. The branches and the
			// cover index these four points.
			List<PointF> pts = new List<PointF>
			{
				new PointF((float) startX, (float) (startY - depth)),
				new PointF((float) startX, (float) (startY)),
				new PointF((float) (startX + height), (float) (startY)),
				new PointF((float) (startX + height), (float) (startY - depth))
			};

			// Solid or unknown gutters draw the U with a solid pen, perforated ones with a custom
			// dash pattern, wire gutters as a mesh with crossing-wire circles, and ladder gutters
			// as rails plus a rung.
			switch (systemGutter.Gutter.GutterType)
			{
				case ScsGutterType.UNKNOWN:
				case ScsGutterType.NOT_PERFO:
				{
					var pen = new DrawPen(CwColors.Black, 2f);
					_drawContext.DrawLines(pen, pts.ToArray());
					pen.DashStyle = DashStyle.Dash;
					break;
				}
				case ScsGutterType.PERFO:
				{
					var pen = new DrawPen(CwColors.Black, 2f);
					pen.DashStyle = DashStyle.Custom;
					pen.DashPattern = new float[] {5f, 1f};
					_drawContext.DrawLine(pen, pts[0], pts[1]);
					_drawContext.DrawLine(pen, pts[1], pts[2]);
					_drawContext.DrawLine(pen, pts[3], pts[2]);
					break;
				}
				case ScsGutterType.WIRED:
				{
					var pen = new DrawPen(CwColors.Black, 1f);
					// offsetX is half the gap between the outer and useful width; for example, 100
					// and 90 give 5. A zero gap becomes 1 so the two mesh contours do not overlap.
					var usefulDepth = systemGutter.Gutter.GutterUsefullDepth*_resizeCoef;
					var offsetX = (height - usefulDepth)/2;
					if (offsetX == 0)
					{
						offsetX = 1;
					}

					var wirePts = new List<PointF>
					{
						new PointF((float) (pts[0].X + offsetX / 2), pts[0].Y),
						new PointF((float) (pts[1].X + offsetX / 2), (float) (pts[1].Y - offsetX / 2)),
						new PointF((float) (pts[2].X - offsetX / 2), (float) (pts[2].Y - offsetX / 2)),
						new PointF((float) (pts[3].X - offsetX / 2), pts[3].Y),
						new PointF((float) (pts[3].X - offsetX), pts[3].Y),
						new PointF((float) (pts[2].X - offsetX), (float) (pts[2].Y - offsetX)),
						new PointF((float) (pts[1].X + offsetX), (float) (pts[1].Y - offsetX)),
						new PointF((float) (pts[0].X + offsetX), pts[0].Y)
					};

					_drawContext.DrawPolygon(pen, wirePts.ToArray());

					// Circle size is two thirds of offsetX; circles mark the wire crossings at the
					// corners and ends.
					double r = offsetX/1.5f;

					_drawContext.DrawEllipse(pen, wirePts[0].X - r, wirePts[0].Y, r, r);
					_drawContext.DrawEllipse(pen, wirePts[3].X, wirePts[3].Y, r, r);

					_drawContext.DrawEllipse(pen, wirePts[1].X - r, wirePts[1].Y - r * 4, r, r);
					_drawContext.DrawEllipse(pen, wirePts[2].X, wirePts[2].Y - r * 4, r, r);

					_drawContext.DrawEllipse(pen, wirePts[1].X + r * 3, wirePts[1].Y, r, r);
					_drawContext.DrawEllipse(pen, wirePts[2].X - offsetX/2 - r * 3, wirePts[2].Y, r, r);


					// расстояние между ячейками
					int distCount = 0;
					// One extra bottom crossing per full 100 units of width. For example, 250
					// gives 2 circles that split the bottom span into 3 equal parts.
					if (height >= 100)
					{
						distCount += ((int) height) / 100;
					}

					double distWidth = (wirePts[2].X - offsetX) - (wirePts[1].X + offsetX);
					double distHeight = distWidth / (distCount + 1);

					for (int i = 1; i <= distCount; i++)
					{
						_drawContext.DrawEllipse(pen, wirePts[1].X + offsetX + distHeight * i - r, wirePts[1].Y, r, r);
					}

					break;
				}
				case ScsGutterType.LADDER:
				{
					// Ladder: two side rails offsetX wide over the full height, and one rung of
					// height offsetY at the useful height between them.
					var initialHeight = systemGutter.Gutter.GutterUsefullHeight * _resizeCoef;

					var initialDepth = systemGutter.Gutter.GutterUsefullDepth * _resizeCoef;

					var offsetX = (height - initialDepth)/2;

					var offsetY = (depth - initialHeight)/2;

					// Zero offsets become 1 and the useful sizes shrink so the rails and rung stay
					// visible.
					if (offsetX == 0)
					{
						offsetX = 1;
						initialDepth -= 2;
					}


					if (offsetY == 0)
					{
						offsetY = 1;
						initialHeight -= 1;
					}

					var rectPoints = new List<RectangleF>
					{
						new RectangleF( (float) startX, (float) (startY - depth), (float) offsetX, (float) depth),
						new RectangleF((float) (startX + offsetX + initialDepth), (float) (startY - depth), (float) offsetX,
							(float) (depth)),
						new RectangleF((float) (startX + offsetX), (float) (startY - depth + initialHeight), (float) initialDepth,
							(float) (offsetY)),
					};

					_drawContext.DrawRectangles(PenBlack1, rectPoints.ToArray());
					break;
				}
				default:
					throw new ArgumentOutOfRangeException();
			}

			// The cover, partitions and label are drawn for every gutter type.
			DrawGutterCover(systemGutter, pts);


			DrawPartition(systemGutter, pts);

			var fontFamily = SystemFonts.DefaultFont.FontFamily.Name;
			var fontSize = 20;
			var rect = _drawContext.MeasureString(systemGutter.Label, fontFamily, fontSize);


			// The label is centred horizontally over the gutter, GutterOffset/2 plus its own
			// height above the top.
			var textX = pts[0].X + (pts[3].X - pts[0].X) / 2.0f;
			var point = new PointF((float) (textX - rect.Width / 2f), (float) (pts[0].Y - GutterOffset / 2 - rect.Height));
			_drawContext.DrawString(systemGutter.Label, fontFamily, fontSize, _drawContext.Brushes.Black, point);
		}

		/// <summary>
		/// Returns without drawing when the gutter has no Configuration. Otherwise it spaces
		/// partition lines partitionCount times across the useful width, starting from its left
		/// edge, each reaching down the useful height.
		/// </summary>
		private void DrawPartition(DbGcSystemGutter systemGutter, List<PointF> points)
		{
			int partitionCount = 0;

			var gutterDepth = (float) systemGutter.Gutter.GutterDepth*_resizeCoef;
			var usefulDepth = (float) systemGutter.Gutter.GutterUsefullDepth*_resizeCoef;

			if (systemGutter.Configuration == null)
				return;

			if (!string.IsNullOrEmpty(systemGutter.Configuration.GutterPartition.GutterPartitionSeria))
			{
				var partOffset = usefulDepth/(partitionCount + 1);
				var partX =
					(float) (points[0].X + partOffset + (gutterDepth - usefulDepth)/2);
				var partHideen = (float) systemGutter.Gutter.GutterUsefullHeight*_resizeCoef;
				var penPart = new DrawPen(CwColors.Black, 2f);

				for (var i = 0; i < partitionCount; i++)
				{
					penPart.Width = 2f;
					_drawContext.DrawLine(penPart, partX + partOffset * i, points[0].Y,
						partX + partOffset * i, points[0].Y + partHideen);
				}
			}
		}

		/// <summary>
		/// Draws a lid when the gutter is marked IsCovered or its configuration names a cover
		/// series. The lid is an inverted U extending GutterOffset/2 past each top corner and
		/// overlapping the top edge by the same amount.
		/// </summary>
		private void DrawGutterCover(DbGcSystemGutter systemGutter, List<PointF> points)
		{
			if (systemGutter.Gutter == null)
				return;

			var drawPen = new DrawPen(CwColors.Black, 2f);

			var consCoverSeria = string.Empty;
			if (systemGutter.Configuration != null)
			{
				if (systemGutter.Configuration.GutterSegment != null)
					consCoverSeria = systemGutter.Configuration.GutterSegment.GutterCoverSeria;
			}

			if (systemGutter.Gutter.IsCovered || !string.IsNullOrEmpty(consCoverSeria))
			{
				double coverOffset = GutterOffset/2;
				var cPoints = new List<PointF>
				{
					new PointF((float) (points[0].X - coverOffset), (float) (points[0].Y + coverOffset)),
					new PointF((float) (points[0].X - coverOffset), (float) (points[0].Y - coverOffset)),
					new PointF((float) (points[3].X + coverOffset), (float) (points[3].Y - coverOffset)),
					new PointF((float) (points[3].X + coverOffset), (float) (points[3].Y + coverOffset)),
				};
				_drawContext.DrawLines(drawPen, cPoints.ToArray());
			}
		}

		/// <summary>
		/// Sets _floorY and _centerX for the install type and, when options allow, paints the
		/// hatched ceiling, wall or floor band. It then adds the floor and stand dimensions. Every
		/// shape drawer depends on these two fields, so this must run first.
		/// </summary>
		private void DrawInstallType()
		{
			// X размерной линии высоты стойки
			double localOffset = 0;
			// Set only for walls, where the stand dimension moves to the right edge.
			var isLeft = false;
			_floorY = 0;
			_centerX = 0;

			
			
			// isCentered shifts _centerX left by half LevelWidth so that a single tray, rather
			// than the support, sits in the middle. The rules below run in order and later ones
			// win, so WALL and STUD always end up false.
			var isCentered = true;
			// когда лотки стоят в единственном числе (не двухуровневые) по-любому нужна линия посередине отрисовываемой картинки
			// кроме перфоленты и стоек
			if (_knot.InstallType == DbGcKnotInstallType.GROUND)
				isCentered = _knot.StandType != DbGcKnotStandType.POST && _knot.StandType != DbGcKnotStandType.SUPPORT;

			// и если 2 уровня включено, то всю эту кашу надо выключить :)
			isCentered &= _knot.KnotType == ScsGcStandType.ONE_SIDE;

			// если тип стойки Стойка, и двухуровневая, отключаем
			if (_knot.StandType == DbGcKnotStandType.STUD)
				isCentered = _knot.StructureType != DbGcKnotStandStructureType.TWO;

			// A perfotape without levels is already centred by its own drawer.
			if (_knot.StandType == DbGcKnotStandType.PERFOTAPE &&
			    _knot.LevelType == DbGcKnotLevelType.NO)
				isCentered = false;

			if (_knot.InstallType == DbGcKnotInstallType.WALL)
				isCentered = false;

			if (_knot.StandType == DbGcKnotStandType.STUD)
				isCentered = false;

			// One hatched brush serves every case, and the using block covers the whole switch.
			using (var brush = _drawContext.CreateDrawHatchBrush(HatchStyle.WideUpwardDiagonal, CwColors.Black, GalvaRio.Utils.SystemColors.WindowColor))
			switch (_knot.InstallType)
			{
				// если сверху
				case DbGcKnotInstallType.CEIL:
					// The stand hangs from the bottom of a FloorPos-high ceiling band, which is 16
					// stand widths wide around the centre.
					_floorY = FloorPos;
					_centerX = PictureWidth / 2.0;
					
					// dзадвигается на половину ширины уровня
					if (isCentered)
						_centerX -= LevelWidth / 2.0f;

					var left = _centerX - StandWidth * 8;
					var right = _centerX + StandWidth * 8;

					if (_options.DrawInstallType)
					{
						_drawContext.FillRectangle(brush, left, 0.0, right - left, _floorY);
						_drawContext.DrawLine(PenBlack3, left, _floorY, right, _floorY);
					}

					// The stand dimension line sits 10 in from the left edge.
					localOffset = 10.0f;
					break;

				// The stand starts StandWidth right of the wall band and is centred vertically;
				// for example, picture height 550 and stand 400 give _floorY 75.
				case DbGcKnotInstallType.WALL:

					// отступ от потолка
					_centerX = WallPos + StandWidth;

					// высота по центру и равнение по высоте 
					_floorY = PictureHeight / 2.0 - _knotStandLength / 2;

					if (_options.DrawInstallType)
					{
						_drawContext.FillRectangle(brush, 0.0, _floorY - 5, WallPos,
							_knotStandLength + 5);
						_drawContext.DrawLine(PenBlack3, WallPos, _floorY - 5, WallPos,
							_floorY + _knotStandLength + 5);
					}

					// Only stand-less L brackets and consoles keep their dimension on the left.
					if (_knot.StandType != DbGcKnotStandType.NO ||
					    (_knot.LevelType != DbGcKnotLevelType.L_BRACKET && _knot.LevelType != DbGcKnotLevelType.CONSOLE))
					{
						// Размер высоты стойки рисуется у правого края
						isLeft = true;
						localOffset = PictureWidth - 20.0f;
					}

					break;

				case DbGcKnotInstallType.GROUND:

					// The stand ends on the floor line at PictureHeight - GroundPos; for example,
					// 550 - 30 - 400 puts its top at 120.
					_floorY = PictureHeight - GroundPos - _knotStandLength;
					_centerX = PictureWidth / 2.0;
					if (isCentered)
					{
						_centerX -= LevelWidth / 2.0f;
					}

					if (_options.DrawInstallType)
					{
						_drawContext.FillRectangle(brush, 0.0, _floorY + _knotStandLength, PictureWidth, GroundPos);
						_drawContext.DrawLine(PenBlack3, 0.0, _floorY + _knotStandLength, PictureWidth,
							_floorY + _knotStandLength);
					}

					localOffset = 10.0f;
					break;
			}


			// Elevation marks are always added. The stand height is skipped for stand-less L
			// brackets and consoles, whose length is synthetic.
			DrawFloorHeight(_knotStandLength);
			if (_knot.StandType != DbGcKnotStandType.NO ||
			    (_knot.LevelType != DbGcKnotLevelType.L_BRACKET && _knot.LevelType != DbGcKnotLevelType.CONSOLE))
			{
				DrawStandHeight(_knotStandLength, localOffset, _floorY, isLeft);
			}
		}

		/// <summary>
		/// Shows the crossed placeholder, replacing the current canvas.
		/// </summary>
		private void DrawError()
		{
			DrawEmpty(_drawContext);
		}

		/// <summary>
		/// Builds a PLAIN_BOTTOM dimension from startX to startX + length. The points are mapped
		/// through the context's current transform so they match the mirrored or rotated drawing.
		/// length may be negative for left-pointing plains.
		/// </summary>
		private Dimension CreatePlainWidthDimension(double startX, double startY, double length, string str, double value)
		{
			var din = new Dimension
			{
				DimensionType = DimensionType.PLAIN_BOTTOM
			};

			var pnts = new[]
			{
				new PointF((float) startX, (float) startY),
				new PointF((float) (startX + length), (float) startY),
			};

			_drawContext.Transform.TransformPoints(pnts);

			din.FirstPoint = new Point3d(pnts[0].X, pnts[0].Y, 0.0f);
			din.SecondPoint = new Point3d(pnts[1].X, pnts[1].Y, 0.0f);

			din.StrValue = str;
			din.Value = value;
			return din;
		}

		/// <summary>
		/// The points come from already transformed dimensions, so they are stored as given.
		/// </summary>
		private Dimension CreateVericalLevelsDimension(double value, Point3d pnt1, Point3d pnt2)
		{
			var din = new Dimension
			{
				DimensionType = DimensionType.VERICAL_LEVELS
			};

			din.FirstPoint = pnt1;
			din.SecondPoint = pnt2;

			din.StrValue = value.ToString();
			din.Value = value;
			return din;
		}

		/// <summary>
		/// Builds a STAND dimension along _centerX from the stand top down its length, mapped
		/// through the current transform. It sets no Value, only the text.
		/// </summary>
		private Dimension CreateStandDimension(double knotStandLength, double centerX, double floorY, string value)
		{
			var din = new Dimension
			{
				DimensionType = DimensionType.STAND
			};

			var pnts = new[]
			{
				new PointF((float) centerX, (float) floorY),
				new PointF((float) centerX, (float) (floorY + knotStandLength)),
			};

			_drawContext.Transform.TransformPoints(pnts);

			din.FirstPoint = new Point3d(pnts[0].X, pnts[0].Y, 0.0f);
			din.SecondPoint = new Point3d(pnts[1].X, pnts[1].Y, 0.0f);

			din.StrValue = value;
			return din;
		}

		/// <summary>
		/// Plain level marks are recorded as LEVEL dimensions.
		/// </summary>
		private Dimension CreateLevelHeightDimension(double value, string heightStr, double x, double y)
		{
			return CreateLevelHeightDimension(value, heightStr, x, y, false);
		}

		/// <summary>
		/// Maps the single point through the current transform. The flag chooses
		/// ELEVATION_DIMENSIONS for floor marks and LEVEL for tray levels;
		/// FillVericalDimensionLevels uses both.
		/// </summary>
		private Dimension CreateLevelHeightDimension(double value, string heightStr, double x, double y, bool isElevationDimensions)
		{
			var pnts = new[]
			{
				new PointF((float) x, (float) y),
			};

			_drawContext.Transform.TransformPoints(pnts);

			var din = new Dimension
			{
				StrValue = heightStr,
				FirstPoint = new Point3d(pnts[0].X, pnts[0].Y, 0.0f),
				DimensionType = isElevationDimensions ? DimensionType.ELEVATION_DIMENSIONS : DimensionType.LEVEL,
				Value = value
			};
			return din;
		}

		/// <summary>
		/// Drawing shapes produced by GetStandAndLevelType; Draw sends several of them to the same
		/// drawer.
		/// </summary>
		private enum StandAndLevelType
		{
			POST_CONSOLE,
			PROFILE_CONSOLE,
			PROFILE_PROFILE,
			POST_PROFILE,
			STUD,
			STUD_PROFILE,
			STUD_CROSSBAR,
			SUPPORT_CROSSBAR,
			SUPPORT_PROFILE,
			CRAMP,
			CONSOLE,
			UNKNOWN,
			NONE,
			PERFOTAPE,
			C_BRACKET,
			L_BRACKET,
		}

		/// <summary>
		/// Width of one plain: OriginalValue in model units for labels, and Value scaled to picture
		/// units by the end of Init.
		/// </summary>
		private class LevelWidthValue
		{
			/// <summary>
			/// Starts both values equal. Init's closing loop then scales only Value.
			/// </summary>
			public LevelWidthValue(double value)
			{
				Value = OriginalValue = value;
			}

			/// <summary>
			/// Leaves both values at 0 until an object initializer sets them, as Init does for the
			/// 200 defaults.
			/// </summary>
			public LevelWidthValue()
			{
			}

			public double OriginalValue { get; set; }
			public double Value { get; set; }
		}
	}
}
