/*
 * Draws the sound coverage zone of sound, voice and combined notifiers as graphics attached to the
 * notifier: a supporting-vector line, a cone axis with edge lines, and an arc. Once initialize has
 * subscribed to object creation, a new notifier is saved if it has a user supporting vector or if
 * FarthestPointService succeeds for the room containing it. DrawSoundZone repeats that room lookup
 * before drawing. The three layer-name properties name the layers the graphics go on.
 */
using System;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.SCS;

namespace Galmeria.OPS
{
    public class OpsNotifierSoundZoneService : CwComponent
    {
        public static string AxeLayerName
        {
            get
            {
                return "OPS_NOTIFIER_AXE_LAYER";
            }
        }

        public static string ConeLayerName
        {
            get
            {
                return "OPS_NOTIFIER_CONE_LAYER";
            }
        }

        public static string SupportingVectorLayerName
        {
            get
            {
                return "OPS_NOTIFIER_SUPPORTING_VECTOR_LAYER";
            }
        }

        /// <summary>
        /// Subscribes before calling the base initialize; without this subscription, newly created
        /// notifiers are never handled here.
        /// </summary>
        public override int initialize()
        {
            ToolwareModule.ObjFactory.ObjectCreated += new System.EventHandler(ObjFactory_ObjectCreated);
            return base.initialize();
        }

        /// <summary>
        /// Ignores arguments that are not an ObjectArg or carry no OpsNotifier. The room is the
        /// ScsRoomContour holding the notifier's area position on its sheet; with no room and no
        /// user vector, nothing happens. A user vector saves at once and skips the farthest-point
        /// search, which otherwise runs here with silent set to true.
        /// </summary>
        private void ObjFactory_ObjectCreated(object sender, EventArgs arg)
        {
            var objectArg = arg as ObjectArg;
            if (objectArg == null)
                return;
            var obj = objectArg.ArgObject;
            if (obj == null)
                return;
            if (obj is OpsNotifier)
            {
                var notifier = obj as OpsNotifier;
                var room = ToolwareModule.AreaContourAttacher.GetAreaForPoint(notifier.Net, typeof (ScsRoomContour),
                                                                              ((IAreaObject)notifier).AreaPosition,
                                                                              notifier.AcId.paperId, true) as
                           ScsRoomContour;
                if (room == null && !notifier.IsUserSupportingVector)
                    return;
                if (notifier.IsUserSupportingVector ||
                    OpsModule.FarthestPointService.TryGetFarthestPoint(room, notifier, true))
                    notifier.SaveMe();
            }
        }

        public void DrawSoundZone(OpsNotifier notifier, bool silent)
        {
            const double zeroCoord = 0;
            const double coneScaleRatio = 0.2d;

            // Clears old zone graphics first, so a notifier that is unsaved, unsupported or fails
            // the room check ends up with none.
            notifier.WoGraphicsClear();
            if (notifier.DbId <= 0)
                return;
            if (!IsSoundZoneSupported(notifier))
                return;
            var zeroPoint = new Point3d(zeroCoord, zeroCoord, zeroCoord);
            var room = ToolwareModule.AreaContourAttacher.GetAreaForPoint(notifier.Net, typeof (ScsRoomContour),
                                                                          ((IAreaObject)notifier).AreaPosition, notifier.AcId.paperId,
                                                                          true) as ScsRoomContour;
            if (room == null && !notifier.IsUserSupportingVector)
                return;

            // Passes the caller's silent flag to the farthest-point search, whereas the creation
            // handler always passes true.
            if (!notifier.IsUserSupportingVector &&
                !OpsModule.FarthestPointService.TryGetFarthestPoint(room, notifier, silent))
            {
                return;
            }
            // направляющая умолчательная
            if (notifier.Db.MountType != OpsNotifierMountType.CEILING)
            {
                notifier.WoGraphicsAddLine(zeroPoint, notifier.SupportingVector, SupportingVectorLayerName, false);
            }

            // радиус дуги
            var l = GetL(notifier);
            // The default direction lies along +X with the arc radius as its length; the axis is
            // drawn at coneScaleRatio, one fifth, of it.
            var defaultDirection = new Point3d(l, zeroCoord, zeroCoord);


            double coneAngle;
            // Only a non-ceiling mount with a cone angle other than 360 gets axis and edge lines;
            // otherwise coneAngle is 0.
            if (notifier.Db.ConeAngle != 360d && notifier.Db.MountType != OpsNotifierMountType.CEILING) // конус и стена
            {
                // ConeAngle is in degrees: it is divided by 180 and multiplied by the angle the
                // math service reports between +X and -X about Z, a half turn. Example: 90 degrees
                // gives a quarter turn, so the edge lines sit an eighth turn either side of the
                // axis.
                coneAngle = notifier.Db.ConeAngle/180*ToolwareModule.AcadServices.MathService.angleToVector(
                    Point3d.AxeX, Point3d.AxeX*-1, Point3d.AxeZ);
                // ось направленности
                notifier.WoGraphicsAddLine(zeroPoint, defaultDirection*coneScaleRatio, AxeLayerName, true);
                // перпендикуляры от оси
                var line1 =
                    ToolwareModule.AcadServices.MathService.rotateBy(defaultDirection, coneAngle/2, Point3d.AxeZ);
                var line2 =
                    ToolwareModule.AcadServices.MathService.rotateBy(defaultDirection, -coneAngle/2,
                                                                     Point3d.AxeZ);
                notifier.WoGraphicsAddLine(zeroPoint, line1, ConeLayerName, true);
                notifier.WoGraphicsAddLine(zeroPoint, line2, ConeLayerName, true);
            }
            else
            {
                coneAngle = 0d;
            }

            // дуга
            notifier.WoGraphicsAddArc(zeroPoint, new Point3d(zeroCoord, zeroCoord, 1), -coneAngle/2, coneAngle/2,
                                      l, ConeLayerName, true);
        }

        /// <summary>
        /// Divides the supporting vector's length by PaperScale over AcadUnitSize. A zero unit size
        /// leaves the scale at 1, and a zero scale leaves the length unchanged. Example: length
        /// 5000, PaperScale 100 and AcadUnitSize 1 give 50.
        /// </summary>
        private double GetL(OpsNotifier notifier)
        {
            double scale = 1d;
            if (notifier.AcadUnitSize != 0)
            {
                scale = notifier.PaperScale/notifier.AcadUnitSize;
            }
            var l = notifier.SupportingVector.Length();
            if (scale != 0)
            {
                l /= scale;
            }
            return l;
        }

        /// <summary>
        /// Requires a saved record (DbId above zero) before it reads Db, then accepts only the
        /// Sound, Voice and Combined notifier types.
        /// </summary>
        public bool IsSoundZoneSupported(OpsNotifier notifier)
        {
            if (notifier.DbId <= 0)
                return false;
            return notifier.Db.NotifierType == OpsNotifierTypeEnum.Sound ||
                   notifier.Db.NotifierType == OpsNotifierTypeEnum.Voice ||
                   notifier.Db.NotifierType == OpsNotifierTypeEnum.Combined;
        }
    }
}
