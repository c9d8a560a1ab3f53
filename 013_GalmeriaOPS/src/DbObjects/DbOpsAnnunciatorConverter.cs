/*
 * Migrates stored annunciators from the old SystemTypeOld field to a DeviceType reference. Each
 * annunciator whose SystemTypeOld is not NO gets the first entry that
 * DbOpsDeviceType.GetTrainTypes returns for that system type, and is then saved.
 */
using Galmeria.Data;
using Galmeria.CAE;
using Galmeria.OPS.DbObjects;
using Galmeria.Reflection;

namespace Galmeria.OPS.DbObjects
{
    public class DbOpsAnnunciatorConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            foreach (var dataObject in dataTypedSource.DataObjects)
            {
                var device = dataObject.Object as DbOpsAnnunciator;
                if (device != null)
                {
                    // NO marks an object that needs no conversion or has already been converted.
                    if (device.SystemTypeOld == OpsSystemType.NO)
                        continue;

                    var trainTypes = DbOpsDeviceType.GetTrainTypes(
                        device.SystemTypeOld,
                        dataTypedSource.DataSource);
                    // If the lookup returns an empty list, DeviceType keeps its current value, but
                    // the object is still marked and saved below.
                    if (trainTypes.Count != 0)
                        device.DeviceType = trainTypes[0];

                    // Resetting to NO makes any later run skip this object at the check above, so
                    // each device is converted at most once.
                    device.SystemTypeOld = OpsSystemType.NO;
                    dataObject.SaveObject(device);
                }
            }
        }

        public int PriorityLevel { get { return 1; } }
    }
}
