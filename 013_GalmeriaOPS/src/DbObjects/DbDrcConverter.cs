/*
 * Moves each control device's slot sockets into trains with AddTrain, then renumbers links, clears
 * the socket list and saves the object. Objects without sockets are left unsaved, and any item
 * that is not a DbContactTrainProvider throws.
 */
using System;
using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.OPS.DbObjects
{
	public class DbDrcConverter : IDbConverter
	{
		public void Convert(IDataTypedSource dataTypedSource)
		{
			foreach (IDataObject item in dataTypedSource.DataObjects)
			{
				DbContactTrainProvider db = item.Object as DbContactTrainProvider;
				if (db == null)
				{
					throw new Exception();
				}
				IDbControlDevice device = db as IDbControlDevice;
				if (device != null && device.DbSlotSockets.Count != 0)
				{
					foreach (DbOpsLink dbSlotSocket in device.DbSlotSockets)
					{
						db.AddTrain(dbSlotSocket);
					}
					db.RenumberLinks();
					device.DbSlotSockets.Clear();
					item.SaveObject(db);
				}
			}
		}

		public int PriorityLevel
		{
			get { return 1; }
		}
	}
}
