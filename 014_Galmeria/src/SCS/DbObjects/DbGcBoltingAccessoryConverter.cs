/*
 * Migrates old DbScsGutterBolting records of the connector, other, bracket and hanger types into
 * new DbScsGcBoltingAccessoryUnits records. DB data, mass and box count are copied, and a group
 * name is set by type. The new record is saved to the target type's source, and its image file is
 * copied when needed. Originals of other types stay as they are; migrated ones are removed after
 * the scan.
 */
namespace Galmeria.SCS.DbObjects
{
	using System.Collections.Generic;
	using System.IO;

	using Galmeria.Data;
	using Galmeria.Reflection;
	using Galmeria.Studio.Forms;

	public class DbGcBoltingAccessoryConverter : IDbConverter
	{
		public void Convert(IDataTypedSource dataTypedSource)
		{
			// В этом обработчике создаем новый тип данных DbScsGcBoltingAccessoryUnits на основе устаревших DbScsGutterBolting и помечаем устаревшие информационные объекты на удаление

			IDataTypedSource newBoltingsSource = null;
			// Removal is deferred until after the loop, so the collection is not changed while it
			// is being enumerated.
			List<IDataObject> dataForRemove = new List<IDataObject>();
			foreach (IDataObject dataObject in dataTypedSource.DataObjects)
			{
				var old = dataObject.Object as DbScsGutterBolting;
				if (old != null)
				{
					switch (old.СanalBoltingType)
					{
						case ScsGutterBoltingTypeEnum.CONNECTOR: // Соединитель
						case ScsGutterBoltingTypeEnum.OTHER: // Другое
						case ScsGutterBoltingTypeEnum.CRONSH: // Планка (кроншттейн)
						case ScsGutterBoltingTypeEnum.HUNGER:// Подвес
							{
								dataForRemove.Add(dataObject);
								var newBoltingAccessory = new DbScsGcBoltingAccessoryUnits();

								newBoltingAccessory.SetDbDataFrom(old);
								newBoltingAccessory.Mass = old.Mass;
								newBoltingAccessory.CountPerBox = old.CountPerBox;

								// Connectors, brackets and hangers get fixed names; OTHER keeps
								// the old record's own name.
								switch (old.СanalBoltingType)
								{
									case ScsGutterBoltingTypeEnum.CONNECTOR:
										newBoltingAccessory.DbOtherName = "Соединители";
										break;
									case ScsGutterBoltingTypeEnum.CRONSH:
										newBoltingAccessory.DbOtherName = "Кронштейны";
										break;
									case ScsGutterBoltingTypeEnum.HUNGER:
										newBoltingAccessory.DbOtherName = "Подвес";
										break;
									case ScsGutterBoltingTypeEnum.OTHER:
										newBoltingAccessory.DbOtherName = old.DbOtherName;
										break;
								}

								// The target source is looked up once, on the first matching
								// record only.
								if (newBoltingsSource == null)
								{
									newBoltingsSource = dataTypedSource.DataSource.DataTypedSources[typeof (DbScsGcBoltingAccessoryUnits)];
								}

								var newBoltingAccessoryDataObject = newBoltingsSource.AddNewDataObject();

								newBoltingAccessoryDataObject.SaveObject(newBoltingAccessory);

								// The image is copied only when the old file exists and the new
								// path is still free, so an existing image is never overwritten.
								if (File.Exists(dataObject.PropertyGridImagePath))
								{
									if (!File.Exists(newBoltingAccessoryDataObject.PropertyGridImagePath))
									{
										File.Copy(dataObject.PropertyGridImagePath, newBoltingAccessoryDataObject.PropertyGridImagePath);
									}
								}

								break;
							}
					}
				}
			}

			foreach (var deleteData in dataForRemove)
			{
				dataTypedSource.RemoveDataObject(deleteData);
			}
		}

		public int PriorityLevel
		{
			get
			{
				return 0;
			}
		}

	}
}
