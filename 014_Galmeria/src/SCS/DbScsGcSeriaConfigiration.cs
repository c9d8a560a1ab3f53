/*
 * Stores in the database a cable tray series' set of connecting fittings, kept as the kit's
 * Children. When first created in the database, it fills those children with one fitting of each
 * kind and variant. Typed properties then find each one again by its type and, where needed, by a
 * bend, triple, cross or passage discriminator. It also shapes the kit's structure tree: the
 * categories follow a fixed order, and a checkable menu toggle hides disabled fittings. The tree
 * control is only captured when DbPropertyCustomControl is read, so filter changes made before
 * that have no tree to act on.
 */
using System;
using Galmeria.Reflection;
using Galmeria.Data;
using Galmeria.Data.Forms;
using Galmeria.Studio.Tree;
using System.Collections.Generic;
using Galmeria.Studio.Reflection;
using Galmeria.Data.Forms.WPF;
using Galmeria.Wpf.PropertyGrid.Editors;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.ObjectLib.WireCommon;

namespace Galmeria.SCS
{
	/// <summary>
	/// Универсальная конфигурация соединительных элементов лотка(кабеленесущей системы).
	/// </summary>
	[ DataType( Text = "Конфигурации соединительных элементов", Category = @"Кабеленесущие системы\Лотки" ) ]
	[ ItemSerializable ]
   [DbConverter( typeof( DbScsGcSeriaConfigirationConverter ) )]
   public class DbScsGcSeriaConfigiration : DbKit, INotSpecExtraEquipment, IItemPermanentMenuItems
	{
		public DbScsGcSeriaConfigiration()
		{
			IsCategorized = true;
			ShowTree = true;
		}

		/// <summary>
		/// Tree of the kit structure viewer, captured by the DbPropertyCustomControl getter. It
		/// stays null until that getter sees a KitStructViewer, and RunFilter does nothing while it
		/// is null.
		/// </summary>
		private ITreeControl _kitViewTreeControl;

		public override IDbPropertyCustomControl DbPropertyCustomControl
		{
			get
			{
				// If the base control is not a KitStructViewer, result is null and the tree
				// captured earlier, if any, is kept and configured again.
				var result = base.DbPropertyCustomControl as KitStructViewer;
				if( result != null )
				{
					_kitViewTreeControl = result.TreeControl;
				}
				if( _kitViewTreeControl != null )
				{
					// Items whose parent is this configuration, the fittings directly under it,
					// are not expanded; deeper levels are.
					_kitViewTreeControl.ExpandFilter = item => !( item.Parent is DbScsGcSeriaConfigiration );
				}
				// The filter is reapplied on every request, so a newly captured tree reflects the
				// current IsShowVisibleFittings.
				RunFilter();
				return result;
			}
		}

		/// <summary>
		/// Orders category names by their position in _sorter, so two listed names compare by
		/// index. A name that is listed sorts after one that is not (i found, j missing returns 1).
		/// Two unlisted names fall back to string.CompareTo.
		/// </summary>
		internal class GcCategoryComparer : IComparer<string>
		{
			int IComparer<string>.Compare( string x, string y )
			{
				var i = _sorter.IndexOf( x );
				var j = _sorter.IndexOf( y );

				if( i != -1 && j != -1 )
				{
					return i.CompareTo( j );
				}
				else
					if( i != -1 )
					{
						return 1;
					}
					else
						if( j != -1 )
						{
							return -1;
						}
				return x.CompareTo( y );
			}

			/// <summary>
			/// Ranking is the position in this list. IndexOf matches by exact string equality, so a
			/// category text differing by even one character counts as unlisted.
			/// </summary>
			private static List<string> _sorter = new List<string>( new string[] { "Секция прямая", "Секция угловая горизонтальная", "Секция угловая вертикальная внутренняя",
				"Секция угловая вертикальная внешняя", "Секция угловая вертикальная универсальная", "Секция Т-образная горизонтальная", "Секция X-образная горизонтальная",
				"Секция соединительная переходная", "Соединитель на стык", "Торцевая заглушка" } );
		}
		/// <summary>
		/// Single shared instance returned by KitCategoryComparer.
		/// </summary>
		internal static GcCategoryComparer CategoryComparer = new GcCategoryComparer();

		public override IComparer<string> KitCategoryComparer
		{
			get
			{
				return CategoryComparer;
			}
		}

		/// <summary>
		/// The label shows "-" until one is assigned.
		/// </summary>
		private string _dbLabel = "-";
		private string _dbName = string.Empty;
		private string _dbDescription = string.Empty;
		private string _dbCatalog = string.Empty;

		/// <summary>
		/// Text always mirrors DbLabel. Assignments are discarded, so the displayed name changes
		/// only through DbLabel.
		/// </summary>
		public override string Text
		{
			get
			{
				return DbLabel;
			}
			set
			{
				//ignore
			}
		}

		/// <summary>
		/// Default fittings are added before the base creation logic runs.
		/// </summary>
		public override void OnCreateInDb()
		{
			CreateDefault();
			base.OnCreateInDb();
		}

		/// <summary>
		/// The attribute Name differs from the property name: DbLabel is stored as "DbName" and
		/// DbName as "DbDescription". Renaming either side changes which stored field each property
		/// binds to. OnTextChanged is raised because Text returns this value.
		/// </summary>
		[ DataFieldPrimitive( Name = "DbName", Text = "Обозначение", Main = true, Category = "1. Общие параметры" ), PropertyOrder( 100 ) ]
		public string DbLabel
		{
			get
			{
				return _dbLabel;
			}
			set
			{
				_dbLabel = value;
				OnTextChanged();
			}
		}

		[ DataFieldPrimitive( Name = "DbDescription", Text = "Наименование", MaxLength = 4096, Category = "1. Общие параметры" ), PropertyOrder( 102 ) ]
		public override string DbName
		{
			get { return _dbName; }
			set { _dbName = value; }
		}

        [DataFieldPrimitive(Name = "Description", Text = "Описание", MaxLength = 4096, Category = "1. Общие параметры", EditorType = typeof(MultilineEditor)), PropertyOrder(103)]
		public string DbDescription
		{
			get { return _dbDescription; }
			set { _dbDescription = value; }
		}

		[ DataFieldPrimitive( Text = "Каталог", MaxLength = 4096, Category = "1. Общие параметры", Description = @"Для организации сложной иерархии используйте символ '\' для разделения ступеней." ), PropertyOrder( 104 ) ]
		public string DbCatalog
		{
			get { return _dbCatalog; }
			// Setting the catalog also sets the inherited Category, keeping both equal.
			set { Category = _dbCatalog = value; }
		}

		/// <summary>
		/// Adds 21 children: the segment, the partition, and every variant that the lookup
		/// properties below search for. Calling it again appends duplicates, and the lookups then
		/// return the first match.
		/// </summary>
		public void CreateDefault()
		{
			Children.Add( new DbGcStrightSegment() );
			Children.Add( new DbGcStrightPartition() );
			Children.Add( new DbGcHBend() { BendType = ScsBendTypeEnum.DIRECT } );
			Children.Add( new DbGcHBend() { BendType = ScsBendTypeEnum.ANGLE_45 } );
			Children.Add( new DbGcHBend() { BendType = ScsBendTypeEnum.OPTIONAL } );
			Children.Add( new DbGcHBend() { BendType = ScsBendTypeEnum.OPTIONAL_0_45 } );
			Children.Add( new DbGcVBendInner() { BendType = ScsVerticalBendTypeEnum.ANGLE_90 } );
			Children.Add( new DbGcVBendInner() { BendType = ScsVerticalBendTypeEnum.ANGLE_45 } );
			Children.Add( new DbGcVBendInner() { BendType = ScsVerticalBendTypeEnum.ANGLE_0_90 } );
			Children.Add( new DbGcVBendOuter() { BendType = ScsVerticalBendTypeEnum.ANGLE_90 } );
			Children.Add( new DbGcVBendOuter() { BendType = ScsVerticalBendTypeEnum.ANGLE_45 } );
			Children.Add( new DbGcVBendOuter() { BendType = ScsVerticalBendTypeEnum.ANGLE_0_90 } );
			Children.Add( new DbGcVBendUniversal() );
			Children.Add( new DbGcTriple() { TripleType = 0 } );
			Children.Add( new DbGcTriple() { TripleType = 1 } );
			Children.Add( new DbGcCross() { CrossType = 0 } );
			Children.Add( new DbGcCross() { CrossType = 1 } );
			Children.Add( new DbGcMsPassage() { PassageType = 0 } );
			Children.Add( new DbGcMsPassage() { PassageType = 1 } );
			Children.Add( new DbGcMsJoint() );
			Children.Add( new DbGcMsCork() );
		}

		public DbGcStrightSegment GutterSegment
		{
			get
			{
				return GetChild<DbGcStrightSegment>();
			}
		}

		/// <summary>
		/// Unlike the other lookups, a missing partition is created and added here, so merely
		/// reading this property can modify Children.
		/// </summary>
		public DbGcStrightPartition GutterPartition
		{
			get
			{
				var item = GetChild<DbGcStrightPartition>();
				if( item == null )
				{
					item = new DbGcStrightPartition();
					Children.Add( item );
				}
				return item;
			}
		}

		/// <summary>
		/// This and the other "Old" lookups return the first child of that exact type, or null if
		/// none exists; CreateDefault adds none of them.
		/// </summary>
		public DbGcGutterSeria GutterOld
		{
			get
			{
				return GetChild<DbGcGutterSeria>();
			}
		}

		public DbGcMsPartition PartitionOld
		{
			get
			{
				return GetChild<DbGcMsPartition>();
			}
		}

		public DbGcMsCover CoverOld
		{
			get
			{
				return GetChild<DbGcMsCover>();
			}
		}

		/// <summary>
		/// The horizontal bend lookups scan Children in order and return the first DbGcHBend with
		/// the matching BendType, or null. Here DIRECT backs HBend90; OPTIONAL and OPTIONAL_0_45
		/// back HBend0to90 and HBend0to45.
		/// </summary>
		public DbGcHBend HBend90
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcHBend;
					if( it != null && it.BendType == ScsBendTypeEnum.DIRECT )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcHBend HBend45
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcHBend;
					if( it != null && it.BendType == ScsBendTypeEnum.ANGLE_45 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcHBend HBend0to45
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcHBend;
					if( it != null && it.BendType == ScsBendTypeEnum.OPTIONAL_0_45 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcHBend HBend0to90
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcHBend;
					if( it != null && it.BendType == ScsBendTypeEnum.OPTIONAL )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcMsBend HBendOld
		{
			get
			{
				return GetChild<DbGcMsBend>();
			}
		}

		/// <summary>
		/// Inner and outer vertical bends pair ANGLE_90, ANGLE_45 and ANGLE_0_90 with the 90, 45
		/// and 0to90 properties. CreateDefault adds one of each for both types.
		/// </summary>
		public DbGcVBendInner VBendInner90
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcVBendInner;
					if( it != null && it.BendType == ScsVerticalBendTypeEnum.ANGLE_90 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcVBendInner VBendInner45
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcVBendInner;
					if( it != null && it.BendType == ScsVerticalBendTypeEnum.ANGLE_45 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcVBendInner VBendInner0to90
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcVBendInner;
					if( it != null && it.BendType == ScsVerticalBendTypeEnum.ANGLE_0_90 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcMsVerticalInnerBend VerticalBendInnerOld
		{
			get
			{
				return GetChild<DbGcMsVerticalInnerBend>();
			}
		}

		public DbGcVBendOuter VBendOuter90
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcVBendOuter;
					if( it != null && it.BendType == ScsVerticalBendTypeEnum.ANGLE_90 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcVBendOuter VBendOuter45
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcVBendOuter;
					if( it != null && it.BendType == ScsVerticalBendTypeEnum.ANGLE_45 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcVBendOuter VBendOuter0to90
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcVBendOuter;
					if( it != null && it.BendType == ScsVerticalBendTypeEnum.ANGLE_0_90 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcMsVerticalOuterBend VerticalBendOuterOld
		{
			get
			{
				return GetChild<DbGcMsVerticalOuterBend>();
			}
		}

		public DbGcVBendUniversal VBendUniversal
		{
			get
			{
				return GetChild<DbGcVBendUniversal>();
			}
		}

		/// <summary>
		/// Any nonzero TripleType counts as Y, and only 0 as U. CreateDefault creates types 0 and
		/// 1, so each lookup finds exactly one.
		/// </summary>
		public DbGcTriple TripleY
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcTriple;
					if( it != null && it.TripleType != 0 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcTriple TripleU
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcTriple;
					if( it != null && it.TripleType == 0 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcMsTriple TripleOld
		{
			get
			{
				return GetChild<DbGcMsTriple>();
			}
		}

		/// <summary>
		/// Same split as the triples: a nonzero CrossType is Y, and 0 is U.
		/// </summary>
		public DbGcCross CrossY
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcCross;
					if( it != null && it.CrossType != 0 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcCross CrossU
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcCross;
					if( it != null && it.CrossType == 0 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcMsCross CrossOld
		{
			get
			{
				return GetChild<DbGcMsCross>();
			}
		}

		/// <summary>
		/// PassageType 0 is the horizontal passage; any other value is returned by VPassage.
		/// </summary>
		public DbGcMsPassage HPassage
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcMsPassage;
					if( it != null && it.PassageType == 0 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcMsPassage VPassage
		{
			get
			{
				foreach( IItem item in Children )
				{
					var it = item as DbGcMsPassage;
					if( it != null && it.PassageType != 0 )
					{
						return it;
					}
				}
				return null;
			}
		}

		public DbGcMsJoint Joint
		{
			get
			{
				return GetChild<DbGcMsJoint>();
			}
		}

		public DbGcMsCork Cork
		{
			get
			{
				return GetChild<DbGcMsCork>();
			}
		}

		/// <summary>
		/// On by default, so disabled fittings start out hidden once a tree is captured.
		/// </summary>
		private bool _isShowVisibleFittings = true;

		[ DataFieldPrimitive( Visible = false ), ItemPropertySerializable ]
		public bool IsShowVisibleFittings
		{
			get { return _isShowVisibleFittings; }
			set
			{
				_isShowVisibleFittings = value;
				// Pushes the new setting to the captured tree, if there is one.
				RunFilter();
			}
		}

		private void RunFilter()
		{
			if( _kitViewTreeControl != null )
			{
				_kitViewTreeControl.VisibilityFilter = VisibleFilter;
			}
		}

		/// <summary>
		/// Flips the toggle from the menu item, then calls Kit.OnStructureChanged so the structure
		/// is updated with the new filter.
		/// </summary>
		protected virtual void ShowFittingsVisiblePageClick( MenuItemClickEventArgs eventArgs )
		{
			IsShowVisibleFittings = !IsShowVisibleFittings;
			Kit.OnStructureChanged();
		}

		/// <summary>
		/// Returns true to show an item. With the toggle off every item passes. With it on, only
		/// DbGcMsPart items are tested, and they pass only when IsEnabled is set.
		/// </summary>
		private bool VisibleFilter( IItem item )
		{
			//Главный фильтр !
			if( !IsShowVisibleFittings )
			{
				return true;
			}

			var itm = item as DbGcMsPart;
			if( itm != null )
			{
				if( itm.IsEnabled )
				{
					return true;
				}
				return false;//Если скрыт, то не показываем. Даже если в нем есть включённый потомок.
			}
			else
			{
				return true;// Все что не GcMsPart , показываем.
			}
		}

		public override string ToString()
		{
			return DbLabel;
		}

		/// <summary>
		/// Builds the same single menu item whether or not isReadOnly is set. Checked starts from
		/// the current toggle value, and CheckOnClick lets the menu flip its own check mark
		/// alongside ShowFittingsVisiblePageClick.
		/// </summary>
		public global::System.Collections.Generic.List<ContextMenuCommandItem> GetPermanentMenuItems(bool isReadOnly)
		{
			var result = new List<ContextMenuCommandItem>();
			var hideMenu = new ContextMenuCommandItem()
			{
				Text = "Скрыть неиспользуемые соединительные элементы",
				Image = Galmeria.ObjectLib.WireCommon.Images.Eye,
				ClickDelegate = ShowFittingsVisiblePageClick,
				Checked = IsShowVisibleFittings,
				CheckOnClick = true,
			};
			result.Add( hideMenu );
			return result;
		}

		/// <summary>
		/// Icon used for this configuration in the tree and lists.
		/// </summary>
		public override Enum Image
		{
			get
			{
				return Galmeria.ObjectLib.WireCommon.Images.GcSeriaConfigiration;
			}
		}
	}
}
