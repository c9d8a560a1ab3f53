using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.SCS;
using Galmeria.Studio.Tests.Cad;
using Galmeria.WC;

namespace Galmeria.Studio.Tests.Wc
{
    /// <summary>
    /// 014's WC checks run by 003's check service as a project's check list is run (CaeProject.RunChecker), each over
    /// the net through the accumulator the WC checks create, on the CAD stand-in that the plug-in's start (104) runs on.
    /// </summary>
    public class WcCheckTests
    {
        [Fact]
        public void TheCanalFillingCheckReportsTheTraceOfACanalFilledPastAHundredPercent()
        {
            CadShell.Run(studio =>
            {
                // The fillings the cable grooming writes on the canals: a full one passes, one past 100 % fails.
                var trace = new ScsTrace();
                var full = new ScsCabelCanal { Filling = 100 };
                var overfilled = new ScsCabelCanal { Filling = 100.5 };
                trace.ContentList.Add(full);
                trace.ContentList.Add(overfilled);
                AcadNet net = AcadNet.NewNet();
                net.AddVirtualNode(trace);
                var check = new WcCheckCanalFilling();

                CaeModule.CheckService.DoCheckSilent(net, new List<CaeBaseCheck> { check });

                CaeCheckErrorObj error = Assert.Single(check.ErrorList);
                Assert.Same(trace, Assert.Single(error.ErrorObject));
                Assert.Equal(1, check.CountErrorObject);
                Assert.Equal(1, check.CountSuccObject);
            });
        }
    }
}
