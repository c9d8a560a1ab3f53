/*
 * Builds a cross-section drawing of a cable trace inside a CAD complex. Generate checks that the
 * cut sits on the current paper. It draws an empty picture when no trace is linked, and otherwise
 * hands the trace's mount system, its height times 1000 and a mirror flag to Draw. Draw clears the
 * complex, generates the picture, places dimension chains on the sides chosen by CutOptions and
 * scales the view. It then adds a centred title note and, optionally, one cable-layout note per
 * plain, stacked in columns to the right. BeginEdit, EndEdit and Refresh form an edit cycle:
 * Refresh regenerates only when DrawPlainNotes changed inside the cycle or CutOptions reports a
 * modification.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Electrica;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Drawing;
using Galmeria.Studio.Forms;
using Galmeria.Studio.NoteCore;
using Galmeria.Utils.NetLib;

namespace Galmeria.SCS
{
	/// <summary>
	/// Registered as a UGO type whose version comes from the version constant, and hidden from the
	/// UGO editor.
	/// </summary>
	[UgoType(UgoTypes.ScsTraceCut, Text = "Сечение трассы",
				Version = version, IsVisibleInUgoEditor = false)]
	[PropertyGridMenuProvider(typeof (ScsTraceCutMenu))]
	[NoteTable(Text = "Титульная выноска сечения")]
	public class ScsTraceCut : AcadComplex, IObjectContextMnuCommandProvider, IRefreshableObject, ISchemaObject
	{
		/// <summary>
		/// Name of the dimension style that Draw copies into the paper database from
		/// DimStylrDbFileName under UgoRootPath.
		/// </summary>
		public const string DimStyleName = "СТИЛЬ_СЕЧЕНИЕ_КНС_СПДС";
		public const string DimStylrDbFileName = "cutsecdimstyle.dwg";
		public const int version = 7;

		public ScsTraceCut()
		{
			// The reference is owned by this object, and Trace resolves the linked trace through
			// it.
			_traceRef = new AcadObjectRef(this);
			// Initial title without a number; only the NumberPrp setter rebuilds it from Label.
			TitleName = "Сечение: ";
		}

		/// <summary>
		/// Adds a "rotate" popup holding three complex rotation commands, one for each of the Z, X
		/// and Y axes.
		/// </summary>
		public override void GetContextMenu()
		{
			IAcadCommandRegisterService commands = ToolwareModule.AcadServices.Commands;
			commands.objCMenu_StartPopupMenu("Повернуть");
			commands.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_Z", "Комплекс: Вокруг оси Z", 40018, false);
			commands.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_X", "Комплекс: Вокруг оси X", 40019, false);
			commands.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_Y", "Комплекс: Вокруг оси Y", 40020, false);
			commands.objCMenu_EndPopupMenu();
		}

		[Property(Text = "Наименование сечения", Category = "1. Параметры сечения", ReadOnly = true)]
		[PropertyOrder(1)]
		public string Label
		{
			// Repeats the number on both sides of a dash, so Number 3 gives "3-3".
			get { return string.Format("{0}-{0}", Number); }
		}

		[NoteField(Text = "Номер сечения")]
		[UgoProperty]
		public int Number { get; set; }

		[Property(Text = "Номер сечения", Category = "1. Параметры сечения", ReadOnly = true)]
		[PropertyOrder(2)]
		public int NumberPrp
		{
			get { return Number; }
			set
			{
				// Setting Number directly leaves TitleName stale; going through this setter keeps
				// the two in step.
				Number = value;
				TitleName = "Сечение: " + Label;
			}
		}

		[Property(Text = "Номер трассы", Category = "2. Параметры трассы", ReadOnly = true)]
		[PropertyOrder(3)]
		[NoteField(Text = "Позиция трассы")]
		public string TraceName
		{
			get
			{
				ScsTrace trace = Trace;
				// An unlinked cut shows an empty name instead of failing.
				return trace == null ? string.Empty : trace.TraceName;	
			}
		}
		
		[Property(Text = "Отображение раскладки кабелей", Category = "2. Параметры трассы")]
		[PropertyOrder(6)]
		[UgoProperty]
		public bool DrawPlainNotes
		{
			get { return _drawPlainNotes; }
			set
			{
				_drawPlainNotes = value;
				// The change is recorded only between BeginEdit and EndEdit; set outside that
				// cycle, it does not make Refresh regenerate.
				if (_inRefresh)
					_modify = true;
			}
		}

		[UgoProperty(DefValue = false)]
		public bool ReverseDirection { get; set; }

		[UgoProperty(PrpType = PropertyType.Conditional)]
		public AcadObjectRef TraceRef
		{
			get { return _traceRef; }
			set { _traceRef = value; }
		}

		[Property(Text = "Масштаб 1:", Category = "1. Параметры сечения", ReadOnly = true)]
		[PropertyOrder(4)]
		[UgoProperty(DefValue = 10.0)]
		[NoteField(Text = "Масштаб")]
		public double Scale
		{
			get { return _scale; }
			set
			{
				// Values of 1 or less are silently ignored and the previous scale stays in place
				// (default 10), so every divisor built from Scale stays above 1.
				if (value <= 1)
					return;
				_scale = value;
			}
		}

		[UgoProperty(DefValue = true)]
		[Property(Text = "Обновлять автоматически", Category = "1. Параметры сечения")]
		[PropertyOrder(5)]
		public bool AutoUpdate
		{
			get { return _autoUpdate; }
			set { _autoUpdate = value; }
		}

		public ScsTrace Trace
		{
			// Null when the reference is empty or points to something other than an ScsTrace;
			// callers check for this.
			get { return TraceRef.RefObject as ScsTrace; }
		}

		public void Draw(DbGcMountSystem gcSystem, double baseLevel, bool mirror)
		{
			// The paper database is made current only for a positive paperId, and the finally
			// block pops it under the same condition so the set/remove pair stays balanced even if
			// drawing throws.
			if (AcId.paperId > 0)
				ToolwareModule.AcadServices.Database.setDataBase(AcId.paperId);
			try
			{
				// Old geometry, dimensions and notes are removed so repeated generation does not
				// pile up content.
				Clear();

				string dimStyleBasePath = Path.Combine(ToolwareModule.AcadServices.GlobVars.UgoRootPath, DimStylrDbFileName);
				// The dimension style must exist in the paper before any dimension chain refers to
				// it through CutOptions.DimensionStyle.
				ToolwareModule.AcadServices.Ugo.copyDimensionStyle(DimStyleName, dimStyleBasePath, AcId.paperId);

				ToolwareModule.AcadServices.LinkService.checkEvents();
				ToolwareModule.AcadServices.LinkService.commandEnded();

				IDrawContext ctx = new AcadDrawContext(this);
				// Mirroring puts the plains on the left; the dimension helpers read PlainPos to
				// resolve the PLAIN and PLAIN_BACK placement options.
				PlainPos = mirror ? PlainPosType.LEFT : PlainPosType.RIGHT;
				var options = new CadPictureGenaratorOptions
					{
						BaseLevel = baseLevel,
						IsMirrow = mirror,
						DrawInstallType = CutOptions.DrawFootplate
					};

				double gcMaxColWidth;
				// Besides the dimensions, the generator reports the widest column width, which
				// serves both as the view scale factor and as the dimension offset multiplier.
				IEnumerable<Dimension> dimensions = ScsWireCommonModule.PictureGenarator.GenerateCadPicture(ctx, gcSystem, options, out gcMaxColWidth);

				Point3d cMinPoint = new Point3d();
				Point3d cMaxPoint = new Point3d();
				CalcBoundBox(out cMinPoint, out cMaxPoint);
				// The extents are taken relative to the complex centre before dimension chains are
				// laid along their edges.
				cMinPoint -= GetComplexCenter();
				cMaxPoint -= GetComplexCenter();

				double scaleK = 1.0;
				// Any zero or negative factor leaves scaleK at 1. Example: PaperScale 1, width
				// 0.5, Scale 10, AcadUnitSize 0.001 gives 1/(0.5·10·0.001) = 200.
				if (AcadUnitSize > 0 && PaperScale > 0 && Scale > 0 && gcMaxColWidth > 0)
					scaleK = PaperScale / (gcMaxColWidth * Scale * AcadUnitSize);

				foreach (Dimension dimension in dimensions)
				{
					// Dimensions are added before ScaleView, so they are scaled together with the
					// picture, and their offsets are computed in unscaled units.
					DrawDimension(dimension, cMinPoint, cMaxPoint, Scale * gcMaxColWidth);
				}

				ScaleView(scaleK);

				ToolwareModule.AcadServices.LinkService.checkEvents();
				ToolwareModule.AcadServices.LinkService.commandEnded();

				// Extents are recomputed after scaling and without the centre shift, so the title
				// and the notes are placed around the final picture.
				CalcBoundBox(out cMinPoint, out cMaxPoint);

				DrawTitle(cMinPoint, cMaxPoint, gcMaxColWidth);

				if (DrawPlainNotes)
					DrawNotes(gcSystem, cMinPoint, cMaxPoint, gcMaxColWidth);
			}
			finally
			{
				ToolwareModule.AcadServices.LinkService.checkEvents();
				ToolwareModule.AcadServices.LinkService.commandEnded();
				if (AcId.paperId > 0)
					ToolwareModule.AcadServices.Database.remDataBase();
			}
		}

		/// <summary>
		/// Groups the groomed cable spaces by plain label, creates one note for each plain that has
		/// cables, and then stacks the notes in columns right of the picture.
		/// </summary>
		private void DrawNotes(DbGcMountSystem gcSystem, Point3d cMinPoint, Point3d cMaxPoint, double picScale)
		{
			IScsWireTraceSegment trace = Trace;
			if (trace == null)
				return;

			// Grooming state is reset before DoGrooming so the result reflects only this trace.
			WireSegmentsContainer.ResetGrooming();
			GroomingItem groomingItem = trace.DoGrooming();

			var plainDic = new Dictionary<string, PlainGroomedCables>();
			PlainGroomedCables plainGroomed;

			foreach (DbGcSystemPlain plainTrace in gcSystem.Plains)
			{
				// Plains sharing a label share one entry, and the last assignment of Spaces for
				// that label wins.
				plainGroomed = GetPlainSpace(plainTrace.Label, plainDic);
				plainGroomed.Spaces = groomingItem.GetSpacesByPlainName(plainTrace.Label);
				plainGroomed.FillCablesList();
			}

			var noteIdList = new List<AcadAttributeNote>();
			// The pattern named in CutOptions is preferred; otherwise the first pattern registered
			// for PlainGroomedCables is used, and with none at all no notes are drawn.
			CaeNotePatternItem notePatternItem =
				CaeModule.NoteService.GetPattern().GetPatternItem(typeof (PlainGroomedCables), CutOptions.NotePattern) as CaeNotePatternItem;

			if (notePatternItem == null)
			{
				List<NotePatternItem> notePatternItems = CaeModule.NoteService.GetPattern().GetPatternItems(typeof (PlainGroomedCables));
				if (notePatternItems.Count > 0)
					notePatternItem = notePatternItems[0] as CaeNotePatternItem;
			}

			if (notePatternItem == null)
				return;

			double dweNoteTextScale = 1;
			if (Scale > 0)
				dweNoteTextScale = AcadUnitSize * picScale * PaperScale / Scale;

			foreach (PlainGroomedCables plain in plainDic.Values)
			{
				if (plain.Cables.Count == 0)
					continue;
				CadNoteTypeList viewType = notePatternItem.NoteViewType;
				AcadNoteLineArrow noteArrowType = notePatternItem.ArrowType;
				if (!notePatternItem.HasOutLine)
					noteArrowType = AcadNoteLineArrow.NO_LINE;
				string[] noteText = {"Пусто"};
				var noteList = new List<string>();
				noteList.AddRange(notePatternItem.Process(plain));
				// An inline note with a border but no split line is switched to the up-line type,
				// and two empty lines are appended to its text.
				if (viewType == CadNoteTypeList.INLINE_TEXT_TYPE && notePatternItem.HasRectBorder && !notePatternItem.HasSplitLine)
				{
					viewType = CadNoteTypeList.UP_LINE_TYPE;
					noteList.Add(string.Empty);
					noteList.Add(string.Empty);
				}
				noteText = noteList.ToArray();

				ToolwareModule.AcadServices.NoteService.setCurrentTextStyle(notePatternItem.TextStyle, notePatternItem.TextSize);

				// Each note is created at the origin and added to the complex; its real position
				// is set in the layout loop below.
				GlobalId noteId = ToolwareModule.AcadServices.NoteService.addNoteToObject(AcId, viewType, string.Empty, noteArrowType, noteText, new Point3d());
				ObjectId noteObjId = ToolwareModule.AcadServices.WoFactory.GetIdByHandle(noteId.handle);
				addObjectToComplex(noteObjId);
				var noteObject = AcadObject.OpenObject(noteId, Net) as AcadAttributeNote;
				if (noteObject != null)
				{
					noteObject.TitleName = plain.PlainName;
					noteIdList.Add(noteObject);
					noteObject.IsLine = notePatternItem.HasSplitLine;
					noteObject.IsBorder = notePatternItem.HasRectBorder;
					noteObject.IsUnderlineML = notePatternItem.HasShelfLines;
					noteObject.Tooltip = noteObject.GetTooltipString();
					// The note text size comes from CutOptions, not from the size in the pattern
					// passed to setCurrentTextStyle.
					noteObject.TextSize = CutOptions.NoteTextSize;
					noteObject.SaveMe();
				}
			}

			// colMaxX tracks the right edge of every note placed so far, so a new column starts
			// right of the widest note, CutBetweenNotes·PaperScale away.
			double colMaxX = cMaxPoint.X;

			var notePoint = new Point3d(cMaxPoint) { X = colMaxX + CutOptions.CutBetweenNotes * PaperScale };
			Point3d note_minPoint = new Point3d();
			Point3d note_maxPoint = new Point3d();
			foreach (AcadAttributeNote noteObject in noteIdList)
			{
				Point3d newNotePoint = new Point3d(notePoint);
				noteObject.GetBoundBox(out note_minPoint, out note_maxPoint);
				// A note goes below the previous one while its bottom stays above the picture's
				// minimum Y. For example, with top 100, note height 30 and picture bottom 0, the
				// note is placed at 70, and the next one starts one gap lower. Otherwise a new
				// column starts at the picture's top.
				if (newNotePoint.Y - (note_maxPoint.Y - note_minPoint.Y) > cMinPoint.Y)
				{
					newNotePoint.Y -= (note_maxPoint.Y - note_minPoint.Y);
				}
				else
				{
					newNotePoint.X = colMaxX + CutOptions.CutBetweenNotes * PaperScale;
					newNotePoint.Y = cMaxPoint.Y - (note_maxPoint.Y - note_minPoint.Y);
				}
				noteObject.Position = new Point3d(newNotePoint.X, newNotePoint.Y, newNotePoint.Z);
				colMaxX = GetColMaxX(colMaxX, noteObject);
				notePoint = newNotePoint;
				notePoint.Y -= CutOptions.CutBetweenNotes * PaperScale;
			}
		}

		/// <summary>
		/// Get-or-create lookup keyed by plain name, so each label maps to exactly one
		/// PlainGroomedCables.
		/// </summary>
		private PlainGroomedCables GetPlainSpace(string plainName, Dictionary<string, PlainGroomedCables> plainDic)
		{
			PlainGroomedCables plainSpace;
			if (plainDic.TryGetValue(plainName, out plainSpace))
				return plainSpace;
			plainSpace = new PlainGroomedCables();
			plainSpace.PlainName = plainName;
			plainDic.Add(plainName, plainSpace);
			return plainSpace;
		}

		/// <summary>
		/// Returns the larger of the running column edge and the note's bounding-box maximum X.
		/// </summary>
		private double GetColMaxX(double colMaxX, AcadAttributeNote note)
		{
			Point3d note_minPoint = new Point3d();
			Point3d note_maxPoint = new Point3d();
			note.GetBoundBox(out note_minPoint, out note_maxPoint);
			if (colMaxX < note_maxPoint.X)
			{
				colMaxX = note_maxPoint.X;
			}
			return colMaxX;
		}

		/// <summary>
		/// Set by Draw from the mirror flag and read only by the dimension helpers.
		/// </summary>
		private PlainPosType PlainPos { get; set; }

		private void DrawDimension(Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
		{
			// Dimension types not listed here are skipped without drawing anything.
			switch (dimension.DimensionType)
			{
				case DimensionType.VERICAL_LEVELS:
					DrawVerticalLevelsDimension(dimension, minPoint, maxPoint, scale);
					break;
				case DimensionType.STAND:
					DrawStandDimension(dimension, minPoint, maxPoint, scale);
					break;
				case DimensionType.PLAIN_BOTTOM:
					DrawPlaintBottomDimension(dimension, minPoint, maxPoint, scale);
					break;
				case DimensionType.LEVEL:
					DrawLevelDimension(dimension, minPoint, maxPoint, scale);
					break;
				case DimensionType.ELEVATION_DIMENSIONS:
					DrawElevationDimension(dimension, minPoint, maxPoint, scale);
					break;
				case DimensionType.HORIZONTAL_DIMENSION:
					DrawHorizontalDimension(dimension, minPoint, maxPoint, scale);
					break;
			}
		}

		/// <summary>
		/// Draws a chain only for the LEVELS or LEVELS_CLEARANCE vertical size types. It goes left
		/// for position LEFT, for PLAIN when the picture is mirrored and for PLAIN_BACK when it is
		/// not, and to the right otherwise.
		/// </summary>
		private void DrawVerticalLevelsDimension(Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
		{
			if (CutOptions.VertucalSizeType != VertucalSizeType.LEVELS &&
				CutOptions.VertucalSizeType != VertucalSizeType.LEVELS_CLEARANCE)
				return;
			if (CutOptions.VertucalSizePositionType == VertucalSizePositionType.NONE)
				return;
			// The offset grows with scale (Scale·column width) and is divided by AcadUnitSize, so
			// it is measured in drawing units before the view is scaled.
			double offset = CutOptions.CutVerticalChain*scale/AcadUnitSize;
			bool toLeft = (
			              	(CutOptions.VertucalSizePositionType == VertucalSizePositionType.PLAIN && PlainPos == PlainPosType.LEFT) ||
			              	(CutOptions.VertucalSizePositionType == VertucalSizePositionType.PLAIN_BACK && PlainPos == PlainPosType.RIGHT) ||
			              	CutOptions.VertucalSizePositionType == VertucalSizePositionType.LEFT);
			Point3d fPoint;
			Point3d sPoint;
			Point3d oPoint;
			if (toLeft)
			{
				// Both ends take the picture's edge X and the dimension's own Y values, so the
				// chain runs vertically along that edge; π/2 is passed for it.
				fPoint = new Point3d(minPoint.X, dimension.FirstPoint.Y, 0.0);
				sPoint = new Point3d(minPoint.X, dimension.SecondPoint.Y, 0.0);
				oPoint = new Point3d(fPoint.X - offset, fPoint.Y, 0.0);
			}
			else
			{
				fPoint = new Point3d(maxPoint.X, dimension.FirstPoint.Y, 0.0);
				sPoint = new Point3d(maxPoint.X, dimension.SecondPoint.Y, 0.0);
				oPoint = new Point3d(fPoint.X + offset, fPoint.Y, 0.0);
			}
			this.addDimensionToComplex(CutOptions.DimensionStyle, 1.5707963267948966, fPoint, sPoint, oPoint,
			                           dimension.StrValue, PaperScale);
		}

		/// <summary>
		/// Same placement rule as the level chain, but for the CLEARANCE and LEVELS_CLEARANCE types
		/// and with VerticalChainVerticalClearance as the offset.
		/// </summary>
		private void DrawStandDimension(Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
		{
			if (CutOptions.VertucalSizeType != VertucalSizeType.CLEARANCE &&
			    CutOptions.VertucalSizeType != VertucalSizeType.LEVELS_CLEARANCE)
				return;
			if (CutOptions.VertucalSizePositionType == VertucalSizePositionType.NONE)
				return;
			double offset = CutOptions.VerticalChainVerticalClearance * scale / AcadUnitSize;
			bool toLeft =
				(CutOptions.VertucalSizePositionType == VertucalSizePositionType.PLAIN && PlainPos == PlainPosType.LEFT) ||
				(CutOptions.VertucalSizePositionType == VertucalSizePositionType.PLAIN_BACK && PlainPos == PlainPosType.RIGHT) ||
				CutOptions.VertucalSizePositionType == VertucalSizePositionType.LEFT;
			Point3d fPoint;
			Point3d sPoint;
			Point3d oPoint;
			if (toLeft)
			{
				fPoint = new Point3d(minPoint.X, dimension.FirstPoint.Y, 0.0);
				sPoint = new Point3d(minPoint.X, dimension.SecondPoint.Y, 0.0);
				oPoint = new Point3d(fPoint.X - offset, fPoint.Y, 0.0);
			}
			else
			{
				fPoint = new Point3d(maxPoint.X, dimension.FirstPoint.Y, 0.0);
				sPoint = new Point3d(maxPoint.X, dimension.SecondPoint.Y, 0.0);
				oPoint = new Point3d(fPoint.X + offset, fPoint.Y, 0.0);
			}
			this.addDimensionToComplex(CutOptions.DimensionStyle, 1.5707963267948966, fPoint, sPoint, oPoint,
				dimension.StrValue, PaperScale);
		}

		/// <summary>
		/// Bottom-of-plain chains appear only for the PLAINS and PLAINS_CLEARANCE types and use
		/// CutHorizontalChain as their offset.
		/// </summary>
		private void DrawPlaintBottomDimension(Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
		{
			if (CutOptions.HorizontalSizeType != HorizontalSizeType.PLAINS &&
				CutOptions.HorizontalSizeType != HorizontalSizeType.PLAINS_CLEARANCE)
				return;
			double offset = CutOptions.CutHorizontalChain * scale / AcadUnitSize;
			DrawHorizontalDimension(dimension, minPoint, maxPoint, offset, scale);
		}

		/// <summary>
		/// Clearance chains appear only for the CLEARANCE and PLAINS_CLEARANCE types and use
		/// HorizontalChainHorizontalClearance as their offset.
		/// </summary>
		private void DrawHorizontalDimension(Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
		{
			if (CutOptions.HorizontalSizeType != HorizontalSizeType.CLEARANCE &&
				CutOptions.HorizontalSizeType != HorizontalSizeType.PLAINS_CLEARANCE)
				return;
			double offset = CutOptions.HorizontalChainHorizontalClearance * scale / AcadUnitSize;
			DrawHorizontalDimension(dimension, minPoint, maxPoint, offset, scale);
		}

		/// <summary>
		/// Shared placement for horizontal chains. With FOOTPLATE_BACK or BOTTOM the chain sits on
		/// the minimum Y edge and is offset downward; otherwise it sits on the maximum Y edge and
		/// is offset upward. π is passed here.
		/// </summary>
		private void DrawHorizontalDimension(Dimension dimension, Point3d minPoint, Point3d maxPoint, double offset, double scale)
		{
			if (CutOptions.HorizontalSizePositionType == HorizontalSizePositionType.NONE)
				return;
			bool toTop =
				(CutOptions.HorizontalSizePositionType == HorizontalSizePositionType.FOOTPLATE_BACK ||
				 CutOptions.HorizontalSizePositionType == HorizontalSizePositionType.BOTTOM);
			Point3d fPoint;
			Point3d sPoint;
			Point3d oPoint;
			if (toTop)
			{
				fPoint = new Point3d(dimension.FirstPoint.X, minPoint.Y, 0.0);
				sPoint = new Point3d(dimension.SecondPoint.X, minPoint.Y, 0.0);
				oPoint = new Point3d(fPoint.X, fPoint.Y - offset, 0.0);
			}
			else
			{
				fPoint = new Point3d(dimension.FirstPoint.X, maxPoint.Y, 0.0);
				sPoint = new Point3d(dimension.SecondPoint.X, maxPoint.Y, 0.0);
				oPoint = new Point3d(fPoint.X, fPoint.Y + offset, 0.0);
			}
			this.addDimensionToComplex(CutOptions.DimensionStyle, 3.141592653589793, fPoint, sPoint, oPoint,
			                           dimension.StrValue, PaperScale);
		}

		/// <summary>
		/// Elevation marks are drawn only for the CLEARANCE and LEVELS_CLEARANCE altitude types.
		/// </summary>
		private void DrawElevationDimension(Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
		{
			if (CutOptions.AltitudeType != AltitudeType.CLEARANCE && CutOptions.AltitudeType != AltitudeType.LEVELS_CLEARANCE)
				return;
			DrawHieghtDimension(dimension, minPoint, maxPoint, scale);
		}

		/// <summary>
		/// Level marks are drawn only for the LEVELS and LEVELS_CLEARANCE altitude types.
		/// </summary>
		private void DrawLevelDimension(Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
		{
			if (CutOptions.AltitudeType != AltitudeType.LEVELS && CutOptions.AltitudeType != AltitudeType.LEVELS_CLEARANCE)
				return;
			DrawHieghtDimension(dimension, minPoint, maxPoint, scale);
		}

		/// <summary>
		/// Places a single-point mark at the dimension's Y on the left or right picture edge, using
		/// the same side rule as the vertical chains and an offset of CutAltitude.
		/// </summary>
		private void DrawHieghtDimension(Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
		{
			if (CutOptions.AltitudePositionType == AltitudePositionType.NONE)
				return;
			bool toLeft =
				(
					CutOptions.AltitudePositionType == AltitudePositionType.PLAIN && PlainPos == PlainPosType.LEFT) ||
				(CutOptions.AltitudePositionType == AltitudePositionType.PLAIN_BACK && PlainPos == PlainPosType.RIGHT) ||
				CutOptions.AltitudePositionType == AltitudePositionType.LEFT;
			Point3d fPoint;
			Point3d oPoint;
			double offset = CutOptions.CutAltitude * scale / AcadUnitSize;
			if (toLeft)
			{
				fPoint = new Point3d(minPoint.X, dimension.FirstPoint.Y, 0.0);
				oPoint = new Point3d(fPoint.X - offset, fPoint.Y, fPoint.Z);
			}
			else
			{
				fPoint = new Point3d(maxPoint.X, dimension.FirstPoint.Y, 0.0);
				oPoint = new Point3d(fPoint.X + offset, fPoint.Y, fPoint.Z);
			}
			this.addDimensionToComplex(CutOptions.DimensionStyle, false, fPoint, oPoint, fPoint,
			                           dimension.StrValue, PaperScale);
		}

		/// <summary>
		/// Builds the title from this cut's note pattern, with the same fallback and view-type
		/// conversion as the plain notes, and centres it above the picture.
		/// </summary>
		private void DrawTitle(Point3d minPoint, Point3d maxPoint, double picScale)
		{
			var point = new Point3d((minPoint.X + maxPoint.X)/2, maxPoint.Y, 0);
			CaeNotePatternItem notePatternItem =
				CaeModule.NoteService.GetPattern().GetPatternItem(typeof (ScsTraceCut), CutOptions.TitlePattern) as CaeNotePatternItem;

			if (notePatternItem == null)
			{
				List<NotePatternItem> notePatternItems = CaeModule.NoteService.GetPattern().GetPatternItems(typeof (ScsTraceCut));
				if (notePatternItems.Count > 0)
					notePatternItem = notePatternItems[0] as CaeNotePatternItem;
			}

			if (notePatternItem == null)
				return;

			double dweNoteTextScale = 1;
			if (Scale > 0)
				dweNoteTextScale = AcadUnitSize * picScale * PaperScale / Scale;

			CadNoteTypeList viewType = notePatternItem.NoteViewType;
			AcadNoteLineArrow noteArrowType = notePatternItem.ArrowType;
			if (!notePatternItem.HasOutLine)
				noteArrowType = AcadNoteLineArrow.NO_LINE;
			string[] noteText = {"Пусто"};
			var noteList = new List<string>();
			noteList.AddRange(notePatternItem.Process(this));
			if (viewType == CadNoteTypeList.INLINE_TEXT_TYPE && notePatternItem.HasRectBorder && !notePatternItem.HasSplitLine)
			{
				viewType = CadNoteTypeList.UP_LINE_TYPE;
				noteList.Add(string.Empty);
				noteList.Add(string.Empty);
			}
			noteText = noteList.ToArray();

			ToolwareModule.AcadServices.NoteService.setCurrentTextStyle(notePatternItem.TextStyle, notePatternItem.TextSize);

			GlobalId noteId = ToolwareModule.AcadServices.NoteService.addNoteToObject(AcId, viewType, string.Empty, noteArrowType, noteText, new Point3d());
			ObjectId noteObjId = ToolwareModule.AcadServices.WoFactory.GetIdByHandle(noteId.handle);
			addObjectToComplex(noteObjId);
			var noteObject = AcadObject.OpenObject(noteId, Net) as AcadAttributeNote;
			
			if (noteObject == null)
				return;
			
			noteObject.TitleName = "Заголовок";
			noteObject.IsLine = notePatternItem.HasSplitLine;
			noteObject.IsBorder = notePatternItem.HasRectBorder;
			noteObject.IsUnderlineML = notePatternItem.HasShelfLines;
			noteObject.Tooltip = noteObject.GetTooltipString();
			noteObject.TextSize = CutOptions.TitleTextSize;

			Point3d note_minPoint = new Point3d();
			Point3d note_maxPoint = new Point3d();
			noteObject.GetBoundBox(out note_minPoint, out note_maxPoint);
			// Half sizes are used to centre the note. A 40-wide, 10-high note over a picture
			// centred at X 50 goes to X 30, and it is raised by 5 plus CutTitle·PaperScale above
			// the top edge.
			double noteSizeX = (note_maxPoint.X - note_minPoint.X)/2;
			double noteSizeY = (note_maxPoint.Y - note_minPoint.Y)/2;
			point.X -= noteSizeX;
			point.Y += noteSizeY + CutOptions.CutTitle * PaperScale;
			noteObject.Position = point;
			noteObject.SaveMe();
		}

		/// <summary>
		/// Draws a placeholder when no trace is linked; it has no column width, so only
		/// PaperScale/(Scale·AcadUnitSize) scales the view, and only when all three are positive.
		/// </summary>
		public void DrawEmptyImage()
		{
			Clear();
			AcadDrawContext ctxd = new AcadDrawContext(this);
			ScsWireCommonModule.PictureGenarator.GenerateEmpty(ctxd);
			if (AcadUnitSize > 0 && PaperScale > 0 && Scale > 0)
				ScaleView(PaperScale/(Scale*AcadUnitSize));
		}

		public override Enum Image
		{
			get { return Galmeria.ObjectLib.WireCommon.Images.CanalMountSystem; }
		}

		public void Generate()
		{
			// Cuts that lie on a paper other than the current one are not regenerated.
			int paperId = ToolwareModule.AcadServices.Database.getCurrentPaperId();
			if (AcId.paperId != paperId)
				return;
			if (Trace == null)
			{
				DrawEmptyImage();
				return;
			}

			var gcSystem = Trace.TraceCanal.Db as DbGcMountSystem;
			// The trace height is multiplied by 1000 to give the base level, and the mirror side
			// depends on ReverseDirection.
			Draw(gcSystem, Trace.Height*1000.0, Trace.IsTraceCutMirror(ReverseDirection));
		}

		[UgoProperty, SubProperty]
		public ScsTraceCutOptions CutOptions
		{
			get
			{
				// The first read takes a copy of the global cut settings and marks it as a
				// sub-property, so this cut's edits stay local; assigning null makes the next read
				// copy them again.
				if (_cutOptions.Value == null)
				{
					_cutOptions.Value = ScsWireCommonModule.TraceCutSettingService.TraceCutOptions.Copy();
					_cutOptions.Value.SubProperty = true;
				}
				return _cutOptions.Value;
			}
			set { _cutOptions.Value = value; }
		}

		void IObjectContextMnuCommandProvider.AppendMnuCommands(ContextMnuCommandType menuType)
		{
			// Only the common menu gets the item, and its label reflects the current grip mode.
			if (menuType != ContextMnuCommandType.COMMON)
				return;
			int newCmdIndex = ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex();
			IAcadCommandRegisterService acadComm = ToolwareModule.AcadServices.Commands;
			if (GripMode == ComplexGripMode.OWN_GRIPS)
				acadComm.objCMenu_AddMenuItem("CW_CHANGE_COMPLEX_GRIPS", "Заморозить", newCmdIndex, false);
			else
				acadComm.objCMenu_AddMenuItem("CW_CHANGE_COMPLEX_GRIPS", "Разморозить", newCmdIndex, false);
		}

		/// <summary>
		/// Starts an edit cycle. It clears the local modified flag so that only changes made inside
		/// the cycle count, and opens an edit cycle on the options as well.
		/// </summary>
		public void BeginEdit()
		{
			_inRefresh = true;
			_modify = false;
			CutOptions.BeginEdit();
		}

		/// <summary>
		/// Ends the cycle but leaves _modify set, so a following Refresh can still regenerate.
		/// </summary>
		public void EndEdit()
		{
			_inRefresh = false;
			CutOptions.EndEdit();
		}

		/// <summary>
		/// Regenerates only when this object or its options were modified during the cycle.
		/// </summary>
		public void Refresh()
		{
			if (_modify || CutOptions.Modify)
				Generate();
		}

		private enum PlainPosType
		{
			LEFT,
			RIGHT
		}


		private AcadObjectRef _traceRef;

		private bool _inRefresh;
		private bool _modify;
		private bool _drawPlainNotes = true;
		private double _scale = 10;
		private bool _autoUpdate = true;
		/// <summary>
		/// Holds no value at first and is filled lazily by the CutOptions getter.
		/// </summary>
		private readonly ClearableEmpty<ScsTraceCutOptions> _cutOptions = new ClearableEmpty<ScsTraceCutOptions>(null);
	}
}
