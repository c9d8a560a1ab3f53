/*
 * Models a junction box placed in a drawing and bound to a DbElDbCase record through DbRef and
 * DbId. It supplies values for specifications, notes and marking. Board position and group number
 * come from the CaeFider that GroupRef points to, and fall back to "X" when that link is missing.
 * Building, floor and room markings are plain strings, and room and floor objects are held behind
 * the IBuildingInfoMark interface. Callers fill OutCabels and then call SetDataFromOutCabels to
 * refresh SplitCount and MaxSection. Two nested resolvers decide which objects an area contributes
 * to building marking.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Electrica;
using Galmeria.Electrica.DbObjects;
using Galmeria.Kit;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio.DocCore;
using Galmeria.Utils.NetLib;
using Image = Galmeria.Data.Images;


namespace Galmeria.CAE
{
	/// Класс - коробка
	[SpecTable(Text = "Разветвительные коробки",Category ="Электроустоновочные изделия")]
	[UgoType(3076, IsDo = true, Text = "Коробка (Электрика)", Version = ElDbCase.version)]
	public class ElDbCase : AcadData,IVerticalDbSpecObject, IDbSpecificationObject, IDbIdProvider, ILabeledObject, IBuildingInfoMark
	{
		/// <summary>
		/// Referenced by the UgoType attribute on the class as its Version.
		/// </summary>
		public const int version = 4;

		/// Привязка к БД
		[SpecField(Text = "Привязка к БД")]
		public DbElDbCase Db
		{
			// The as-cast yields null when DbRef holds some other record type.
			get { return (DbRef as DbElDbCase); }
		}

		protected override Data.IDbObject EmptyDbRef()
		{
			// Returns the slot that DbElDbCase.SetEmptyObject fills, so it is null until that call
			// has been made.
			return DbElDbCase.EmptyObjRef;
		}

		private string _label = "-";
		private AcadObjectRef _groupRef;
		private Boolean _isDoMarking = true;
		private double _mountingHeight;

		private int _splitCount;
		private double _maxSection;

		public ElDbCase()
		{
			TitleName = "Коробка";
			// GroupRef is non-null right after construction, though its setter accepts any value,
			// including null.
			_groupRef = new AcadObjectRef(this);
		}

		[UgoProperty(PrpType = PropertyType.Conditional)]
		public AcadObjectRef GroupRef
		{
			get { return _groupRef; }
			set { _groupRef = value; }
		}

		[PropertyOrder(99)]
		[Property(Text = "Позиция (Маркировка)", Category = CommonCategories.Characteristic)]
		[UgoProperty]
		public string Label
		{
			get { return _label; }
			// Each label assignment also overwrites TitleName, so the constructor's title lasts
			// only until the first label is set.
			set { _label = value; TitleName = value; }
		}

		string ILabeledObject.Marking
		{
			get { return Label; }
			set { Label = value; }
		}

		[Property(Text = "Автоматическая маркировка", Category = CommonCategories.Characteristic)]
		[UgoProperty]
		[PropertyOrder(100)]
		public Boolean IsDoMarking
		{
			get { return _isDoMarking; }
			set { _isDoMarking = value; }
		}

		[Property(Text = "Группа", Category = CommonCategories.Characteristic, ReadOnly = true)]
		[PropertyOrder(101)]
		public CaeFider Group
		{
			// Null when the reference target is absent or is not a CaeFider. The setter discards
			// values, so the group changes only through GroupRef.
			get { return GroupRef.RefObject as CaeFider; }
			set { }
		}

		[NoteField(Text = "Позиция РУ")]
		[Markable("Позиция РУ")]
		public string MarkBoardPosition
		{
			get
			{
				// Returns "X" when there is no group or the group's MainOwner is not an
				// ILabeledObject; otherwise it returns the owner's marking, e.g. a board marked
				// "ЩР1" gives "ЩР1".
				CaeFider fider = this.Group;
				if (fider == null)
					return "X";
				ILabeledObject parent = fider.MainOwner as ILabeledObject;
				if (parent == null)
					return "X";
				return parent.Marking;
			}
		}

		[Markable("№ группы РУ")]
		[NoteField(Text = "№ группы РУ")]
		public string MarkGroupNumber
		{
			get
			{
				CaeFider fider = this.Group;
				if (fider == null)
					return "X";
				// Returned as the group stores it, without formatting.
				return fider.GroupNumber;
			}
		}

		[UgoProperty]
		public double MountingHeight
		{
			get { return _mountingHeight; }
			set { _mountingHeight = value; }
		}

		public override Enum Image
		{
			get { return Galmeria.ObjectLib.WireCommon.Images.Case; }
		}


		private Boolean _isSpec = true;

		[UgoProperty]
		[Property(Text = "Выводить в спецификацию", Category = "Характеристики")]
		public Boolean IsSpec
		{
			get { return _isSpec; }
			set { _isSpec = value; }
		}

		private int _dbId = -1;
		[UgoProperty]
		[Property(Text = "Привязка к БД", Category = "Параметры БД", ReadOnly = false)]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
		[PropPageButton(Text = "Привязка к БД", Icon = Galmeria.Data.Images.dbs, HandlerType = typeof(DbIdEditorButtonHandler))]
		[TypeConverter(typeof(DbIdConverter))]
		public int DbId
		{
			get { return _dbId; }
			set
			{
				// Zero is stored as -1, so both values read back as -1 and mean unbound. Any other
				// value, including other negatives, is kept as given.
				if (value == 0)
				{
					_dbId = -1;
					return;
				}
				_dbId = value;
			}
		}

		public Type DbIdType
		{
			// Needs the empty object to be registered first, because GetType on a null empty
			// reference throws.
			get { return EmptyDbRef().GetType(); }
		}

		protected override int GetDbId()
		{
			return DbId;
		}

		List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
		{
			get
			{
				// A fresh empty list on every call: a box has no child report rows, and changes a
				// caller makes to the list are lost.
				return new List<IDbSpecificationObject>();
			}
		}

		/// <summary>
		/// Defaults to one piece per box in the specification.
		/// </summary>
		private double _specCount = 1;

		/// Количество
		[SpecField(Text = "Количество, шт")]
		public double SpecCount
		{
			get { return _specCount; }
			set { _specCount = value; }
		}

		public override string ToString()
		{
			// Relies on Db being non-null; a DbRef of another type makes this throw.
			return Db.DbName;
		}

		public int SplitCount
		{
			get { return _splitCount; }
			set { _splitCount = value; }
		}

		public double MaxSection
		{
			get { return _maxSection; }
			set { _maxSection = value; }
		}

		public void SetDataFromOutCabels()
		{
			// Every outgoing cable counts as a split, but only cables with a WireCable add to the
			// section maximum. For example, cables of 2.5 and 4 plus one without a wire give
			// SplitCount 3 and MaxSection 4.
			_splitCount = OutCabels.Count;
			// Reset before the scan so a larger section from an earlier call does not survive;
			// with no cables it stays 0.
			_maxSection = 0;
			double section;
			foreach (ElGroupCable cable in OutCabels)
			{
				if (cable.WireCable != null)
				{
					section = cable.WireCable.SectionalAreaL;
					if (section > _maxSection)
					{
						_maxSection = section;
					}
				}
			}
		}

		private ClearableList<ElGroupCable> _outCabels = new ClearableList<ElGroupCable>();

		public List<ElGroupCable> OutCabels
		{
			get
			{
				// Returns the wrapped list itself, which callers fill before calling
				// SetDataFromOutCabels.
				return _outCabels.Value;
			}
		}

		/// <summary>
		/// Room and floor start null and are reachable only through the explicit IBuildingInfoMark
		/// members.
		/// </summary>
		private ClearableSetNull<ScsRoomContour> _roomObj = new ClearableSetNull<ScsRoomContour>(null);

		ScsRoomContour IBuildingInfoMark.RoomObj
		{
			get { return _roomObj.Value; }
			set { _roomObj.Value = value; }
		}

		private ClearableSetNull<ScsFloorContour> _floorObj = new ClearableSetNull<ScsFloorContour>(null);

		SCS.ScsFloorContour IBuildingInfoMark.FloorObj
		{
			get { return _floorObj.Value; }
			set { _floorObj.Value = value; }
		}

		private string _NumberInProjectMark = "";

		[Markable("№ сквозной")]
		public virtual string NumberInProjectMark
		{
			get { return _NumberInProjectMark; }
			set { _NumberInProjectMark = value; }
		}

		private string _BuildinkMark = "";

		[Markable("№ здания")]
		public string BuildinkMark
		{
			get { return _BuildinkMark; }
			set { _BuildinkMark = value; }
		}


		private string _FloorMark = "";

		[Markable("№ этажа")]
		public string FloorMark
		{
			get { return _FloorMark; }
			set { _FloorMark = value; }
		}


		private string _RoomMark = "";

		[Markable("№ помещения")]
		public string RoomMark
		{
			get { return _RoomMark; }
			set { _RoomMark = value; }
		}


		private string _NumberInBuildingMark = "";

		[Markable("№ в здании")]
		public string NumberInBuildingMark
		{
			get { return _NumberInBuildingMark; }
			set { _NumberInBuildingMark = value; }
		}

		private string _NumberInFloorMark = "";

		[Markable("№ на этаже")]
		public string NumberInFloorMark
		{
			get { return _NumberInFloorMark; }
			set { _NumberInFloorMark = value; }
		}


		private string _NumberInRoomMark = "";

		[Markable("№ в помещении")]
		public string NumberInRoomMark
		{
			get { return _NumberInRoomMark; }
			set { _NumberInRoomMark = value; }
		}

		public class CaseMarkResolver : IBuildingInfoMarkResolver
		{
			/// <summary>
			/// Only AcadNode areas are handled, so an ElCase that is not an AcadNode adds nothing.
			/// Child boxes are added before the ElCase area itself.
			/// </summary>
			void IBuildingInfoMarkResolver.ProcessAreaObject(IAreaObject obj, List<IBuildingInfoMark> list)
			{
				AcadNode node = obj as AcadNode;
				if (node == null)
					return;
				List<ElDbCase> dbCaseList = node.GetChildren<ElDbCase>(typeof(ElDbCase));
				foreach (ElDbCase elDbCase in dbCaseList)
				{
					list.Add(elDbCase);
				}
				if (obj is ElCase)
				{
					list.Add(obj as IBuildingInfoMark);
				}
				
			}

			public CaseMarkResolver()
			{
			}
		}


		public class EmptyCaseMarkResolver : IBuildingInfoMarkResolver
		{
			/// <summary>
			/// Leaves the list unchanged, so the area adds no objects to marking.
			/// </summary>
			void IBuildingInfoMarkResolver.ProcessAreaObject(IAreaObject obj, List<IBuildingInfoMark> list)
			{
			}

			public EmptyCaseMarkResolver()
			{
			}
		}
	}
}
