using System.IO;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Electrica;
using Galmeria.SCS;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Tests.Cad;

namespace Galmeria.Studio.Tests.Scs
{
    /// <summary>
    /// The grooming run of 014's canal filling service (ScsCanalFillerService → WireSegmentsContainer.DoGrooming →
    /// GroomingItem) over a trace whose channel and cables are records of 014's own catalogue (its data model built by
    /// the data add-in on the Studio's start), the database of a project of the line, which the project makes active.
    /// </summary>
    public class ScsCanalFillingTests
    {
        [Fact]
        public void TwoCablesInAChannelFillItWithTheSumOfTheirDiametersSquaredOverItsSection()
        {
            CadShell.Run(studio => CadShell.WithProject(studio, "canals", project =>
            {
                // The project's database: a new file of 014's catalogue (the Studio reflects 014 through its add-in
                // Galmeria.OPS), opened as the project's database, which the project makes the active source.
                ScsDataBase dataBase = CadShell.NewProjectDataBase<ScsDataBase>(project, typeof(ElWire).Assembly);
                IDataSource catalogue = dataBase.DataSource;
                try
                {
                    Assert.Same(catalogue, AddIn.GetActiveSource(typeof(DbCcMountSystem)));
                    // Written as the database editor writes them: the row's own object, changed and saved.
                    IDataObject thin = Add<ElWire>(catalogue, w => w.Diameter = 10);
                    IDataObject thick = Add<ElWire>(catalogue, w => w.Diameter = 20);
                    IDataObject duct = Add<DbScsCabelCanal>(catalogue, c => { c.CabelWidth = 40; c.CabelDepth = 25; });
                    IDataObject configuration = Add<DbCcMountSystem>(catalogue, m => m.CableCanal = (DbScsCabelCanal)duct.Object);
                    catalogue.AcceptChanges();

                    var trace = new ScsTrace();
                    var channel = new ScsCabelCanal { DbId = configuration.Id };
                    trace.ContentList.Add(channel);
                    trace.WireSegmentContainer.AppendCable(ApplicationTypeEnum.SCS, CableTypeEnum.INFO, 0, GlobalId.Null, GlobalId.Null,
                        new ElWire { DbId = thin.Id }, 2);
                    trace.WireSegmentContainer.AppendCable(ApplicationTypeEnum.SCS, CableTypeEnum.INFO, 0, GlobalId.Null, GlobalId.Null,
                        new ElWire { DbId = thick.Id }, 1);
                    AcadNet net = AcadNet.NewNet();
                    net.AddVirtualNode(trace);

                    ScsWireCommonModule.CanalFilerService.FillCanals(net);

                    // Laid in several layers, each cable takes its diameter squared of the 40 x 25 duct's section.
                    Assert.Equal(2 * 10 * 10 + 20 * 20, channel.CordS);
                    Assert.Equal(3, channel.CordN);
                    Assert.Equal(60d, channel.Filling);

                    // Without its database the project leaves the catalogue's assembly with no active source.
                    ((CaeProject)project.Object).DataBase = null;
                    Assert.Null(AddIn.GetActiveSource(typeof(DbCcMountSystem)));
                }
                finally
                {
                    ((CaeProject)project.Object).DataBase = null;
                    dataBase.Dispose();
                }
            }));
        }

        private static IDataObject Add<T>(IDataSource catalogue, System.Action<T> set)
        {
            IDataObject row = catalogue.DataTypedSources[typeof(T)].AddNewDataObject();
            var record = (T)row.Object;
            set(record);
            row.SaveObject(record);
            return row;
        }
    }
}
