/*
 * Four cases run on the CAD shell. Three of them open a fresh project and write records into its
 * OPS data source: a new row is added to get an Id, the record is saved under that Id, and the
 * changes are committed. A runtime object is then pointed at the row through DbId, and the test
 * checks a value derived from the record. The fourth case writes a document pattern file and reads
 * it back.
 */
using System.Linq;
using Galmeria.Data;
using Galmeria.OPS;
using Galmeria.OPS.DbObjects;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Tests.Cad;

namespace Galmeria.Studio.Tests
{
    /// <summary>Cases for parts 011 to 013: sound levels, device kinds and document patterns.</summary>
    public class OpsAndDocumentPatternTests
    {
        [Fact]
        public void Two_voice_notifiers_in_a_point_add_3_dB_to_the_sound_level_of_one()
        {
            CadShell.Run(studio => CadShell.WithProject(studio, "soundsum", project =>
            {
                // Assert.IsType fails the case unless the project's database is an OpsDataBase,
                // and it returns that database typed so its data source can be taken.
                IDataSource ops = Assert.IsType<OpsDataBase>(((Galmeria.CAE.CaeProject)project.Object).DataBase).DataSource;
                // The row is added empty first so that its Id exists. The record with its values
                // is then saved under that Id.
                IDataObject row = ops.DataTypedSources[typeof(DbOpsNotifier)].AddNewDataObject();
                ops.SaveObject(new DbOpsNotifier { NotifierType = OpsNotifierTypeEnum.Voice, SoundLevel = 90 }, row.Id);
                // The changes are committed before the notifier reads its record through DbId.
                ops.AcceptChanges();
                // The shared empty reference is registered only when none is set yet, so one set
                // by an earlier case is kept.
                if (DbOpsNotifier.EmptyObjRef == null)
                {
                    var empty = new DbOpsNotifier();
                    empty.SetEmptyObject(empty);
                }

                // With 2 notifiers of 90 dB each, the expected sum is 93.01, compared to two
                // decimal places.
                var notifier = new OpsNotifier { NotifiersCount = 2 };
                notifier.DbId = row.Id;

                // Two equal sources add 10·log10(2), about 3.01 dB.
                Assert.Equal(93.01, notifier.SoundSum, 2);
            }));
        }

        [Fact]
        public void A_linear_sensor_with_a_base_reports_one_base()
        {
            CadShell.Run(studio => CadShell.WithProject(studio, "linearbase", project =>
            {
                IDataSource ops = Assert.IsType<OpsDataBase>(((Galmeria.CAE.CaeProject)project.Object).DataBase).DataSource;
                // The base gets its own row and is saved under that row's Id before the sensor
                // record refers to it.
                IDataObject baseRow = ops.DataTypedSources[typeof(OpsFireSensorBase)].AddNewDataObject();
                var sensorBase = baseRow.LoadObject<OpsFireSensorBase>(true);
                ops.SaveObject(sensorBase, baseRow.Id);
                IDataObject row = ops.DataTypedSources[typeof(DbOpsFireLinearSensor)].AddNewDataObject();
                ops.SaveObject(new DbOpsFireLinearSensor { HasBase = true, SensorBase = sensorBase }, row.Id);
                ops.AcceptChanges();
                if (DbOpsFireLinearSensor.EmptyObjRef == null)
                {
                    var empty = new DbOpsFireLinearSensor();
                    empty.SetEmptyObject(empty);
                }

                var receiver = new OpsLinearSensorReceiver();
                receiver.DbId = row.Id;

                // Assert.Single demands exactly one base among the receiver's report children,
                // neither none nor a duplicate.
                Assert.Single(receiver.ChildReportObjects.OfType<OpsFireSensorBase>());
            }));
        }

        [Fact]
        public void The_fire_security_kind_lists_the_fire_and_the_security_device_types()
        {
            CadShell.Run(studio => CadShell.WithProject(studio, "traintypes", project =>
            {
                IDataSource ops = Assert.IsType<OpsDataBase>(((Galmeria.CAE.CaeProject)project.Object).DataBase).DataSource;
                // The device-type table is filled with its defaults before it is queried.
                DbOpsDeviceType.CreateDefault(ops.DataTypedSources[typeof(DbOpsDeviceType)]);

                // The combined kind must list the types of both the fire kind and the security
                // kind.
                var types = DbOpsDeviceType.GetTrainTypes(OpsSystemType.FIRE_SECURITY, ops);

                Assert.Contains(types, t => t.SystemType == OpsSystemType.FIRE);
                Assert.Contains(types, t => t.SystemType == OpsSystemType.SECURITY);
            }));
        }

        [Fact]
        public void A_new_document_pattern_keeps_the_edits_saved_after_it_was_made()
        {
            CadShell.Run(studio =>
            {
                // The file goes into the shell's temporary folder, which is deleted when the
                // process exits.
                string path = System.IO.Path.Combine(Tests.Shell.StudioShell.Folder, "pattern.xml");
                DocPattern pattern = DocPattern.CreateNew(path, Galmeria.CAE.Specification.SpecSchemaName);
                pattern.Text = "Спецификация оборудования";

                pattern.Save();

                // The text is read from a fresh Load of the file, so the case checks what Save
                // wrote rather than the instance in memory.
                Assert.Equal("Спецификация оборудования", DocPattern.Load(path).Text);
            });
        }
    }
}
