/*
 * Configures a tube run as a DbCanalMountSystem. It holds the chosen DbScsTubeCanal, a DbTbMsMount
 * child created when the object is added to the database, and CanalFittings shown by a check
 * command. GetDbObjects turns a run length into the tube entry plus post utilities whose count
 * comes from the mount's PostDistance. The angle, triple and cross series are resolved from
 * configuration records whose TubeSeria matches the tube's series, falling back to the tube's own
 * series. Each series comes with a table type, field name and fitting-type filter. Two static
 * members, the empty-object reference and AutomaticallyCalculatePost, are shared by all instances.
 * DbTbMsBend, DbTbMsTriple and DbTbMsCross hold chosen fittings and print their names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using Acad = Galmeria.Acad;
using Data = Galmeria.Data;
using Studio =Galmeria.Studio;
using Reflection = Galmeria.Reflection;
using Galmeria.Studio.Tree;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Galmeria.Acad;
using Galmeria.Utils;
using Galmeria.Platform;
using Galmeria.SCS.DbObjects;
using Galmeria.SCS;

namespace Galmeria.SCS
{
	[Galmeria.Studio.Reflection.ItemSerializable]
	[Galmeria.Data.DataType(Text = "Конфигурации трасс труб",
		Category = @"Кабеленесущие системы\Конфигурации КНС")]
	public class DbTbMountSystem : DbCanalMountSystem
	{
		#region Constructors

		public DbTbMountSystem()
		{
			IsCategorized = true;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Base commands come first; the fitting check command is appended only when editing is
		/// allowed.
		/// </summary>
		public override List<Studio.Tree.ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			var result = new List<Studio.Tree.ContextMenuCommandItem>();
			result.AddRange(base.GetMenuItems(isReadOnly));

			if (!isReadOnly)
			{
				var menuItem = new Studio.Tree.ContextMenuCommandItem { Text = "Проверить подбор соединительных элементов" };
				menuItem.Image = ObjectLib.WireCommon.Images.ChooseButton;
				menuItem.ClickDelegate = LinkItemClick;
				result.Add(menuItem);
			}

			return result;
		}

		/// <summary>
		/// Links this system through the tube adaptor service before the dialog is built, so the
		/// modal form displays CanalFittings as it stands after linking. Cancel is hidden, so the
		/// form serves for viewing and confirming only.
		/// </summary>
		private void LinkItemClick(Studio.Tree.MenuItemClickEventArgs eventArgs)
		{
			var dbAdaptorService = ScsWireCommonModule.TbDbAdaptorService;
			dbAdaptorService.LinkToDbTb(this);

			var form = new Studio.Forms.UppForm();
			form.Text = "Проверка подбора соединительных элементов";
			form.Upp.ShowToolStrip = false;
			form.ShowCancelButton = false;
			form.SelectObject(CanalFittings);
			form.ShowDialog();
		}

		/// <summary>
		/// Adds the mount child that Mount and PostDistance rely on; without it PostDistance throws
		/// and GetDbObjects adds no posts.
		/// </summary>
		public override void OnCreateInDb()
		{
			var dbMsMount = new DbTbMsMount();
			Children.Add(dbMsMount);
		}

		/// <summary>
		/// The "as" cast sets TubeCanal to null when given anything other than a DbScsTubeCanal,
		/// which clears the tube.
		/// </summary>
		public override void SetCanal(object canal)
		{
			TubeCanal = canal as DbScsTubeCanal;		
		}

		#endregion

		#region Properties

		[Reflection.PropertyOrder(102), Reflection.Property(Text = "Труба", Category = "2. Труба", EditorType = typeof(Data.DbEditorExistObject)), Data.DataFieldParent(Text = "Труба", Category = "2. Труба")]
		public virtual DbScsTubeCanal TubeCanal
		{
			get { return _canal; }
			set { _canal = value; }
		}

		public DbTbMsMount Mount { get { return GetChild<DbTbMsMount>(); } }

		public static Data.IDbObject EmptyObjRef { get { return _dbEmptyRef; } }

		#endregion

		#region Static

		/// <summary>
		/// Static, so one reference is shared by every instance and the last SetEmptyObject call
		/// wins.
		/// </summary>
		private static Data.IDbObject _dbEmptyRef = null;

		public override void SetEmptyObject(Data.IDbObject emptyObject)
		{
			_dbEmptyRef = emptyObject;
		}

		#endregion

		#region IMountSystem Members

		public override void LinkToDb()
		{
			var service = ScsWireCommonModule.TbDbAdaptorService;
			service.LinkToDbTb(this);
		}

		/// <summary>
		/// Returns an empty list without a tube. Otherwise the tube is counted by length and posts
		/// are counted per started PostDistance: length 10 with PostDistance 3 gives Ceiling(3.33)
		/// = 4 posts, with no minus one as in the gutter joint count.
		/// </summary>
		public override List<IDbSpecificationObject> GetDbObjects(double length)
		{
			var dbObjects = new List<IDbSpecificationObject>();

			if (TubeCanal == null)
				return dbObjects;

			var tube = new SpecTubeCanalRefToDb();
			tube.DbId = TubeCanal.DbId;
			tube.SpecCount = length;
			dbObjects.Add(tube);

			// Posts are skipped when there is no mount child, when the distance is not positive
			// (which also keeps the division safe), or when the static flag is off.
			if (Mount != null && Mount.PostDistance > 0 && AutomaticallyCalculatePost)
			{
				int cnt = (int) Math.Ceiling(length/Mount.PostDistance);

				dbObjects.AddRange(DbUtilityUnit.GetUtilities(Mount, cnt));
			}

			return dbObjects;
		}

		#endregion

		#region StaticProperties

		/// <summary>
		/// A static flag, so turning it off stops post calculation for every tube system at once.
		/// </summary>
		private static bool _automaticallyCalculatePost = true;
		public static bool AutomaticallyCalculatePost
		{
			get { return _automaticallyCalculatePost; }
			set { _automaticallyCalculatePost = value; }
		}

		#endregion Properties

		public TubeCanalFittings CanalFittings
		{
			get
			{
				return _canalFittings;
			}
			set
			{
				_canalFittings = value;
			}
		}

		#region Configurations

		private DbScsTubeCanal _canal;
		private TubeCanalFittings _canalFittings;

		/// <summary>
		/// Picks the first record passing the predicate, meaning one whose TubeSeria equals the
		/// tube's DbSeries, and returns its CrossSeria. With no such record it returns the tube's
		/// own series, and with no tube it returns an empty string.
		/// </summary>
		public string CrossSeriaValue
		{
			get
			{
				var dsConfigs = DataSource.Select(delegate(DbScsTubeSeriaConfigiration seria)
				{
					if (seria == null)
						return false;

					var canal = TubeCanal;
					if (canal == null)
						return false;

					if (seria.TubeSeria != canal.DbSeries)
						return false;

					return true;
				});

				if (dsConfigs.Length > 0)
					return dsConfigs[0].CrossSeria;

				if (TubeCanal != null)
					return TubeCanal.DbSeries;

				return String.Empty;
			}
		}

		/// <summary>
		/// Same lookup as CrossSeriaValue, returning TripleSeria from the first matching record.
		/// </summary>
		public string TripleSeriaValue
		{
			get
			{
				var dsConfigs = DataSource.Select(delegate(DbScsTubeSeriaConfigiration seria)
				{
					if (seria == null)
						return false;

					var canal = TubeCanal;
					if (canal == null)
						return false;

					if (seria.TubeSeria != canal.DbSeries)
						return false;

					return true;
				});

				if (dsConfigs.Length > 0)
					return dsConfigs[0].TripleSeria;

				if (TubeCanal != null)
					return TubeCanal.DbSeries;

				return String.Empty;
			}
		}

		/// <summary>
		/// Same lookup again, returning AngleSeria from the first matching record.
		/// </summary>
		public string AngleSeriaValue
		{
			get
			{
				var dsConfigs = DataSource.Select(delegate(DbScsTubeSeriaConfigiration seria)
				{
					if (seria == null)
						return false;

					var canal = TubeCanal;
					if (canal == null)
						return false;

					if (seria.TubeSeria != canal.DbSeries)
						return false;

					return true;
				});

				if (dsConfigs.Length > 0)
					return dsConfigs[0].AngleSeria;

				if (TubeCanal != null)
					return TubeCanal.DbSeries;

				return String.Empty;
			}
		}

		/// <summary>
		/// Forwards to the mount child with no null check, so both the getter and the setter throw
		/// if the child is missing.
		/// </summary>
		public override double PostDistance
		{
			get
			{
				return Mount.PostDistance;
			}
			set
			{
				Mount.PostDistance = value;
			}
		}

		/// <summary>
		/// Derived from the tube series and marked NotSerialize; the setter discards input, and an
		/// empty string stands for no tube.
		/// </summary>
		[Reflection.PropertyOrder(199), Data.DatabaseSerializable(PropertyType = Data.DbSerializablePropertyType.Primitive, NotSerialize = true)]
		public string TubeConfiguration
		{
			get 
			{ 
				if(TubeCanal == null)
					return string.Empty;
				return TubeCanal.DbSeries; 
			}
			set { /* do nothing */ }
		}

		public Type TubeConfigurationTable
		{
			get
			{
				return typeof(DbScsTubeSeriaConfigiration);
			}
		}

		public string TubeConfigurationField
		{
			get
			{
				return "TubeSeria";
			}
		}

		[Reflection.PropertyOrder(200), Data.DatabaseSerializable(PropertyType = Data.DbSerializablePropertyType.Primitive, NotSerialize = true)]
		public string TubeSeria
		{
			get { 
				if(TubeCanal == null)
					return string.Empty;
				return TubeCanal.DbSeries;  
			}
			set { /* do nothing */ }
		}

		public Type TubeSeriaTable
		{
			get
			{
				return typeof(DbScsTubeCanal);
			}
		}

		public string TubeSeriaField
		{
			get
			{
				return "Series";
			}
		}

		[Reflection.PropertyOrder(201), Data.DatabaseSerializable(PropertyType = Data.DbSerializablePropertyType.Primitive, NotSerialize = true)]
		public string AngleSeria 
		{
			get
			{
				return AngleSeriaValue;
			}
			set { /* do nothing */ }
		}

		public Type AngleSeriaTable
		{
			get
			{
				return typeof(DbScsTubeFitting);
			}
		}

		public string AngleSeriaField
		{
			get
			{
				return "Series";
			}
		}

		/// <summary>
		/// Accepts only angle fittings; TripleSeriaFilter and CrossSeriaFilter below do the same
		/// for their own fitting types.
		/// </summary>
		public bool AngleSeriaFilter(DbScsTubeFitting tubeAngle)
		{
			if (tubeAngle.FittingType != ScsTubeFittingTypeEnum.ANGLE)
				return false;
			return true;
		}

		[Reflection.PropertyOrder(204), Data.DatabaseSerializable(PropertyType = Data.DbSerializablePropertyType.Primitive, NotSerialize = true)]
		public string TripleSeria
		{
			get
			{
				return TripleSeriaValue;
			}
			set { /* do nothing */ }
		}

		public Type TripleSeriaTable
		{
			get
			{
				return typeof(DbScsTubeFitting);
			}
		}

		public string TripleSeriaField
		{
			get
			{
				return "Series";
			}
		}

		public bool TripleSeriaFilter(DbScsTubeFitting tubeTriple)
		{
			if (tubeTriple.FittingType != ScsTubeFittingTypeEnum.TRIPLE)
				return false;
			return true;
		}

		[Reflection.PropertyOrder(204), Data.DatabaseSerializable(PropertyType = Data.DbSerializablePropertyType.Primitive, NotSerialize = true)]
		public string CrossSeria
		{
			get
			{
				return CrossSeriaValue;
			}
			set { /* do nothing */ }
		}

		public Type CrossSeriaTable
		{
			get
			{
				return typeof(DbScsTubeFitting);
			}
		}

		public string CrossSeriaField
		{
			get
			{
				return "Series";
			}
		}

		public bool CrossSeriaFilter(DbScsTubeFitting tubeCross)
		{
			if (tubeCross.FittingType != ScsTubeFittingTypeEnum.CROSS)
				return false;
			return true;
		}

		#endregion

		public override Enum Image
		{
			get { return ObjectLib.WireCommon.Images.TubeMountSystem; }
		}
	}

	[Galmeria.Studio.Reflection.ItemSerializable]
	public class DbTbMsBend : DbTbMsPart
	{
		public DbTbMsBend()
		{
			Text = "Угол [Комплектация]";
		}

		[Reflection.Property(Text = "Углы")]
		public DbScsTubeFitting DbBend { get; set; }

		/// <summary>
		/// Shows "-" while no fitting is chosen.
		/// </summary>
		public override string ToString()
		{
			if (DbBend == null)
				return "-";
			return DbBend.DbName;
		}
	}

	[Galmeria.Studio.Reflection.ItemSerializable]
	public class DbTbMsTriple : DbTbMsPart
	{
		public DbTbMsTriple()
		{
			Text = "Т-переход [Комплектация]";
		}

		private List<DbScsTubeFitting> _dbTriples = new List<DbScsTubeFitting>();
		[Reflection.Property(Text = "Тройники")]
		public List<DbScsTubeFitting> DbTriples { get { return _dbTriples; } }

		/// <summary>
		/// Joins the fitting names with "/", so names X and Y give "X/Y"; an empty list yields an
		/// empty string.
		/// </summary>
		public override string ToString()
		{
			string triples = String.Empty;

			foreach (var triple in DbTriples)
			{
				if (!String.IsNullOrEmpty(triples))
					triples += "/";

				triples += triple.DbName;
			}

			return triples;
		}
	}

	[Galmeria.Studio.Reflection.ItemSerializable]
	public class DbTbMsCross : DbTbMsPart
	{
		public DbTbMsCross()
		{
			Text = "Х-переход [Комплектация]";
		}

		private List<DbScsTubeFitting> _dbCrosses = new List<DbScsTubeFitting>();
		[Reflection.Property(Text = "Крестовины")]
		public List<DbScsTubeFitting> DbCrosses { get { return _dbCrosses; } }

		public override string ToString()
		{
			string crosses = String.Empty;

			foreach (var cross in DbCrosses)
			{
				if (!String.IsNullOrEmpty(crosses))
					crosses += "/";

				crosses += cross.DbName;
			}

			return crosses;
		}
	}
}
