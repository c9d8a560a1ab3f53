using System.IO;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Electrica;
using Galmeria.SCS;
using Galmeria.SCS.DbObjects;
using Galmeria.OPS;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tests.Cad;

namespace Galmeria.Studio.Tests.Scs
{
    /// <summary>
    /// The grooming run of 014's canal filling service (ScsCanalFillerService → WireSegmentsContainer.DoGrooming →
    /// GroomingItem) over a trace whose channel and cables are records of 014's catalogue (its data model built by the
    /// data add-in on the Studio's start), in the database chosen for a new project of the line, which the project makes
    /// its own and active.
    /// </summary>
    public class ScsCanalFillingTests
    {
        [Fact]
        public void TwoCablesInAChannelFillItWithTheSumOfTheirDiametersSquaredOverItsSection()
        {
            CadShell.Run(studio =>
            {
                // The database the user chooses in the new-project form: a file of the line's catalogue (an OPS
                // database, which includes 014's cabling tables), its records written as the database editor writes them.
                string chosen = Path.Combine(Tests.Shell.StudioShell.Folder, "chosen.sdf");
                IDataSource file = AddIn.DataModel.CreateDataSource(typeof(OpsDataBase).Assembly);
                File.Delete(chosen);
                file.Create(chosen);
                int thin = Add<ElWire>(file, w => w.Diameter = 10).Id;
                int thick = Add<ElWire>(file, w => w.Diameter = 20).Id;
                IDataObject duct = Add<DbScsCabelCanal>(file, c => { c.CabelWidth = 40; c.CabelDepth = 25; });
                int configuration = Add<DbCcMountSystem>(file, m => m.CableCanal = (DbScsCabelCanal)duct.Object).Id;
                file.AcceptChanges();
                file.Close();

                CadShell.WithProject(studio, "canals", project =>
                {
                    // The project's database is the copy in its folder, a document of the databases' category, made active.
                    string copy = Path.Combine(Path.GetDirectoryName(project.Path), CaeAddin.ProjectDataBaseName + ".sdf");
                    IDocument document = project.Documents[Path.GetFileName(copy)];
                    Assert.Equal("Базы данных", document.Category);
                    Assert.Same(document.Object, ((CaeProject)project.Object).DataBase);
                    IDataSource catalogue = ((CaeProject)project.Object).DataBase.DataSource;
                    Assert.Equal(copy, catalogue.Path);
                    Assert.Same(catalogue, AddIn.GetActiveSource(typeof(DbCcMountSystem)));

                    var trace = new ScsTrace();
                    var channel = new ScsCabelCanal { DbId = configuration };
                    trace.ContentList.Add(channel);
                    trace.WireSegmentContainer.AppendCable(ApplicationTypeEnum.SCS, CableTypeEnum.INFO, 0, GlobalId.Null, GlobalId.Null,
                        new ElWire { DbId = thin }, 2);
                    trace.WireSegmentContainer.AppendCable(ApplicationTypeEnum.SCS, CableTypeEnum.INFO, 0, GlobalId.Null, GlobalId.Null,
                        new ElWire { DbId = thick }, 1);
                    AcadNet net = AcadNet.NewNet();
                    net.AddVirtualNode(trace);

                    ScsWireCommonModule.CanalFilerService.FillCanals(net);

                    // Laid in several layers, each cable takes its diameter squared of the 40 x 25 duct's section.
                    Assert.Equal(2 * 10 * 10 + 20 * 20, channel.CordS);
                    Assert.Equal(3, channel.CordN);
                    Assert.Equal(60d, channel.Filling);
                }, chosen);
            });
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
