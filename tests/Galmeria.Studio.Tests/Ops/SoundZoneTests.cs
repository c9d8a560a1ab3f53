using System;
using System.IO;
using System.Linq;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.OPS;
using Galmeria.OPS.DbObjects;
using Galmeria.Studio.Tests.Cad;
using WsAcadWrapper;

namespace Galmeria.Studio.Tests.Ops
{
    public class SoundZoneTests
    {
        [Fact]
        public void A_wall_sound_notifier_draws_its_vector_cone_and_arc_scaled_to_the_paper()
        {
            CadShell.Run(studio => CadShell.WithProject(studio, "soundzone", project =>
            {
                // The project's database (its own, made on its creation: an OPS database, which the project makes active),
                // with one wall-mounted sound notifier of a 90 degree cone.
                IDataSource ops = Assert.IsType<OpsDataBase>(((Galmeria.CAE.CaeProject)project.Object).DataBase).DataSource;
                IDataObject row = ops.DataTypedSources[typeof(DbOpsNotifier)].AddNewDataObject();
                ops.SaveObject(new DbOpsNotifier
                {
                    NotifierType = OpsNotifierTypeEnum.Sound, MountType = OpsNotifierMountType.WALL, ConeAngle = 90
                }, row.Id);
                ops.AcceptChanges();
                // The tables' empty records are made at the Studio's start, which in this process ran before the CAD
                // plug-in loaded the OPS assembly: the host makes the notifier's as DbEmptyObjectManager makes each.
                if (DbOpsNotifier.EmptyObjRef == null)
                {
                    var empty = new DbOpsNotifier();
                    empty.SetEmptyObject(empty);
                }

                IWsWoWrapper wo = CadShell.Host.WoFactory.NewWsWoWrapper();
                wo.Create(WiseObjectType.WO_ELEMENT, ClassType.CLASS_ELEMENT, 0, ObjectId.Null, ObjectId.Null);
                // A user-set supporting vector of length 5 on a paper of scale 100 with a unit of 1000.
                var notifier = new OpsNotifier
                {
                    AcId = wo.GlbId, PaperScale = 100, AcadUnitSize = 1000,
                    IsUserSupportingVector = true, SupportingVectorX = 3, SupportingVectorY = 4
                };
                notifier.DbId = row.Id;
                int drawn = CadShell.Host.Objects.Drawn.Count;

                OpsModule.NotifierSoundZoneService.DrawSoundZone(notifier, true);

                var calls = CadShell.Host.Objects.Drawn.Skip(drawn).Where(c => c.Owner.Equals(wo.GlbId)).ToList();
                Assert.Equal(new[] { "WoGraphicsClear", "WoGraphicsAddLine", "WoGraphicsAddLine", "WoGraphicsAddLine", "WoGraphicsAddLine", "WoGraphicsAddArc" },
                    calls.Select(c => c.Name));
                // The supporting vector as set, then the axis at a fifth of the radius 5 / 0.1 = 50.
                Assert.Equal(new object[] { new Point3d(0, 0, 0), new Point3d(3, 4, 0), OpsNotifierSoundZoneService.SupportingVectorLayerName, false }, calls[1].Args);
                Assert.Equal(10, ((Point3d)calls[2].Args[1]).X, 6);
                Assert.Equal(OpsNotifierSoundZoneService.AxeLayerName, calls[2].Args[2]);
                // The cone's edges at plus and minus 45 degrees, the arc between them.
                var edge = (Point3d)calls[3].Args[1];
                Assert.Equal(50 * Math.Cos(Math.PI / 4), edge.X, 6);
                Assert.Equal(50 * Math.Sin(Math.PI / 4), Math.Abs(edge.Y), 6);
                Assert.Equal(-edge.Y, ((Point3d)calls[4].Args[1]).Y, 6);
                object[] arc = calls[5].Args;
                Assert.Equal(-Math.PI / 4, (double)arc[2], 6);
                Assert.Equal(Math.PI / 4, (double)arc[3], 6);
                Assert.Equal(50, (double)arc[4], 6);

                // A light notifier has no sound zone: its old graphics are cleared and nothing is drawn.
                var light = ops.DataTypedSources[typeof(DbOpsNotifier)].AddNewDataObject();
                ops.SaveObject(new DbOpsNotifier { NotifierType = OpsNotifierTypeEnum.Light }, light.Id);
                ops.AcceptChanges();
                notifier.DbId = light.Id;
                drawn = CadShell.Host.Objects.Drawn.Count;
                OpsModule.NotifierSoundZoneService.DrawSoundZone(notifier, true);
                Assert.Equal(new[] { "WoGraphicsClear" }, CadShell.Host.Objects.Drawn.Skip(drawn).Select(c => c.Name));
            }));
        }
    }
}
