using System.Collections.Generic;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
	/// <summary>
	/// The stand of a tray fastening knot (the first child of DbScsGutterUtilitySet): its levels
	/// (DbGcKnotLevel, numbered from 1), each with one plain per side, the stand's length in millimetres and the
	/// catalogue bolting or material it is made of.
	/// </summary>
	[ItemSerializable]
	public class DbGcKnotStand : DbGcMsPart
	{
		private double _length = 1000;

		public DbGcKnotStand()
		{
			Text = "Стойка";
		}

		private DbScsGutterUtilitySet Knot
		{
			get { return Parent as DbScsGutterUtilitySet; }
		}

		/// <summary>
		/// Длина стойки, мм
		/// </summary>
		[DatabaseSerializable]
		[PropertyOrder(100)]
		[Property(Text = "Длина стойки, мм", Category = "Параметры")]
		public double Length
		{
			get { return _length; }
			set { _length = value; }
		}

		/// <summary>
		/// Крепление стойки (post, support, stud or profile from the bolting table)
		/// </summary>
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
		[PropertyOrder(101)]
		[Property(Text = "Крепление", Category = "Параметры", EditorType = typeof(DbEditorExistObject))]
		[DynamicPropertyFilter("IsBoltingTable", "True", "Да")]
		public DbScsGutterBolting Bolting { get; set; }

		/// <summary>
		/// Материал стойки (perforated tape)
		/// </summary>
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
		[PropertyOrder(102)]
		[Property(Text = "Материал", Category = "Параметры", EditorType = typeof(DbEditorExistObject))]
		[DynamicPropertyFilter("IsMaterialTable", "True", "Да")]
		public DbCaeMaterialUtility Material { get; set; }

		/// <summary>
		/// The stand is a bolting part of the catalogue for posts, supports, studs and profiles.
		/// </summary>
		public bool IsBoltingTable
		{
			get
			{
				if (Knot == null) return false;
				switch (Knot.StandType)
				{
					case DbGcKnotStandType.POST:
					case DbGcKnotStandType.SUPPORT:
					case DbGcKnotStandType.STUD:
					case DbGcKnotStandType.PROFILE:
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The stand is cut from a material (perforated tape).
		/// </summary>
		public bool IsMaterialTable
		{
			get { return Knot != null && Knot.StandType == DbGcKnotStandType.PERFOTAPE; }
		}

		/// <summary>
		/// The levels of the stand in the order of their numbers.
		/// </summary>
		public List<DbGcKnotLevel> Levels
		{
			get
			{
				var levels = GetChildren<DbGcKnotLevel>();
				levels.Sort((l1, l2) => l1.Number.CompareTo(l2.Number));
				return levels;
			}
		}

		/// <summary>
		/// How many stand parts one knot takes: two for a two-stand or back-to-back structure, else one.
		/// </summary>
		public double GetBoltingCount()
		{
			if (Knot == null) return 1;
			return Knot.StructureType == DbGcKnotStandStructureType.ONE ? 1 : 2;
		}

		/// <summary>
		/// Adds levels up to <paramref name="count"/> (numbered on from the last) or removes the topmost ones.
		/// </summary>
		public void SetLevelCount(int count)
		{
			var levels = Levels;
			for (int i = levels.Count; i < count; i++)
			{
				var level = new DbGcKnotLevel { Number = i + 1 };
				Children.Add(level);
			}
			for (int i = levels.Count - 1; i >= count; i--)
				Children.Remove(levels[i]);
		}

		/// <summary>
		/// Gives every level one plain ("1") for a one-sided knot, or two ("1", "2") for a two-sided one.
		/// </summary>
		public void SetLevelType(ScsGcStandType type)
		{
			int plainCount = type == ScsGcStandType.TWO_SIDE ? 2 : 1;
			foreach (DbGcKnotLevel level in Levels)
				level.SetPlainCount(plainCount);
		}

		public override System.Enum Image
		{
			get { return Galmeria.ObjectLib.WireCommon.Images.GcKnotStand; }
		}
	}

	/// <summary>
	/// A level of a tray knot's stand: its number (from 1), its height on the stand in millimetres and its plains.
	/// </summary>
	[ItemSerializable]
	public class DbGcKnotLevel : DbGcMsPart
	{
		private int _number;

		/// <summary>
		/// Номер яруса
		/// </summary>
		[DatabaseSerializable]
		public int Number
		{
			get { return _number; }
			set
			{
				_number = value;
				OnTextChanged();
			}
		}

		/// <summary>
		/// Высота яруса, мм
		/// </summary>
		[DatabaseSerializable]
		[PropertyOrder(100)]
		[Property(Text = "Высота яруса, мм", Category = "Параметры")]
		public double Height { get; set; }

		public override string Text
		{
			get { return string.Format("Ярус {0}", Number); }
		}

		public List<DbGcKnotPlain> Plains
		{
			get { return GetChildren<DbGcKnotPlain>(); }
		}

		internal void SetPlainCount(int count)
		{
			var plains = Plains;
			for (int i = plains.Count; i < count; i++)
				Children.Add(new DbGcKnotPlain { Number = (i + 1).ToString() });
			for (int i = plains.Count - 1; i >= count; i--)
				Children.Remove(plains[i]);
		}

		public override System.Enum Image
		{
			get { return Galmeria.ObjectLib.WireCommon.Images.GcKnotLevel; }
		}
	}
}
