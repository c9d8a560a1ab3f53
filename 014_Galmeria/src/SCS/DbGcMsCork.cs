/*
 * Describes an end cap part of a gutter system, shown under the "Торцевая заглушка" category. Its
 * series is a plain string property. Three companion members share the CorkSeria prefix and give a
 * type, a field name and a predicate for that series. The image depends on whether the part is
 * enabled.
 */
using System;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Reflection;
using Galmeria.Data;

namespace Galmeria.SCS
{
	[ItemSerializable]
	public class DbGcMsCork : DbGcMsPart
	{
		public override bool IsSubDbElements { get { return true; } }
		public override string Category { get { return "Торцевая заглушка"; } }
		public override string Text { get { return "Торцевая заглушка"; } }
		
		#region Свойства заглушки

		/// <summary> Серия заглушки </summary>
		[Property(Text = "Серия заглушки", Category = "Торцевая заглушка", HasResetMenuItem = true, TypeConverter = typeof(DbValueListConverter<string>))]
		[PropertyOrder(900)]
		[DatabaseSerializable(PropertyType =  DbSerializablePropertyType.Primitive)]
		[DynamicPropertyFilter("IsEnabled", new string[] { "True", "Да" })]
		[DynamicPropertyFilter("IsUse", new string[] { "True", "Да" })]
		public String CorkSeria { get; set; }
		
		public Type CorkSeriaTable
		{
			get
			{
				return typeof(DbScsGcFitting);
			}
		}

		public string CorkSeriaField
		{
			get
			{
				return "Series";
			}
		}

		/// <summary>
		/// Accepts only fittings whose type is CORK, so other fitting kinds are excluded from the
		/// series choices.
		/// </summary>
		public bool CorkSeriaFilter(DbScsGcFitting gutterFitting)
		{
			return gutterFitting.FittingType == ScsGutterFittingTypeEnum.CORK;
		}

		#endregion

		#region Наследуемые свойства

		public override Enum Image
		{
			get
			{
				// A disabled cap gets the CcCorkNone image instead of CcCork.
				if (IsEnabled)
					return Galmeria.ObjectLib.WireCommon.Images.CcCork;
				else
					return Galmeria.ObjectLib.WireCommon.Images.CcCorkNone;
			}
		}
		#endregion
	}
}
