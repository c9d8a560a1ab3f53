using System.Collections.Generic;
using System.IO;
using Galmeria.Acad;
using Galmeria.ComplexElemLib;
using Galmeria.Data;
using Galmeria.Studio.Tests.Cad;
using Galmeria.Studio.Tests.Shell;

namespace Galmeria.Studio.Tests
{
    public class Mends002Tests
    {
        [Fact]
        public void InTheNewNetModeAProjectsCloseLeavesANetForTheNextRequest()
        {
            CadShell.Run(studio =>
            {
                CadShell.WithProject(studio, "Mends002NewNet", project => { });
                CadShell.Host.ExecuteCommand("CW_NEW_NET");
                try
                {
                    AcadNet net = AcadNet.NewNet();
                    Assert.NotNull(net);
                    Assert.Same(net, AcadNet.NewNet());
                }
                finally
                {
                    CadShell.Host.ExecuteCommand("CW_NEW_NET");
                }
            });
        }
    }
}
