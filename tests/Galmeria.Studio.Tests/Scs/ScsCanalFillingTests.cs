using System.IO;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Electrica;
using Galmeria.SCS;
using Galmeria.Studio.Tests.Cad;
using Galmeria.Studio.Tests.Data;

namespace Galmeria.Studio.Tests.Scs
{
    /// <summary>
    /// The filling of a channel's trace segment (014 WireSegmentsContainer.CalculateFilling) from the diameters of the
    /// cables' catalogue records, read through the Toolware's database proxy from a database of 014's own catalogue
    /// (its data model built by the data add-in on the Studio's start), made the active source as the database manager
    /// makes it.
    /// </summary>
    public class ScsCanalFillingTests
    {
        [Fact]
        public void TwoCablesInAChannelFillItWithTheSumOfTheirDiametersSquared()
        {
            CadShell.Run(studio =>
            {
                IDataSource catalogue = AddIn.DataModel.CreateDataSource(typeof(ElWire).Assembly);
                Assert.NotNull(catalogue);
                string path = TestCatalog.NewFile();
                catalogue.Create(path);
                try
                {
                    IDataTypedSource wires = catalogue.DataTypedSources[typeof(ElWire)];
                    IDataObject thin = wires.AddNewDataObject();
                    catalogue.SaveObject(new ElWire { Diameter = 10 }, thin.Id);
                    IDataObject thick = wires.AddNewDataObject();
                    catalogue.SaveObject(new ElWire { Diameter = 20 }, thick.Id);
                    catalogue.AcceptChanges();
                    AddIn.SetActiveSource(catalogue);

                    var segment = new ScsTraceDown();
                    WireSegmentsContainer channel = segment.WireSegmentContainer;
                    channel.AppendCable(ApplicationTypeEnum.SCS, CableTypeEnum.INFO, 0, GlobalId.Null, GlobalId.Null,
                        new ElWire { DbId = thin.Id }, 2);
                    channel.AppendCable(ApplicationTypeEnum.SCS, CableTypeEnum.INFO, 0, GlobalId.Null, GlobalId.Null,
                        new ElWire { DbId = thick.Id }, 1);

                    double filling;
                    int count;
                    channel.CalculateFilling(out filling, out count);
                    Assert.Equal(2 * 10 * 10 + 20 * 20, filling);
                    Assert.Equal(3, count);
                }
                finally
                {
                    AddIn.SetActiveSource(null, catalogue.DataAssembly);
                    catalogue.Close();
                    File.Delete(path);
                }
            });
        }
    }
}
