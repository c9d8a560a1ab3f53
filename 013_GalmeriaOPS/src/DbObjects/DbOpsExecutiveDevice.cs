/*
 * Database record for an executive device. It holds the device's project type, its equipment kind,
 * a free-text kind used when the kind is user-defined, an address count, and supply voltage
 * ranges. DbCategory builds the tree path from the equipment kind followed by the base category.
 * DbOpsExecutiveDeviceConverter walks stored records and moves a legacy system type into a
 * DeviceType reference. The empty reference is static, so SetEmptyObject on any instance changes
 * EmptyObjRef for all of them.
 */
using Galmeria.Data;
using Galmeria.OPS.GostTable;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.OPS.DbObjects
{
	[ItemSerializable]
	[DataType(Name = "OpsExecutiveDevice", Text = "Исполнительные устройства", Category = "Устройства\\Общие")]
	[DbConverter(typeof (DbOpsExecutiveDeviceConverter))]
	public class DbOpsExecutiveDevice : DbOpsDevice, IDeviceType, IMultipleAddressDevice
	{
		#region Поля

		/// <summary>
		/// Shared by every instance. It is written by SetEmptyObject and read through EmptyObjRef.
		/// </summary>
		private static IDbObject _dbEmptyRef;

		private DbOpsDeviceType _deviceType;

		#endregion

		public override System.Type ObjectType()
		{
			return typeof (OpsExecutiveDevice);
		}

		public override void SetEmptyObject(IDbObject emptyObject)
		{
			_dbEmptyRef = emptyObject;
		}

		public static IDbObject EmptyObjRef
		{
			get { return _dbEmptyRef; }
		}

		/// <summary>
		/// Свойство описывает тип устройства для проектирования
		/// </summary>
		[PropertyOrder(199)]
		[DataFieldParent(Name = "DeviceType", Text = "Тип устройства", Category = "2. Технические данные")]
		public virtual DbOpsDeviceType DeviceType
		{
			set { _deviceType = value; }
			get { return _deviceType; }
		}


		/// <summary>
		/// Both this value and DbOtherExecType are set through SetCategoryChangedValue, and both
		/// feed DbCategory.
		/// </summary>
		OpsExecutiveDeviceTypeEnum _dbExecDevType = OpsExecutiveDeviceTypeEnum.ELECTRICAL_LOCK;

		[PropertyOrder(200)]
		[DataFieldPrimitive(Text = "Тип оборудования", Name = "ExecDevType", Category = CAE.DbCategories.TechnicalData, DefaultValue = OpsExecutiveDeviceTypeEnum.ELECTRICAL_LOCK, AllowFilter = true)]
		public OpsExecutiveDeviceTypeEnum ExecDevType
		{
			set { SetCategoryChangedValue(ref _dbExecDevType, value); }
			get { return _dbExecDevType; }
		}

		/// <summary>
		/// Integer view of ExecDevType. The setter casts without a range check, so any int is
		/// stored as an enum value.
		/// </summary>
		public int ExecDevTypeDbEnum
		{
			get { return (int) ExecDevType; }
			set { ExecDevType = (OpsExecutiveDeviceTypeEnum) value; }
		}

		string _dbOtherExecType = "";

		[PropertyOrder(201)]
		[Data.DataFieldPrimitive(Text = "Тип пользовательского оборудования", Category = "2. Технические данные")]
		[DynamicPropertyFilter("ExecDevType", "5")]
		public string DbOtherExecType
		{
			set { SetCategoryChangedValue(ref _dbOtherExecType, value); }
			get { return _dbOtherExecType; }
		}

		#region OpsTreeNode Members

		public override System.Enum Image
		{
			get { return OpsImages.ExecutiveDevice; }
		}
		#endregion

		int _usedAddressCount = 1;

		/// <summary>
		/// Предоставляемое количество адресов
		/// </summary>
		[PropertyOrder(202)]
		[Data.DataFieldPrimitive(Text = "Количество адресов", Name = "UsedAddressCount", Category = "2. Технические данные", DefaultValue = 1)]
		public int UsedAddressCount
		{
			get { return _usedAddressCount; }
			set
			{
				// A negative count is replaced by 1, while zero is kept. For example, -3 is stored
				// as 1 and 0 is stored as 0.
				if (value < 0)
				{
					_usedAddressCount = 1;
					return;
				}
				_usedAddressCount = value;
			}
		}

		#region ElectroData

		[PropertyOrder(300)]
		[Data.DataFieldPrimitive(Text = "Диапазон напряжений, верхний, В", Category = "3. Электротехнические данные", DefaultValue = 30)]
		public double VoltageRangeUpper { get; set; }

		[PropertyOrder(301)]
		[Data.DataFieldPrimitive(Text = "Диапазон напряжений, нижний, В", Category = "3. Электротехнические данные", DefaultValue = 9)]
		public double VoltageRangeLower { get; set; }

		[PropertyOrder(302)]
		[Data.DataFieldPrimitive(Text = "Диапазон напряжений от ~220, верхний, В", Category = "3. Электротехнические данные", DefaultValue = 240)]
		[DynamicPropertyFilter("TrainSupply", "False")]
		public double Voltage200RangeUpper { get; set; }

		[PropertyOrder(303)]
		[Data.DataFieldPrimitive(Text = "Диапазон напряжений от ~220, нижний, В", Category = "3. Электротехнические данные", DefaultValue = 210)]
		[DynamicPropertyFilter("TrainSupply", "False")]
		public double Voltage220RangeLower { get; set; }

		#endregion

		/// <summary>
		/// Defaults to true. The two ~220 V range properties carry a DynamicPropertyFilter on
		/// TrainSupply with the value "False".
		/// </summary>
		bool _trainSupply = true;

		[PropertyOrder(304)]
		[Data.DataFieldPrimitive(Text = "Питание по шлейфу", Category = "3. Электротехнические данные", DefaultValue = true)]
		public bool TrainSupply
		{
			get { return _trainSupply; }
			set { _trainSupply = value; }
		}

		/// <summary>
		/// Оверрайд категории
		/// </summary>
		public override string DbCategory
		{
			get
			{
				// The result is the kind name, a backslash, then the base category. For example,
				// ELECTRICAL_LOCK over a base of "A" gives "Замки\A". A kind with no case here
				// leaves the name empty, giving "\A". OTHER uses DbOtherExecType, or "Польз. тип"
				// when that is null or empty.
				string execDevCat = string.Empty;
				switch (ExecDevType)
				{
					case OpsExecutiveDeviceTypeEnum.TURNSTILE:
						execDevCat = "Турникеты";
						break;
					case OpsExecutiveDeviceTypeEnum.BARRIER:
						execDevCat = "Шлагбаум";
						break;
					case OpsExecutiveDeviceTypeEnum.ELECTRICAL_LOCK:
						execDevCat = "Замки";
						break;
					case OpsExecutiveDeviceTypeEnum.LIFT_SINKING_DEVICE:
						execDevCat = "Механизмы опускания лифтов";
						break;
					case OpsExecutiveDeviceTypeEnum.WATER_OR_GAS_SUPPLY_DEVICE:
						execDevCat = "Механизмы подачи воды и газа при пожаре";
						break;
					case OpsExecutiveDeviceTypeEnum.VALVE:
						execDevCat = "Клапаны дымоудаления";
						break;
					case OpsExecutiveDeviceTypeEnum.VALVE_FIRESTOP:
						execDevCat = "Клапаны огнезадерживающие";
						break;
					case OpsExecutiveDeviceTypeEnum.VALVE_BACK:
						execDevCat = "Клапаны обратные";
						break;
					case OpsExecutiveDeviceTypeEnum.DRIVE:
						execDevCat = "Приводы";
						break;
					case OpsExecutiveDeviceTypeEnum.OTHER:
						if (!string.IsNullOrEmpty(DbOtherExecType))
							execDevCat += DbOtherExecType;
						else
							execDevCat += "Польз. тип";
						break;
				}

				return execDevCat + "\\" + base.DbCategory;
			}
		}
	}

	public class DbOpsExecutiveDeviceConverter : IDbConverter
	{
		/// <summary>
		/// Objects that are not DbOpsExecutiveDevice, or whose legacy type is already NO, are
		/// skipped. For each other object, the first train type found for its legacy system type
		/// becomes its DeviceType. When none is found, the existing DeviceType is kept. The legacy
		/// value is reset to NO and the object saved either way, so a later pass skips it.
		/// </summary>
		public void Convert(IDataTypedSource dataTypedSource)
		{
			foreach (var dataObject in dataTypedSource.DataObjects)
			{
				var item = (IItemObject) dataObject;
				var execDeviceDecoder = item.Object as DbOpsExecutiveDevice;
				if (execDeviceDecoder == null || execDeviceDecoder.SystemTypeOld == OpsSystemType.NO)
					continue;
				var deviceTypes = DbOpsDeviceType.GetTrainTypes(execDeviceDecoder.SystemTypeOld, dataTypedSource.DataSource);
				if (deviceTypes.Count != 0)
					execDeviceDecoder.DeviceType = deviceTypes[0];
				execDeviceDecoder.SystemTypeOld = OpsSystemType.NO;
				item.SaveObject(execDeviceDecoder);
			}
		}

		public int PriorityLevel
		{
			get { return 1; }
		}
	}
}
