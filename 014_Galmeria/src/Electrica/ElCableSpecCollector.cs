/*
 * Appends specification entries for a fider: each cable from every cable summary of the fider's
 * group net is added to specData when its WireCable is set. Without a group net, the list is left
 * untouched.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using System.Collections.Generic;

namespace Galmeria.Electrica
{
    public class ElCableSpecCollector
    {
        public static void CreateWireData(CaeFider fider, List<IDbSpecificationObject> specData)
        {
            var groupNet = fider.FiderGroupNet;
            if (groupNet == null)
                return;
            //создать специф данные
            foreach (var cabelSummary in groupNet.CableTable.CabelSummaryList)
            {
                foreach (var cable in cabelSummary.CableList)
                {
                    if (cable.WireCable != null)
                        specData.Add(cable);
                }
            }
        }
    }
}
