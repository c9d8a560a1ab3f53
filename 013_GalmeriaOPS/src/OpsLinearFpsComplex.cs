/*
 * Drawing complex for a linear fire detector. Height, marking numbers and tooltip details are read
 * from its child OpsLinearSensor. When no such child exists, those values become "X", 0, or are
 * left out. The complex also acts as a room slave, a port slave, a labeled object and a holder of
 * building, floor and room marks. Setting Label also sets TitleName. Attach stores the complex
 * centre as Position before the base attach runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio.DocCore;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;

namespace Galmeria.OPS
{
	[UgoType((int) OpsObjectsEnum.LINEAR_FPS_COMPLEX, Text = "Линейный пожарный извещатель: (ОПС)", Version = version, IsVisibleInUgoEditor = false), NoteTable(Text = "Линейный пожарный извещатель: (ОПС)")]
	public class OpsLinearFpsComplex : AcadComplex, IRoomSlave, IPortSlave, IPortMasterSlave, IPortArchitecture, ILabeledObject, ISpecRootComlex, IMultiLetterCodeProvider, IBuildingInfoMark
	{
		public const int version = 6;

		/// <summary>
		/// The constructor overwrites this default through Label, which also sets TitleName.
		/// </summary>
		private string _label = "Линейный пожарный извещатель";
		private bool _isDoMarking = true;
		private int _stage = 10;
		private Point3d _position;
		/// <summary>
		/// The room and floor contours start empty and are reached only through the explicit
		/// IBuildingInfoMark members.
		/// </summary>
		private ClearableSetNull<ScsRoomContour> _roomObj = new ClearableSetNull<ScsRoomContour>(null);
		private ClearableSetNull<ScsFloorContour> _floorObj = new ClearableSetNull<ScsFloorContour>(null);

		public OpsLinearFpsComplex()
		{
			// Only the room-level and number marks are set to empty strings. BuildinkMark,
			// FloorMark and NumberInProjectMark start as null.
			NumberInRoomMark = "";
			NumberInFloorMark = "";
			NumberInBuildingMark = "";
			RoomMark = "";
			Label = "Линейный извещатель";

			_isSlave = true;
		}

		#region AcadObject Members

		/// <summary>
		/// The tooltip is rebuilt on every save and stored on the wrapper after the base save.
		/// </summary>
		public override void OnSave(IWsWoWrapper wo)
		{
			base.OnSave(wo);
			wo.TooltipString = GetTooltipString();
		}

		public override bool GetNoteData(Galmeria.Acad.NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType, out string[] strData)
		{
			noteType = default(CadNoteTypeList);
			strData = null;
			arrowType = AcadNoteLineArrow.NO_LINE;

			// Without a child sensor, no note type produces a callout.
			var opsLinearSensor = GetChild<OpsLinearSensor>(typeof (OpsLinearSensor));
			if (opsLinearSensor == null)
				return false;

			const Galmeria.Acad.NoteTypeEnum t = Galmeria.Acad.NoteTypeEnum.Main;
			switch (type)
			{
				case t:
				case Galmeria.Acad.NoteTypeEnum.Date:
				case Galmeria.Acad.NoteTypeEnum.Amount:
					return false;
				case Galmeria.Acad.NoteTypeEnum.Name:
					noteType = CadNoteTypeList.UP_LINE_TYPE;
					strData = new string[] {Label};
					break;
				case Galmeria.Acad.NoteTypeEnum.NameAndFunc:
					noteType = CadNoteTypeList.DBL_TYPE;
					// MountHeight reads the child sensor's mounting height.
					strData = new string[] {Label, MountHeight.ToString()};
					break;
				default:
					return false;
			}
			return true;
		}
		#endregion

		[NoteField(Text = "Высота установки, м [Выноска]")]
		public double MountHeight
		{
			get
			{
				var opsSensor = GetChild<OpsLinearSensor>(typeof (OpsLinearSensor));
				if (opsSensor == null)
					return 0.0;
				return opsSensor.MountingHeight;
			}
		}

		#region ILabeledObject Members

		[Property(Text = "Позиция (Маркировка)", Category = CommonCategories.Common), NoteField(Text = "Позиция (Маркировка) [Выноска]"), PropertyOrder(99), UgoProperty]
		public string Label
		{
			get { return _label; }
			set
			{
				_label = value;
				TitleName = value;
			}
		}
		#endregion
		#region Параметры

		/// <summary>
		/// Авто маркировка
		/// </summary>
		[UgoProperty(DefValue = true)]
		[Property(Text = "Авт. маркировка", Category = CommonCategories.Common)]
		[PropertyOrder(100)]
		public bool IsDoMarking
		{
			set { _isDoMarking = value; }
			get { return _isDoMarking; }
		}

		[UgoProperty]
		public int Stage
		{
			get { return _stage; }
			set { _stage = value; }
		}

		#endregion

		#region AcadComplex Members

		public override System.Enum Image
		{
			get { return OpsImages.LinearFpsComplex; }
		}

		/// <summary>
		/// Label comes first. The sensor's database name, connection line and height are added only
		/// when a child sensor exists. A tier line appears only when Stage is above 20, showing its
		/// last digit. For example, 23 gives "Ярус 3", 30 gives "Ярус 0", and the default of 10
		/// gives nothing.
		/// </summary>
		public override string GetTooltipString()
		{
			var sb = new StringBuilder();
			sb.Append(Label + "\n");
			var sensor = GetChild<OpsLinearSensor>(typeof (OpsLinearSensor));
			if (sensor != null)
			{
				sb.Append("БД: " + sensor.Db.DbName + "\n");
				string str = sensor.GetMasterStr();
				if (!string.IsNullOrEmpty(str))
					sb.Append("Подключен: " + str + "\n");
				sb.Append("H = " + sensor.MountingHeight + "м.\n");
			}
			if (Stage > 20)
			{
				int stageTemp = Stage % 10;
				sb.Append("Ярус " + stageTemp);
			}
			return sb.ToString();
		}
		#endregion

		public override void Attach(IWsWoWrapper wo)
		{
			// Position is stored first, so it is already set while base.Attach runs.
			Position = wo.ComplexCenter;
			base.Attach(wo);
		}

		#region IRoomSlave Members

		public Point3d Position
		{
			set { _position = value; }
			get { return _position; }
		}

		string IPortSlave.SlaveName
		{
			get { return TitleName; }
		}

		string IPortSlave.SlaveDbName
		{
			get { return ""; }
		}

		object IPortSlave.SlaveOwner
		{
			get { return this; }
		}

		CwColor IPortSlave.TextColor
		{
			get { return CwColors.Black; }
		}

		Point3d IRoomSlave.Position
		{
			get { return Position; }
		}

		string IRoomSlave.Category
		{
			get { return "Линейные пожарные извещатели"; }
		}

		/// <summary>
		/// Always reports -1, and assignments are ignored.
		/// </summary>
		int IRoomSlave.RoomIndex
		{
			get { return -1; }
			set { }
		}

		string ILabeledObject.Marking
		{
			get { return this.Label; }
			set { this.Label = value; }
		}
		#endregion

		[Markable("Номер ППК")]
		public string MarkControlDevice
		{
			get
			{
				var linearSensor = GetChild<OpsLinearSensor>(typeof (OpsLinearSensor));
				if (linearSensor == null)
					return "X";
				return linearSensor.MarkControlDevice;
			}
		}

		[Markable("Номер СУ")]
		public string MarkControllerDevice
		{
			get
			{
				var linearSensor = GetChild<OpsLinearSensor>(typeof (OpsLinearSensor));
				if (linearSensor == null)
					return "X";
				return linearSensor.MarkControllerDevice;
			}
		}

		[Markable("Номер шлейфа")]
		public string MarkSlaveTrainNumber
		{
			get
			{
				var linearSensor = GetChild<OpsLinearSensor>(typeof (OpsLinearSensor));
				if (linearSensor == null)
					return "X";
				return linearSensor.MarkSlaveTrainNumber;
			}
		}

		[Markable("Порядковый номер в шлейфе")]
		public string MarkTrainNumber
		{
			get
			{
				var linearSensor = GetChild<OpsLinearSensor>(typeof (OpsLinearSensor));
				if (linearSensor == null)
					return "X";
				return linearSensor.MarkTrainNumber;
			}
		}

		#region ISpecRootComlex Members

		bool ISpecRootComlex.IsUseSubNodesInSpec
		{
			get { return true; }
		}

		[NoteField(Text = "Высота установки (мм) [Выноска]")]
		public string MountingHeightStr
		{
			get
			{
				// The result is a sign followed by the height in millimetres, truncated toward
				// zero. For example, 2.5 gives "+2500" and -0.3 gives "-300". A missing sensor
				// reads as 0 and gives "+0". The sign comes from the unrounded value, so -0.0004
				// gives "-0".
				double mountHeight = MountHeight;
				string str = string.Empty;
				if (mountHeight < 0)
					str += "-";
				else
					str += "+";
				int mountDoubleHeght = (int) (mountHeight*1000);
				str += System.Math.Abs(mountDoubleHeght);
				return str;
			}
		}

		#endregion

		[UgoProperty]
		[Property(Text = "Многобуквенный код", Category = CommonCategories.Common)]
		[PropertyOrder(199)]
		[Markable("Многобуквенный код")]
		[DynamicPropertyFilter("IsOwnMultiLetterCode", "True")]
		public string MultiLetterCode { get; set; }

		[PropertyOrder(198)]
		[UgoProperty]
		[Property(Text = "Индивидуальный код", Category = CommonCategories.Common)]
		public bool IsOwnMultiLetterCode { get; set; }

		[Markable("Номер ППК.Номер СУ")]
		public string MarkControlDeviceMarkControllerDevice
		{
			get
			{
				// The controller number is listed first and the control device number second.
				// Aggregate puts each next item in front, so the output reverses that order. For
				// example, controller "2" and control device "1" give "1.2". If only one of them
				// is not "X", only that one is returned. If both are "X", the result is "X.X".
				var markList = new List<string>();
				if (MarkControllerDevice != "X")
					markList.Add(MarkControllerDevice);
				if (MarkControlDevice != "X")
					markList.Add(MarkControlDevice);
				if (markList.Count == 0)
				{
					markList.Add(MarkControllerDevice);
					markList.Add(MarkControlDevice);
				}
				return markList.Aggregate((workingSentence, next) => next + "." + workingSentence);
			}
		}

		#region IBuildingInfoMark Members

		/// <summary>
		/// Room and floor assignments go through the ClearableSetNull wrappers created with the
		/// fields.
		/// </summary>
		ScsRoomContour IBuildingInfoMark.RoomObj
		{
			get { return _roomObj.Value; }
			set { _roomObj.Value = value; }
		}

		ScsFloorContour IBuildingInfoMark.FloorObj
		{
			get { return _floorObj.Value; }
			set { _floorObj.Value = value; }
		}

		[Markable("№ здания")]
		public string BuildinkMark { get; set; }

		[Markable("№ этажа")]
		public string FloorMark { get; set; }

		[Markable("№ помещения")]
		public string RoomMark { get; set; }

		/// <summary>
		/// Unlike its neighbours, this mark has no Markable attribute.
		/// </summary>
		public string NumberInProjectMark { get; set; }

		[Markable("№ в здании")]
		public string NumberInBuildingMark { get; set; }

		[Markable("№ на этаже")]
		public string NumberInFloorMark { get; set; }

		[Markable("№ в помещении")]
		public string NumberInRoomMark { get; set; }

		#endregion
	}
}
