using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.SCS;

namespace Galmeria.OPS
{
	/// <summary>
	/// Усилитель звуковой (усилитель-коммутатор речевого сигнала): a panel mounted in a cabinet, by its
	/// DbOpsSoundAmplifier catalogue record.
	/// </summary>
	[UgoType(5045, Text = "Усилители звуковые (ОПС)", Version = version)]
	[SpecTable(Text = "Усилители звуковые", Category = "Оповещение")]
	[Serializable]
	public class OpsSoundAmplifier : ScsPanel
	{
		public new const int version = 10;

		[SpecField(Text = "Привязка к БД")]
		public new DbOpsSoundAmplifier Db
		{
			get { return DbRef as DbOpsSoundAmplifier; }
		}

		protected override IDbObject EmptyDbRef()
		{
			return DbOpsSoundAmplifier.EmptyObjRef;
		}

		public override Enum Image
		{
			get { return Db != null ? Db.Image : base.Image; }
		}
	}
}
