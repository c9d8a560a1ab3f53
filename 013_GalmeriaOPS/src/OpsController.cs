/*
 * Drawing object for a network controller device tied to a DbOpsController record. Its controller
 * number doubles as the master device number for connected devices. It supplies marking values, a
 * tooltip, callout data, and a common context menu that gains equipment-choice commands. The
 * object reports itself as a master and dictating node and can be added to and replaced.
 */
using System;
using System.ComponentModel;
using System.Text;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.OPS.DbObjects;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio.Reflection;

namespace Galmeria.OPS
{
	[SpecTable(Text = "Сетевые устройства", Category = "Приборы приемно-контрольные")]
	[UgoType((int) OpsObjectsEnum.NET_CONTROLLER, Version = version, Text = "Сетевые устройства")]
	public class OpsController : OpsDevice, IControlDevice, IObjectContextMnuCommandProvider, IMasterDeviceNumberProvider, IOpsSchemaObject, IBusDevice
	{
		public const int version = 18;

		#region SpecTree

		/// <summary>
		/// The cast yields null when DbRef holds some other record type. IsStartNewTrain and
		/// GetTooltipString read members of Db directly.
		/// </summary>
		[SpecField(Text = "Привязка к БД")]
		public DbOpsController Db
		{
			get { return DbRef as DbOpsController; }
		}

		/// <summary>
		/// Returns the static empty reference that DbOpsController keeps for all of its instances.
		/// </summary>
		protected override IDbObject EmptyDbRef()
		{
			return DbOpsController.EmptyObjRef;
		}

		[PropPageButton(Text = "Привязка к БД", Icon = Galmeria.CAE.Images.SvgPaper_In_PlusSvg, HandlerType = typeof (OpsDeviceDbIdChangerButtonHandler))]
		[PropertyOrder(101)]
		[Property(Text = "Привязка к БД", Category = CommonCategories.Common)]
		[TypeConverter(typeof (DbIdConverter))]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof (DbIdEditor<OpsDeviceDbIdChangerButtonHandler>), typeof (System.Drawing.Design.UITypeEditor))]
		public override int DbIdPrp
		{
			get { return DbId; }
			set { DbId = value; }
		}

		#endregion

		[UgoProperty]
		[Markable("Номер СУ")]
		[Property(Text = "Номер СУ", Category = "1. Характеристики")]
		public string ControlDeviceNumber
		{
			get { return _controlDeviceNumber; }
			set { _controlDeviceNumber = value; }
		}

		private string _controlDeviceNumber;

		/// <summary>
		/// Идет ли счет от адреса
		/// </summary>
		public bool IsStartNewTrain
		{
			// Only the encryption device controller type gives false; every other controller type
			// gives true.
			get
			{
				if (Db.DbControllerType == OpsControllerTypeEnum.ENCRYPTION_DEVICE)
					return false;
				else
					return true;
			}
		}

		#region AcadObject Members

		/// <summary>
		/// Получить данные для генерации выносной надписи.
		/// </summary>
		public override bool GetNoteData(Galmeria.Acad.NoteTypeEnum type, out Galmeria.Acad.CadNoteTypeList noteType, out Galmeria.Acad.AcadNoteLineArrow arrowType, out string[] strData)
		{
			// All out values are set before the switch, so the early false returns still leave
			// them defined. Name yields one line with Label. NameAndFunc yields Label and the
			// mounting height. Main, Date, Amount and every other type yield no callout.
			noteType = default(Galmeria.Acad.CadNoteTypeList);
			strData = null;
			arrowType = Galmeria.Acad.AcadNoteLineArrow.NO_LINE;

			const Galmeria.Acad.NoteTypeEnum t = Galmeria.Acad.NoteTypeEnum.Main;
			switch (type)
			{
				case t:
				case Galmeria.Acad.NoteTypeEnum.Date:
				case Galmeria.Acad.NoteTypeEnum.Amount:
					return false;
				case Galmeria.Acad.NoteTypeEnum.Name:
					noteType = Galmeria.Acad.CadNoteTypeList.UP_LINE_TYPE;
					strData = new string[] {Label};
					break;
				case Galmeria.Acad.NoteTypeEnum.NameAndFunc:
					noteType = Galmeria.Acad.CadNoteTypeList.DBL_TYPE;
					strData = new string[] {Label, MountingHeight.ToString()};
					break;
				default:
					return false;
			}

			return true;
		}
		#endregion


		#region SpecTreeNode Members

		public override bool IsDictate
		{
			get { return true; }
		}

		public override bool IsMasterDevice
		{
			get { return true; }
		}

		public override Enum Image
		{
			get { return OpsImages.Controller; }
		}

		/// <summary>
		/// The tooltip is built as label, database name and height in metres. A "Подключен" line is
		/// added only when GetMasterStr is non-empty, and slot and socket lines follow last.
		/// </summary>
		public override string GetTooltipString()
		{
			var sb = new StringBuilder();

			sb.Append(Label + "\n");
			sb.Append("БД: " + Db.DbName + "\n");
			sb.Append("H = " + MountingHeight + "м.\n");
			string str = GetMasterStr();
			if (!string.IsNullOrEmpty(str))
				sb.Append("Подключен: " + str + "\n");
			MakeSlotSocketTooltips(sb);
			return sb.ToString();
		}

		#endregion

		#region ILabeledObject members

		[Markable("Номер ППК")]
		public string ControlDevice
		{
			get
			{
				// Takes the node behind this object's master slot. The result is "X" unless that
				// node is an OpsControlDevice.
				var controlDevice = GetNodeOfMasterSlot(this) as OpsControlDevice;
				if (controlDevice == null)
					return "X";
				return controlDevice.ControlDeviceNumber;
			}
		}

		[Markable("Номер в шлейфе")]
		public string TrainNumberForMarkingStrMarking
		{
			get { return TrainNumberForMarkingStr; }
		}
		#endregion

		#region OpsObject Members

		public override string Category
		{
			get { return "Сетевые устройства"; }
		}

		public override bool IsCanAddToObj
		{
			get { return true; }
		}

		public override bool IsCanReplaceObj
		{
			get { return true; }
		}

		/// <summary>
		/// Equipment-choice commands are appended only to the COMMON menu, and only after the base
		/// commands.
		/// </summary>
		public override void AppendMnuCommands(ContextMnuCommandType menuType)
		{
			base.AppendMnuCommands(menuType);
			if (menuType == ContextMnuCommandType.COMMON)
			{
				OpsEquipOrderMnuCommand.AppendChooseEquipCommands();
			}
		}
		#endregion

		#region IMasterDeviceNumberProvider Members

		public string MasterDeviceNumber
		{
			get { return ControlDeviceNumber; }
		}

		#endregion

		#region IBusDevice members

		/// <summary>
		/// The explicit IBusDevice member returns the base class's untyped Db, not the typed Db
		/// property above.
		/// </summary>
		IDbObject IBusDevice.Db
		{
			get { return base.Db; }
		}

		#endregion
	}
}
