/*
 * Builds 3D geometry from the 2D trace network on the current paper. activate registers the
 * settings record and the CW_GEN3DTRACE command, plus several test commands that draw sample
 * solids. Generate loads the net and walks its nodes. A trace segment with a single canal becomes
 * straight sections and bends placed between the midpoints of its edges. A node that implements
 * I3dGenElement becomes a box or a copied symbol at its mounting height. Any other node is handed
 * on through the NextNode event. Each generated element takes the source tooltip and a "_3D" copy
 * of the source layer through SetLayer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.Reflection;
using Galmeria.Settings;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Utils;

namespace Galmeria.ComplexElemLib.Module.Trace3dGenerator
{
    /// <summary>
    /// Генератор трассы
    /// </summary>
    public class Trace3dGenerator : ModuleBase.CwComponent, ISettingsAddIn
    {
        public override int initialize()
        {
            // Registers this component with the settings service before the base initialisation
            // runs.
            CAE.CaeModule.SettingsService.AddSettingsAddIn(this);

            return base.initialize();
        }

        public override int activate()
        {
            // The settings file and its default Trace3dGeneratorOptions record are registered
            // here, before any command can run, because GeneratorOptions reads that record on
            // every access.
            SettingsManager.AddSettigs<Trace3dGeneratorOptions, Studio.Serializer<Trace3dGeneratorOptions>>(Trace3DFile, null, null);
            SettingsManager.AddSettingRecord(Trace3DFile, new Trace3dGeneratorOptions());

            AcadServices.Commands.registerCommand(
                "CWP_EL_TOOLBAR_CMDS",
                "CW_GEN3DTRACE",
                ElemLibModule.Trace3DGenerator.Generate,
                AcadCommandTypeEnum.CMD_MODAL);
            AcadServices.Commands.registerCommand(
                "CWP_EL_TOOLBAR_CMDS",
                "CW_TESTSOLID_SPHERE",
                TestSolidSphere,
                AcadCommandTypeEnum.CMD_SESSION);
            AcadServices.Commands.registerCommand(
                "CWP_EL_TOOLBAR_CMDS",
                "CW_TESTSOLID_BOX",
                TestSolidBox,
                AcadCommandTypeEnum.CMD_SESSION);
            AcadServices.Commands.registerCommand(
                "CWP_EL_TOOLBAR_CMDS",
                "CW_TESTSOLID_FRUSTUM",
                TestSolidFrustum,
                AcadCommandTypeEnum.CMD_SESSION);
            AcadServices.Commands.registerCommand(
                "CWP_EL_TOOLBAR_CMDS",
                "CW_TESTSOLID_SWEPT",
                TestSolidSwept,
                AcadCommandTypeEnum.CMD_SESSION);
            AcadServices.Commands.registerCommand(
                "CWP_EL_TOOLBAR_CMDS",
                "CW_TESTSOLID_BOOLOPER",
                TestSolidBoolOper,
                AcadCommandTypeEnum.CMD_SESSION);

            return base.activate();
        }

        /// <summary>
        /// Sweeps one circle of radius 10 along two splines that mirror each other across the XZ
        /// plane and start at the origin. It then erases the profile and both paths and combines
        /// the two solids with kBoolSubtract.
        /// </summary>
        private void TestSolidSwept()
        {
            ObjectId profile = AcadServices.DrawService.addCircle(string.Empty, new Point3d(), 10);
            ObjectId path1 = AcadServices.DrawService.addSpline(string.Empty, new[] { new Point3d(), new Point3d(0,50,100), new Point3d(0,100,100) });
            ObjectId path2 = AcadServices.DrawService.addSpline(string.Empty, new[] { new Point3d(), new Point3d(0,-50,100), new Point3d(0,-100,100) });
            var solid1 = AcadServices.DrawService.addSweptSolid(string.Empty, profile, path1, 1);
            var solid2 = AcadServices.DrawService.addSweptSolid(string.Empty, profile, path2, 1);
            AcadServices.DrawService.EraseEntity(profile);
            AcadServices.DrawService.EraseEntity(path1);
            AcadServices.DrawService.EraseEntity(path2);
            AcadServices.DrawService.solidBooleanOper(solid1, solid2, SolidBoolOperType.kBoolSubtract);
        }

        private void TestSolidFrustum()
        {
            var complexElement = ObjFactory.CreateComplexElement(typeof(TestComplex), new Point3d(100, 0, 0)) as TestComplex;
            if (complexElement == null)
                return;
            complexElement.addFrustumToComplex(new Point3d(), 100, 10, 10, 10);
        }

        /// <summary>
        /// Places a 10×20×10 box at the origin and a sphere of radius 10 at (-10,0,0), then
        /// combines them with kBoolSubtract, passing the sphere first.
        /// </summary>
        private void TestSolidBoolOper()
        {
            var box = AcadServices.DrawService.addBox(string.Empty, new Point3d(), 10, 20, 10);
            var sphere = AcadServices.DrawService.addSphere(string.Empty, new Point3d(-10, 0, 0), 10);
            AcadServices.DrawService.solidBooleanOper(sphere, box, SolidBoolOperType.kBoolSubtract);
        }

        /// <summary>
        /// Like the other test commands, this creates a TestComplex at (100,0,0) and does nothing
        /// when the factory does not return that type.
        /// </summary>
        private void TestSolidSphere()
        {
            var complexElement = ObjFactory.CreateComplexElement(typeof(TestComplex), new Point3d(100, 0, 0)) as TestComplex;
            if (complexElement == null)
                return;
            complexElement.addSphereToComplex(new Point3d(-10, 0, 0), 10);
        }

        private void TestSolidBox()
        {
            var complexElement = ObjFactory.CreateComplexElement(typeof(TestComplex), new Point3d(100, 0, 0)) as TestComplex;
            if (complexElement == null)
                return;
            complexElement.addBoxToComplex(new Point3d(), 10, 20, 10);
        }

        /// <summary>
        /// Full path in the local user settings directory for the same file name that Trace3DFile
        /// returns.
        /// </summary>
        private string SerializePath
        {
            get { return Path.Combine(Studio.Core.Startup.Studio.Directories.LocalUserSettings, "Trace3dGeneratorSettings.config"); }
        }

        #region Настройки 

        /// <summary>
        /// The same string serves as both the file key and the record key in the SettingsManager
        /// calls below.
        /// </summary>
        public static string Trace3DFile
        {
            get { return "Trace3dGeneratorSettings.config"; }
        }

        /// <summary>
        /// Read from the settings manager on each access, so every run of Generate uses the record
        /// as it currently stands.
        /// </summary>
        Trace3dGeneratorOptions GeneratorOptions
        {
            get
            {
                return SettingsManager.GetSettingRecord<Trace3dGeneratorOptions>(Trace3DFile, Trace3DFile);
            }
        }

        #endregion Настройки 

        #region Генерация

        public void Generate()
        {
            // Resets the drawing service's complex state before generating from the stored
            // options.
            AcadServices.DrawService.complexReset();
            Generate(GeneratorOptions);
        }

        void Generate(Trace3dGeneratorOptions options)
        {
            if (CAE.CaeApplication.CurProject == null)
                return;

            // pagerId keeps the paper id of the source drawing. Node filtering below compares
            // against this id even after a new drawing is opened.
            var currentPaperData = AcadServices.Project.getCurrentPaperData();
            var pagerId = currentPaperData.PaperId;
            options.AcadUnitSize = currentPaperData.AcadUnit;

            // When a new drawing is requested, the new paper's id is copied into the original
            // paper data, and that data is made current. Output then goes to the new paper while
            // the source unit size is kept.
            if (options.IsNewDrawing)
            {
                AcadServices.Documents.openNewAcadDrawing(string.Empty);
                var newDoc = AcadServices.Project.getCurrentPaperData();
                currentPaperData.PaperId = newDoc.PaperId;
                newDoc = currentPaperData;
                AcadServices.Project.setCurrentPaperData(newDoc);
            }

            // The net is built fresh on each run, with geometry data filled while loading.
            var net = AcadNet.NewNet();
            net.FillGeomDataOnLoad = true;
            NetBuilder2D.Load(net, false);

            // The loop works over a list copied from net.Nodes before any element is generated.
            var nodes = net.Nodes.ToList();
            foreach (var node in nodes)
            {
                // AcadNode nodes that lie on another paper are skipped.
                if (node is AcadNode && (node as AcadNode).AcId.paperId != pagerId)
                    continue;

                var segment = node as ITraceSegment;
                if (segment != null)
                {
                    // A segment is used only when its real trace is on the source paper and its
                    // geometry has at least two vertices.
                    if(segment.RealTrace == null || segment.RealTrace.AcId.paperId != pagerId || segment.TraceGeoms == null || segment.TraceGeoms.TraceVertecies.Count < 2)
                        continue;

                    var traceObject = segment.RealTrace as ITraceObject;
                    // Only traces with exactly one canal are generated, and that canal supplies
                    // the cross-section shape.
                    if (traceObject == null || traceObject.CanalList.Count != 1)
                        continue;

                    var canal = traceObject.CanalList[0] as ICanalGeomProvider;

                    // The shape sets TraceType on the shared options object, and later calls read
                    // that value. Circle and rectangle both give Tube. Any other shape throws,
                    // which ends the run before the remaining nodes and the closing service calls.
                    switch (canal.CanalGeomShape)
                    {
                        case CanalShape.CIRCLE:
                        case CanalShape.RECT:
                            options.TraceType = Trace3dGeneratorTraceType.Tube;
                            break;
                        case CanalShape.PROFILE:
                            options.TraceType = Trace3dGeneratorTraceType.Profile;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    GenerateTraceSegment(segment, canal, options);
                }
                else
                {
                    var vertObj = node as I3dGenElement;
                    if (vertObj != null)
                    {
                        GenerateVertElements(vertObj, options);
                    }
                    else
                    {
                        RiseNextNode(node);
                    }

                }
            }

            // After all nodes are processed, the run notifies the link service, ends the command
            // and zooms to the whole drawing.
            AcadServices.LinkService.checkEvents();
            AcadServices.LinkService.commandEnded();
            AcadServices.Commands.zoomAll();
        }

        void GenerateVertElements(I3dGenElement vertObj, Trace3dGeneratorOptions options)
        {
            Point3d position = vertObj.Position;
            Point3d rotation = vertObj.GetUgoRotation();
            // Z comes from the mounting height times 1000, divided by the unit size. A height of
            // 1.5 with AcadUnitSize 1 gives Z 1500, and with AcadUnitSize 10 it gives 150.
            position.Z = vertObj.MountingHeight * 1000 / vertObj.AcadUnitSize;
            AcadNode res = null;

            // BOX mode draws a box only when the element defines a box size that is not zero.
            // Otherwise it falls back to copying the symbol. Any other draw type leaves res null,
            // and nothing is tagged.
            switch (options.DrawUgoType)
            {
                case UgoDrawType.BOX:
                    var boxObj = vertObj as ICad3dBox;
                    if (boxObj != null && boxObj.IsBoxDefined)
                    {
                        Point3d box = boxObj.BoxSize;
                        if (box != new Point3d(0, 0, 0))
                        {
                            res = GenerateBoxUgoElem(vertObj, position, rotation, options);
                            break;
                        }
                    }
                    res = GenerateUgoElem(vertObj as AcadNode, position, rotation);
                    break;
                case UgoDrawType.UGO:
                    res = GenerateUgoElem(vertObj as AcadNode, position, rotation);
                    break;
            }

            if (res == null)
                return;

            res.Tooltip = vertObj.Tooltip;
            SetLayer(vertObj as AcadNode, res);
        }

        AcadNode GenerateBoxUgoElem(I3dGenElement vertObj, Point3d position, Point3d rotation, Trace3dGeneratorOptions options)
        {
            // Each side defaults to UgoBoxSize divided by the unit size; a UgoBoxSize of 100 with
            // AcadUnitSize 10 gives a 10×10×10 box.
            double X = options.UgoBoxSize/vertObj.AcadUnitSize;
            double Y = options.UgoBoxSize/vertObj.AcadUnitSize;
            double Z = options.UgoBoxSize/vertObj.AcadUnitSize;

            var boxObj = vertObj as ICad3dBox;
            if (boxObj != null && boxObj.IsBoxDefined)
            {
                Point3d box = boxObj.BoxSize;
                if (box != new Point3d(0, 0, 0))
                {
                    X = box.X / vertObj.AcadUnitSize;
                    Y = box.Y / vertObj.AcadUnitSize;
                    Z = box.Z / vertObj.AcadUnitSize;
                }

                // The complex is placed at the box centre. An UP insert point raises that centre
                // by half the height, and DOWN lowers it by half the height. This shift happens
                // only when the element defines a box.
                if (vertObj.InsertPointType == InsertPoint3dGenType.UP)
                    position.Z += Z / 2;
                if (vertObj.InsertPointType == InsertPoint3dGenType.DOWN)
                    position.Z -= Z / 2;
            }

            var ugoComplex = ObjFactory.CreateComplexElement(typeof(UgoComplex), position) as UgoComplex;
            if (ugoComplex == null)
                return null;

            // The box is added at the complex's local origin, so it is centred on position.
            ugoComplex.addBoxToComplex(new Point3d(), X, Y, Z);

            // Elements that implement I3dGenOrientation get axis lines and three angle rotations.
            // Any other element gets only the symbol rotation.
            if (vertObj is I3dGenOrientation)
                SetBoxTrueOrientation(ugoComplex, vertObj as I3dGenOrientation, position, X, Y, Z);
            else
                ugoComplex.Rotate(rotation);

            return ugoComplex;
        }

        TraceUgoElement GenerateUgoElem(AcadNode vertObj, Point3d position, Point3d rotation)
        {
            var id = vertObj.UgoId;
            // The element's symbol is copied by its id, and the new TraceUgoElement is built from
            // that copy with normal (0,0,1). The source rotation is applied afterwards.
            ObjectId tempId = AcadServices.Ugo.copyUgoId(id, String.Empty);
            var ugo = ObjFactory.CreateObject(null, tempId, typeof (TraceUgoElement), position, 0, new Point3d(0, 0, 1)) as TraceUgoElement;
            ugo.SetUgoRotation(rotation);
            return ugo;
        }

        void SetBoxTrueOrientation(UgoComplex ugoComplex, I3dGenOrientation orientation, Point3d position, double X, double Y, double Z)
        {
            // The long-axis line runs along local X from -X to +X, twice the box width. The lines
            // are added before the rotations, so they turn with the box.
            if (orientation.IsLongAxe)
            {
                var start = Point3d.Zero;
                var end = Point3d.Zero;
                start.X -= X;
                end.X += X;
                ugoComplex.addLineToComplex(start, end);
            }

            if (orientation.IsPerpAxe)
            {
                var start = Point3d.Zero;
                var end = Point3d.Zero;
                // The perpendicular-axis line runs down local Z by Z + (X+Y)/2; with X = Y = Z =
                // 10 it ends at (0,0,-20).
                end.Z -= Z + (X + Y)/2;
                ugoComplex.addLineToComplex(start, end);
            }

            // This is the angle from +X to -X about Z, which is π. Multiplying by value/180
            // therefore turns degrees into radians; an Alpha of 90 gives π/2.
            double angle = AcadServices.MathService.angleToVector(Point3d.AxeX, Point3d.AxeX * -1, Point3d.AxeZ);
            Point3d firstRotationVector = AcadServices.MathService.rotateBy(Point3d.AxeX, orientation.Alpha / 180 * angle, Point3d.AxeZ);
            // The second vector is the first one turned a further 90° about Z. It gives the
            // horizontal axis for the Beta tilt, and the third vector is -Z tilted by Beta about
            // that axis.
            Point3d secondRotationVector = AcadServices.MathService.rotateBy(firstRotationVector, angle / 2, Point3d.AxeZ);
            Point3d thirdRotationVector = AcadServices.MathService.rotateBy(new Point3d(0, 0, -1), orientation.Beta * angle / 180, secondRotationVector * -1);

            // The rotations are applied in order: Alpha about Z, then Beta, then Gamma about the
            // tilted axis. Changing the order changes the final orientation.
            ugoComplex.Rotate(orientation.Alpha / 180 * angle, Point3d.AxeZ);
            ugoComplex.Rotate(orientation.Beta / 180 * angle, secondRotationVector * -1);
            ugoComplex.Rotate(orientation.Gamma / 180 * angle, thirdRotationVector);
        }

        void GenerateTraceSegment(ITraceSegment traceSeg, ICanalGeomProvider canalGeom, Trace3dGeneratorOptions options)
        {
            List<Point3d> points = new List<Point3d>();
            // Consecutive duplicate vertices are removed, so no edge has zero length. When fewer
            // than two distinct points remain, nothing is generated.
            points.Add(traceSeg.TraceGeoms.TraceVertecies[0]);
            for (var i = 1; i < traceSeg.TraceGeoms.TraceVertecies.Count; i++)
            {
                if (traceSeg.TraceGeoms.TraceVertecies[i] != traceSeg.TraceGeoms.TraceVertecies[i - 1])
                    points.Add(traceSeg.TraceGeoms.TraceVertecies[i]);
            }

            if (points.Count < 2)
                return;

            // Every piece runs between edge midpoints. The first and last half-edges are straight
            // tubes, and each inner vertex gets a bend or, when the two midpoint directions are opposite,
            // two straight halves.
            for (var i = 0; i < points.Count; i++)
            {
                // a is the midpoint of the edge entering vertex i, and b is the midpoint of the
                // edge leaving it. Invalid marks the missing side at the first and last vertex.
                Point3d a = Point3d.Invalid;
                Point3d b = Point3d.Invalid;
                if (i > 0)
                {
                    Point3d p1 = points[i-1];
                    Point3d p2 = points[i];
                    a = new Point3d(p1.X + (p2.X - p1.X)/2, p1.Y + (p2.Y - p1.Y)/2, p1.Z + (p2.Z - p1.Z)/2);
                }
                if(i < points.Count-1)
                {
                    Point3d p1 = points[i];
                    Point3d p2 = points[i+1];
                    b = new Point3d(p1.X + (p2.X - p1.X)/2, p1.Y + (p2.Y - p1.Y)/2, p1.Z + (p2.Z - p1.Z)/2);
                }
                // For the points (0,0,0), (10,0,0) and (10,10,0), step 1 gives a = (5,0,0) and b =
                // (10,5,0). It emits straight pieces from (0,0,0) to (5,0,0) and from (10,5,0) to
                // (10,10,0), and a bend at (10,0,0). With only two points, the two end checks emit
                // the two halves of the single edge.
                if (i == 1 && !a.IsInvalid)
                    GenerateTrace(points[i-1], a, traceSeg, canalGeom, options);
                if (i == points.Count - 2 && !b.IsInvalid)
                    GenerateTrace(b, points[i+1], traceSeg, canalGeom, options);

                if (!a.IsInvalid && !b.IsInvalid)
                {
                    var vector1 = a - points[i];
                    vector1.Normilize();
                    var vector2 = b - points[i];
                    vector2.Normilize();
                    
                    // vector1 points back and vector2 points forward, so they are exactly opposite
                    // only when the vertex lies on a straight line, for example (0,0), (10,0),
                    // (20,0).
                    if(!(vector1 == vector2 * -1))
                        GenerateBend(a, points[i], b, traceSeg, options);
                    else
                    {
                        GenerateTrace(a, points[i], traceSeg, canalGeom, options);
                        GenerateTrace(points[i], b, traceSeg, canalGeom, options);
                    }
                }
            }
        }

        void GenerateBend(Point3d firstPoint, Point3d middlePoint, Point3d secondPoint, ITraceSegment traceSeg, Trace3dGeneratorOptions options)
        {
            // A bend needs both arms to have length; a midpoint that equals the corner returns
            // without creating anything.
            if(firstPoint == middlePoint || secondPoint == middlePoint)
                return;

            double dist = (middlePoint - firstPoint).Length();
            double dist1 = (middlePoint - secondPoint).Length();

            var bend = options.CreateBend(traceSeg, middlePoint);
            if (bend == null)
                return;

            options.ConfigurateBend(traceSeg, bend);
            // Lenth is the distance from the first midpoint to the corner, and BranchLenth is the
            // distance from the corner to the second midpoint.
            bend.Lenth = dist;
            bend.BranchLenth = dist1;

            var vWifi = firstPoint - middlePoint;
            vWifi.Normilize();
            // The arm direction becomes an angle in XY measured from +Y toward +X: asin of X,
            // mirrored to π - asin when Y is negative. Unit vector (0,1,0) gives 0, (1,0,0) gives
            // π/2, and (0,-1,0) gives π.
            double angleWifi = Math.Asin(vWifi.X);
            if (vWifi.Y < 0)
                angleWifi = Math.PI - angleWifi;

            var vWifi2 = secondPoint - middlePoint;
            vWifi2.Normilize();

            double angleWifi2 = Math.Asin(vWifi2.X);
            if (vWifi2.Y < 0)
                angleWifi2 = Math.PI - angleWifi2;

            bend.MainBranch.Angle = angleWifi;
            bend.Branch.Angle = angleWifi2;
            // The arm angles are set before Generate, and SaveMe follows Generate.
            bend.Generate();
            bend.SaveMe();

            var acadNode = traceSeg.RealTrace as AcadNode;
            if (acadNode != null)
            {
                bend.Tooltip = acadNode.Tooltip;
                SetLayer(acadNode, bend);
            }
        }

        void GenerateTrace(Point3d secondPoint, Point3d firstPoint, ITraceSegment traceSeg, ICanalGeomProvider canalGeom, Trace3dGeneratorOptions options)
        {
            if(secondPoint == firstPoint)
                return;

            // The endpoints are swapped when needed so that the direction from firstPoint to
            // secondPoint never has a negative Y.
            if (secondPoint.Y < firstPoint.Y)
            {
                Point3d temp = firstPoint;
                firstPoint = secondPoint;
                secondPoint = temp;
            }

            double length = (secondPoint - firstPoint).Length();
            // The piece is placed at the midpoint of the two endpoints and given their distance as
            // its length.
            var position = new Point3d(firstPoint.X + (secondPoint.X - firstPoint.X) / 2,
                firstPoint.Y + (secondPoint.Y - firstPoint.Y) / 2,
                firstPoint.Z + (secondPoint.Z - firstPoint.Z) / 2);

            var trace = options.CreateTrace(traceSeg, position);
            if (trace == null)
                return;

            options.ConfigurateTrace(canalGeom, trace);
            // The length is set before Generate, and SaveMe comes only after all three rotations.
            trace.Lenght = length;
            trace.Generate();
            // The first rotation uses the X vector turned by -π/2 about Z. The second uses the
            // segment direction. The third uses the X vector turned by the canal's RotationAxe
            // about that direction.
            var direct = Point3d.MathSrv.rotateBy(new Point3d(10, 0, 0), -Math.PI / 2, new Point3d(0, 0, 1));
            trace.Rotate(direct);
            trace.Rotate(secondPoint - firstPoint);
            var nodeRot = Point3d.MathSrv.rotateBy(new Point3d(10, 0, 0), canalGeom.RotationAxe, secondPoint - firstPoint);
            trace.Rotate(nodeRot);
            trace.SaveMe();

            var acadNode = traceSeg.RealTrace as AcadNode;
            if (acadNode != null)
            {
                trace.Tooltip = acadNode.Tooltip;
                SetLayer(acadNode, trace);
            }
        }

        #region Актион Некст Нода

        /// <summary>
        /// Raised for nodes that are neither trace segments nor I3dGenElement. When no handler is
        /// attached, such nodes are passed over.
        /// </summary>
        [field: Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        public event EventHandler<NextNodeEventArgs> NextNode;

        void RiseNextNode(Galmeria.Common.Nets.INode node)
        {
            if (NextNode != null)
            {
                NextNode(this, new NextNodeEventArgs(node));
            }
        }

        #endregion

        public static void SetLayer(AcadNode srcObj, AcadNode dstNode)
        {
            // An empty or null source layer name leaves the destination layer unchanged.
            var srcLayerName = srcObj.LayerName;
            if (String.IsNullOrEmpty(srcLayerName))
                return;
                
            // The source paper's database is made current only while the layer colour, plot flag,
            // visibility and weight are read. remDataBase in finally restores the previous
            // database even when a read throws.
            AcadServices.Database.setDataBase(srcObj.AcId.paperId);
            bool layerPlotable = false;
            bool layerVisibility = false;
            int layerWeight = 0;
            try
            {
                AcadServices.DrawService.SaveLayerColor(srcLayerName);
                layerPlotable = AcadServices.DrawService.GetAcadLayerPlotable(srcLayerName);
                layerVisibility = AcadServices.DrawService.GetAcadLayerVisibility(srcLayerName);
                layerWeight = AcadServices.DrawService.GetAcadLayerWeight(srcLayerName);
            }
            finally
            {
                AcadServices.Database.remDataBase();
            }

            // The target layer is the source name with "_3D" appended, for example "Cables"
            // becomes "Cables_3D", and it receives the saved colour and copied properties.
            var trgLayerName = String.Format("{0}_3D", srcLayerName); 
            AcadServices.DrawService.CreateAcadLayer(trgLayerName);
            AcadServices.DrawService.SetSavedLayerColor(trgLayerName);

            AcadServices.DrawService.SetAcadLayerPlotable(trgLayerName, layerPlotable);
            AcadServices.DrawService.SetAcadLayerVisibility(trgLayerName, layerVisibility);
            AcadServices.DrawService.SetAcadLayerWeight(trgLayerName, layerWeight);

            dstNode.LayerName = trgLayerName;
        }

        #endregion

        public List<ISettingsControl> SettingsTabs
        {
            get
            {
                // Returns a new empty list on each call, so this add-in adds no settings tabs.
                return new List<ISettingsControl>();
            }
        }

        void Gen3DSettingsCloseSettingsWindow(object sender, EventArgs e)
        {
            // Writes the settings record stored under Trace3DFile.
            SettingsManager.SaveSetting(Trace3DFile);
        }
    }

    /// <summary>
    /// Carries the network node that NextNode is raised for.
    /// </summary>
    public class NextNodeEventArgs : EventArgs
    {
        public Galmeria.Common.Nets.INode Node { get; set; }

        public NextNodeEventArgs(Galmeria.Common.Nets.INode node)
        {
            Node = node;
        }
    }
}
