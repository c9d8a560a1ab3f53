/*
 * Runs as an IDbConverter over every data object and migrates DbOpsLink records whose
 * SystemTypeOld is not NO. A bus link gets one DbDeviceTypeKitItem child for each type returned by
 * DbOpsDeviceType.GetTrainTypes for that system type. An interface link takes its name from a
 * bound InterfaceType that has a positive DbId. In every migrated case SystemTypeOld is then reset
 * to NO and the link is saved, so a later pass skips it.
 */
using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.OPS.DbObjects
{
    public class DbOpsLinkConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            foreach (var iDataObject in dataTypedSource.DataObjects)
            {
                var link = iDataObject.Object as DbOpsLink;

                if (link != null)
                    if (link.SystemTypeOld != OpsSystemType.NO)
                    {
                        if (link.LinkType == OpsLinkTypeEnum.BUS)
                        {
                            var types = DbOpsDeviceType.GetTrainTypes(link.SystemTypeOld, dataTypedSource.DataSource);
                            foreach (var deviceType in types)
                            {
                                link.Children.Add(new DbDeviceTypeKitItem(deviceType));
                            }
                        }
                        else if (link.LinkType == OpsLinkTypeEnum.INTERFACE)
                        {
                            if (link.InterfaceType != null)
                                if (link.InterfaceType.DbId > 0)
                                {
                                    link.DbName = link.InterfaceType.DbName;
                                }
                        }
                        // This reset is what stops a second run from adding the same kit items
                        // again.
                        link.SystemTypeOld = OpsSystemType.NO;
                        iDataObject.SaveObject(link);
                    }
            }
        }

        public int PriorityLevel
        {
            get { return 1; }
        }
    }
}
