/*
 * Describes one gutter entry in a kit and turns it into specification objects. It holds a
 * referenced gutter canal, a connection configuration, a label, lists of branch fittings and
 * covers, and single slots for other fittings. The finders pick a T or X fitting whose arm sizes
 * exactly match a given FittingArmSizes. ChildDbObjects builds the parts list for a run of a given
 * length: the canal itself, then, when a configuration is set, joints and their utilities counted
 * from the canal's segment length. The fitting and cover members are shown only while the static
 * ShowCanalEquip flag of DbCanalMountSystem is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Data = Galmeria.Data;
using Platform = Galmeria.Platform;
using Studio = Galmeria.Studio;
using Reflection = Galmeria.Reflection;
using Acad = Galmeria.Acad;
using Galmeria.Studio.Tree;
using Galmeria.Studio;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Galmeria.SCS.DbObjects;


namespace Galmeria.SCS
{
	[Galmeria.Studio.Reflection.ItemSerializable]
	public class DbGcMsGutter : Data.DbKitItem
	{
		#region Constructors

		/// <summary>
		/// New items are removable by default, so GetMenuItems offers the delete command unless
		/// CanBeRemoved is later cleared or the tree is read-only.
		/// </summary>
		public DbGcMsGutter()
		{
			Text = "Лоток";
			CanBeRemoved = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Starts as a fresh instance rather than null, so GcSeriaConfig can read Gutter.DbSeries
		/// right after construction. If Gutter is later set to null, that getter throws, while
		/// ChildDbObjects returns an empty list instead.
		/// </summary>
		private DbScsGutterCanal _gutter = new DbScsGutterCanal();
		[Data.DatabaseSerializable(PropertyType = Data.DbSerializablePropertyType.Ref)]
		[Reflection.Property(Text = "Лоток", Category = "1. Характеристики", EditorType = typeof(Data.DbEditorExistObject))]
		[Reflection.PropertyOrder(102)]
		public DbScsGutterCanal Gutter { get { return _gutter; } set { _gutter = value; } }

		/// <summary>
		/// Null until assigned; while it is null, ChildDbObjects emits only the canal and no joints
		/// or joint utilities.
		/// </summary>
		private DbScsGcSeriaConfigiration _gutterConfig;
		[Data.DatabaseSerializable(PropertyType = Data.DbSerializablePropertyType.Ref)]
		[Reflection.PropertyOrder(103)]
		[Reflection.Property(Text = "Конфигурация соединений", Category = "1. Характеристики", EditorType = typeof(Data.DbEditorExistObject))]
		public DbScsGcSeriaConfigiration GutterConfig { get { return _gutterConfig; } set { _gutterConfig = value; } }

		private string _gutterLabel = "A";
		[Data.DatabaseSerializable]
		[Reflection.PropertyOrder(101)]
		[Reflection.Property(Text = "Обозначение лотка")]
		public string GutterLabel { get { return _gutterLabel; } set { _gutterLabel = value; } }

		/// <summary>
		/// Has no serialization attribute and is checked only by GetMenuItems, together with
		/// isReadOnly.
		/// </summary>
		public bool CanBeRemoved { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Returns an empty list when the item is read-only or not removable; otherwise it returns
		/// one delete command.
		/// </summary>
		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			var result = new List<ContextMenuCommandItem>();

			if (CanBeRemoved && !isReadOnly)
			{
				var item = new ContextMenuCommandItem("Удалить");
				item.Image = Platform.Images.Delete;
				// The handler detaches this item from its current parent and does nothing if the
				// item has no parent or the parent no longer lists it, so repeated clicks cannot
				// fail.
				item.ClickDelegate = delegate(MenuItemClickEventArgs eventArgs)
				{
                    if (Parent == null)
                        return;

                    if (Parent.Children.Contains(this))
                        Parent.Children.Remove(this);
				};
				result.Add(item);
			}

			return result;
		}

		#endregion

		public override Enum Image
		{
			get { return Acad.Images.Galmeria; }
		}

		/// <summary>
		/// The list properties have no setters, so callers fill them in place; GetTriple and
		/// GetCross search only these lists.
		/// </summary>
		private List<DbScsGcFitting> _dbTriples = new List<DbScsGcFitting>();
		[Reflection.Property(Text = "Ответвитель Т-образный"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public List<DbScsGcFitting> DbTriples { get { return _dbTriples; } }

		private List<DbScsGcCoverUnit> _dbTripleCovers = new List<DbScsGcCoverUnit>();
		[Reflection.Property(Text = "Крышка (Секция Т-образная горизонтальная)"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public List<DbScsGcCoverUnit> DbTripleCovers { get { return _dbTripleCovers; } }

		private List<DbScsGcFitting> _dbCrosses = new List<DbScsGcFitting>();
		[Reflection.Property(Text = "Ответвитель Х-образный"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public List<DbScsGcFitting> DbCrosses { get { return _dbCrosses; } }

		private List<DbScsGcCoverUnit> _dbCrossCovers = new List<DbScsGcCoverUnit>();
		[Reflection.Property(Text = "Крышка (Секция Х-образная горизонтальная)"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public List<DbScsGcCoverUnit> DbCrossCovers { get { return _dbCrossCovers; } }

		private List<DbScsGcFitting> _dbPassages = new List<DbScsGcFitting>();
		[Reflection.Property(Text = "Соединитель переходной горизонтальный"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public List<DbScsGcFitting> DbPassages { get { return _dbPassages; } }

		private List<DbScsGcCoverUnit> _dbPassageCovers = new List<DbScsGcCoverUnit>();
		[Reflection.Property(Text = "Крышка (Секция переходная горизонтальная)"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public List<DbScsGcCoverUnit> DbPassageCovers { get { return _dbPassageCovers; } }

		#region DbObjects

		[Reflection.Property(Text = "Соеденение на стык"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public DbScsGcFitting DbJoint { get; set; }

		[Reflection.Property(Text = "Крышка"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public DbScsGutterCover DbCover { get; set; }

		[Reflection.Property(Text = "Перегородка"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public DbScsGutterPartition DbPartition { get; set; }

		[Reflection.Property(Text = "Плоский угол"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public DbScsGcFitting DbBend { get; set; }

		[Reflection.Property(Text = "Крышка (Секция угловая)"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public DbScsGcCoverUnit DbBendCover { get; set; }

		[Reflection.Property(Text = "Угол вертикальный внутренний"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public DbScsGcFitting DbInnerBend { get; set; }
		
		[Reflection.Property(Text = "Угол вертикальный внешний"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public DbScsGcFitting DbOuterBend { get; set; }

		[Reflection.Property(Text = "Крышка (Секция угловая вертикальная внутренняя)"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public DbScsGcCoverUnit DbInnerBendCover { get; set; }

		[Reflection.Property(Text = "Крышка (Секция угловая вертикальная внешняя)"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public DbScsGcCoverUnit DbOuterBendCover { get; set; }

		[Reflection.Property(Text = "Торцевая заглушка"), Reflection.DynamicPropertyFilter("ShowCanalEquip", "True")]
		public DbScsGcFitting DbCork { get; set; }

		#endregion

		/// <summary>
		/// The value is always derived from Gutter.DbSeries, and the setter discards what is
		/// assigned. After loading, the stored value is therefore replaced by whatever series the
		/// referenced canal carries.
		/// </summary>
		[Reflection.PropertyOrder(200), Reflection.Property(Text = "Ссылка на серию конфигураций лотков", Category = "2. Серии конфигурации", TypeConverter = typeof(Data.DbValueListConverter<string>), Visible = false), Data.DatabaseSerializable(PropertyType = Data.DbSerializablePropertyType.Primitive)]
		public string GcSeriaConfig
		{
			get { return Gutter.DbSeries; }
			set { /* do nothing */ }
		}

		/// <summary>
		/// Constant type paired with GcSeriaConfig, next to the constant field name returned by
		/// CcSeriaField.
		/// </summary>
		public Type GcSeriaConfigTable
		{
			get
			{
				return typeof(DbScsGcSeriaConfigiration);
			}
		}

		public string CcSeriaField
		{
			get
			{
				return "GutterSeria";
			}
		}

		#region Finders

		/// <summary>
		/// Linear search that returns the first triple whose main branch equals the larger arm
		/// (MaxD by MaxW) and whose outgoing branch equals the smaller arm (MinD by MinW).
		/// Comparison is exact equality, and the method returns null when nothing matches.
		/// </summary>
		public DbScsGcFitting GetTriple(FittingArmSizes sizes)
		{
			foreach (DbScsGcFitting triple in DbTriples)
			{
				if (triple.HeightMainBranch == sizes.MaxD && triple.WidthMainBranch == sizes.MaxW && triple.HeightOutBranch == sizes.MinD && triple.WidthOutBranch == sizes.MinW)
					return triple;
			}

			return null;
		}

		/// <summary>
		/// Same exact-match search over DbCrosses, using branch 1 for the larger arm and branch 2
		/// for the smaller.
		/// </summary>
		public DbScsGcFitting GetCross(FittingArmSizes sizes)
		{
			foreach (DbScsGcFitting cross in DbCrosses)
			{
				if (cross.Height1Branch == sizes.MaxD && cross.Width1Branch == sizes.MaxW && cross.Height2Branch == sizes.MinD && cross.Width2Branch == sizes.MinW)
					return cross;
			}

			return null;
		}

		#endregion

		/// <summary>
		/// The canal entry is counted by length, not by pieces. Joints are counted only when the
		/// canal has a positive segment length and a configuration is set, so a zero SegLength
		/// never reaches the division.
		/// </summary>
		internal List<Acad.IDbSpecificationObject> ChildDbObjects(double length)
		{
			var dbObjects = new List<Acad.IDbSpecificationObject>();

			if(Gutter == null)
				return dbObjects;

			var gutterObject = new SpecGutterCanalRefToDb();
			gutterObject.DbId = Gutter.DbId;
			gutterObject.SpecCount = length;
			dbObjects.Add(gutterObject);

			if (Gutter.SegLength > 0 && GutterConfig != null)
			{
				// Example: length 10, SegLength 3, Coef 1 gives Ceiling(3.33) = 4 segments, so 4,
				// then 3 joints after the decrement. With Coef 2 the result is 8, then 7. The cast
				// truncates, so Coef 0.5 with 3 segments gives 1.5, then 1, then 0.
				var jointCount = (int)(Math.Ceiling(length / Gutter.SegLength) * GutterConfig.Joint.Coef);
				// The decrement runs only above zero: n segments need n - 1 joints, and a zero
				// count stays zero.
				if (jointCount > 0)
					jointCount--;

				// The joint item itself needs all three conditions, but the utilities below are
				// added with the same count even when the joint is disabled or unused.
				if (GutterConfig.Joint.IsEnabled && DbJoint != null && GutterConfig.Joint.IsUse)
				{
					var gutterJoint = new ScsGcFitting();
					gutterJoint.FittingType = ScsGutterFittingTypeEnum.JOINT;
					gutterJoint.DbId = DbJoint.DbId;
					gutterJoint.SpecCount = jointCount;
					dbObjects.Add(gutterJoint);
				}

				dbObjects.AddRange(Acad.DbUtilityUnit.GetUtilities(GutterConfig.Joint, jointCount));
			}

			return dbObjects;
		}

		internal List<Acad.IDbSpecificationObject> GetFittingDbObjects(ScsGutterFittingTypeEnum fittingType, int dbId, FittingArmSizes sizes)
		{

			var dbObjects = new List<Acad.IDbSpecificationObject>();

			var equip = new ScsGcFitting();
			equip.FittingType = fittingType;
			equip.DbId = -1;


			var gutterSupplement = new SpecGutterSupplementRefToDb();


			if (equip.DbId > 0)
				dbObjects.Add(equip);

			if (gutterSupplement.DbId > 0)
				dbObjects.Add(gutterSupplement);

			return dbObjects;
		}

		/// <summary>
		/// Reads a static value, so every gutter shows or hides its fitting members together; the
		/// DynamicPropertyFilter attributes above refer to this property by name.
		/// </summary>
		[Reflection.Property(Visible = false)]
		public bool ShowCanalEquip { get { return DbCanalMountSystem.ShowCanalEquipStatic; } }

	}
}
