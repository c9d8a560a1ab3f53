/*
 * Drawing object for a reserve power supply acting as a control device. It always starts a new
 * train, is a master device, reports the category "РИП" and exposes marking values for controller
 * number, loop number and position in the loop.
 */
using System;
using System.Linq;
using System.Text;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Acad;

namespace Galmeria.OPS
{
	/// <summary>
	/// Резервный источник питания
	/// </summary>
	[SpecTable( Text = "Источники питания", Category = "СКУД" )]
	[UgoType( 5043, Text = "Источники питания", Version = version)]
	public class OpsReservePowerSupply : OpsDevice, IControlDevice, IObjectContextMnuCommandProvider
	{
		/// <summary>
		/// Version number passed to the UgoType attribute.
		/// </summary>
		public const int version = 17;

		/// <summary>
		/// Привязка к БД
		/// </summary>
		[SpecField( Text = "Привязка к БД" )]
		public DbObjects.DbOpsReservePowerSupply Db
		{
			get { return DbRef as DbObjects.DbOpsReservePowerSupply; }
		}

		/// <summary>
		/// Supplies the shared empty record of the matching database type.
		/// </summary>
		protected override IDbObject EmptyDbRef()
		{
			return DbObjects.DbOpsReservePowerSupply.EmptyObjRef;
		}

		/// <summary>
		/// Получить строковое представление объекта для тултипа
		/// </summary>
		/// <returns></returns>
		public override string GetTooltipString()
		{
			// Builds label, database name, mounting height and, only when GetMasterStr returns
			// text, the master line, one per line.
			StringBuilder sb = new StringBuilder();
			sb.Append( Label + "\n" );
			sb.Append( "БД: " + Db.DbName + "\n" );
			var masterStr = GetMasterStr();
			if ( !string.IsNullOrEmpty( masterStr ) )
				sb.Append( "Подключен: " + masterStr + "\n" );
			sb.Append( "H = " + MountingHeight + "м." );
			return sb.ToString();
		}

		/// <summary>
		/// Номер РИП
		/// </summary>
		[Reflection.Property( Text = "Номер РИП", Category = "1. Характеристики" )]
		[Markable( "Номер РИП" )]
		[UgoProperty]
		public string ControlDeviceNumber { get; set; }

		public bool IsStartNewTrain
		{
			get { return true; }
		}

		public override bool IsDictate
		{
			get { return true; }
		}
    	
    	/// <summary>
    	/// Признак главного объектв трассы
    	/// </summary>
    	public override bool IsMasterDevice
    	{
    		get { return true; }
    	}

		public override string Category
		{
			get { return "РИП"; }
		}
    	
    	/// <summary>
		/// Номер пункта управления - для маркировки
		/// </summary>
		[Markable( "Номер СУ" )]
		public string MarkControllerDevice
		{
			get
			{
				// Resolves the controller through the master slot. No node, a node that is not an
				// IControlDevice, or an empty number all give the mark "X".
				var result = string.Empty;

				var nodeRef = GetNodeOfMasterSlot(this);

				if (nodeRef == null)
					result = "X";

				var node = nodeRef as IControlDevice;
				if (node != null)
					result = node.ControlDeviceNumber;

				if (string.IsNullOrEmpty(result))
					return "X";

				return result;
			}
		}

		/// <summary>
		/// Номер шлейфа - для маркировки
		/// </summary>
		[Markable( "Номер шлейфа" )]
		public string MarkSlaveTrainNumber
		{
			get { return GetSlaveTrainNumber(); }
		}

		/// <summary>
		/// Номре в шлейфе
		/// </summary>
		[Markable( "Порядковый номер в шлейфе" )]
		public string MarkTrainNumber
		{
			get { return TrainNumberForMarkingStr ; }
		}

		/// <summary>
		/// Номер изоборажения
		/// </summary>
		public override Enum Image
		{
			get { return OpsImages.Rip; }
		}
	}
}
