using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.OPS.DbObjects;

namespace Galmeria.OPS
{
	/// <summary>
	/// Устройство коммутации (old): распаечная коробка или устройство защиты от КЗ, по записи каталога
	/// DbOpsCommutationDevice. The catalogue table is hidden; the newer drawings use OpsBox and
	/// OpsShortCircuitProtectionDevice.
	/// </summary>
	[SpecTable(Text = "Устройства коммутации", Category = "Оборудование")]
	[UgoType(5027, Text = "Устройства коммутации (ОПС)", Version = version)]
	public class OpsCommutationDevice : OpsDevice
	{
		public new const int version = 17;

		[SpecField(Text = "Привязка к БД")]
		public DbOpsCommutationDevice Db
		{
			get { return DbRef as DbOpsCommutationDevice; }
		}

		protected override IDbObject EmptyDbRef()
		{
			return DbOpsCommutationDevice.EmptyObjRef;
		}

		public override Enum Image
		{
			get { return OpsImages.UnsolderBox; }
		}
	}
}
