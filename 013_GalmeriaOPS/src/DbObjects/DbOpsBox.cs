/*
 * Defines the database record for boxes, which maps to OpsBox and keeps a positive contact pair
 * count. It also defines a converter that fills an empty box table by copying each
 * DbOpsCommutationDevice record into a new box record.
 */
using System;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.OPS.DbObjects
{
	[DataType(Name ="DbOpsBox", Text = "Распределительные коробки", Category = "Устройства\\Общие")]
	[DbConverter(typeof(DbOpsBoxTypeConverter))]
	
	[ItemSerializable]
	public sealed class DbOpsBox : DbOpsDevice
	{
		private int _contactPairCount = 10;

        public static IDbObject EmptyObjRef { get; private set; }

		public DbOpsBox()
		{
			ShowTree = false;
		}

		public override Type ObjectType()
		{
			return typeof(OpsBox);
		}

		public override void SetEmptyObject(IDbObject emptyObject)
		{
			// EmptyObjRef is static, so the last empty object set here is shared by every DbOpsBox
			// and read through the static property.
			EmptyObjRef = emptyObject;
		}
		
		/// <summary>
		/// Количество парных контактов
		/// </summary>
		[DataFieldPrimitive(Text = "Кол-во парных контактов", Description = "Количество парных контактов", Category = "2. Технические данные", DefaultValue = 10)]
		[PropertyOrder(202)]
		public int ContactPairCount
		{
			get { return _contactPairCount; }
			set
			{
				// Zero or negative values are ignored and the previous count stays, which is 10
				// until a valid value is set.
				if (value <= 0)
					return;
				_contactPairCount = value;
			}
		}

		public override Enum Image
		{
			get { return OpsImages.UnsolderBox; }
		}
	}
	
	public sealed class DbOpsBoxTypeConverter : IDbConverter
	{
		public void Convert(IDataTypedSource dataTypedSource)
		{
			// The conversion runs only while the box table has no records, so a second run adds no
			// duplicates.
			if (dataTypedSource.DataObjects.Count != 0)
				return;

			var commutationDevices = dataTypedSource.DataSource.DataTypedSources[typeof (DbOpsCommutationDevice)];
			if (commutationDevices.DataObjects.Count == 0)
				return;

			foreach (var item in commutationDevices.DataObjects)
			{
				// Items whose object is not a DbOpsCommutationDevice are skipped and produce no
				// box.
				var oldDevice = item.Object as DbOpsCommutationDevice;
				if (oldDevice == null)
					continue;

				var newDataObject = dataTypedSource.AddNewDataObject();
				// The source device's contact data is not copied; every converted box gets a
				// contact pair count of 10.
				var newDevice = new DbOpsBox
				{
					DbName = oldDevice.DbName,
					DbSeries = oldDevice.DbSeries,
					DbDescription = oldDevice.DbDescription,
					DbDocument = oldDevice.DbDocument,
					DbCode = oldDevice.DbCode,
					Manufacturer = oldDevice.Manufacturer,
					Mass = oldDevice.Mass,
					DbHeight = oldDevice.DbHeight,
					DbWidth = oldDevice.DbWidth,
					DbDepth = oldDevice.DbDepth,
					ContactPairCount = 10
				};

				newDataObject.SaveObject(newDevice);
			}
		}

		public int PriorityLevel { get { return 1; } }
	}
}
