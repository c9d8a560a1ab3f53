namespace Galmeria.SCS.Utility
{
	using System.Collections.Generic;

	using Galmeria.Acad;
	using Galmeria.SCS.DbObjects;

	/// <summary>
	/// 10.11.2012 ScsShellUtilitySet перемещаем назад в проект Galmeria.ObjectLib.WireCommon, так как он нуждается в анализе жил, что осуществляется только в соответствующей сборке
	/// </summary>
	[UgoType(2074, Text = "ScsShellUtilitySet", Version = version, IsDo = true)]
		public class ScsShellUtilitySet : AcadUtilitySet
		{
			/// <summary>
			/// The version is also passed to the UgoType attribute, so bumping it changes the
			/// registered object version.
			/// </summary>
			public const int version = 2;

			public ScsShellUtilitySet()
			{
				Name = "Комплектация шкафа";
			}

			/// <summary>
			/// Lists the utility kinds that a cabinet kit can contain: shell utilities and material
			/// utilities.
			/// </summary>
			public override List<System.Type> GetUtilityTypes()
			{
				return new List<System.Type>() { typeof(DbScsShellUtility), typeof(DbCaeMaterialUtility) };
			}

			public override System.Type GetDbUtilitySetType()
			{
				return typeof(DbScsShellUtilitySet);
			}
		}
}
