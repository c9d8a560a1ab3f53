// Stand-in for the CAD core: the contract members that need the drawing or geometry kernel (written out from 001's
// interfaces); each throws NotSupportedException. A wise object's plain properties are kept in its property bag.
using Galmeria.Acad;

namespace WsAcadWrapper
{
    internal sealed partial class BankCollectionService : IBankCollectionService
    {
        ErrCode IBankCollectionService.addPaperBank(int paperId) { throw Unsupported(); }
        ErrCode IBankCollectionService.remPaperBank(int paperId) { throw Unsupported(); }
        ErrCode IBankCollectionService.resetBank() { throw Unsupported(); }
        ErrCode IBankCollectionService.loadPaperBank(int paperId) { throw Unsupported(); }
        GlobalId[] IBankCollectionService.getPaperColl(int depId, int paperId) { throw Unsupported(); }
        GlobalId[] IBankCollectionService.getCurrentPaperObjects(int depId) { throw Unsupported(); }
    }

    internal sealed partial class DataFieldRegisterService : IDataFieldRegisterService
    {
    }

    internal sealed partial class UgoService : IUgoService
    {
        WoUgoData[] IUgoService.getUgoListFromCurFile() { throw Unsupported(); }
        ObjectId IUgoService.getUgoId(string fileName, string ugoName) { throw Unsupported(); }
        ObjectId IUgoService.copyUgoId(GlobalId ugoId, string toDbFileName) { throw Unsupported(); }
        ObjectId IUgoService.copyLayer(string layername, int origDbId, int destDbId) { throw Unsupported(); }
        ObjectId IUgoService.copyDimensionStyle(string dimStyleName, string dbFileName, int destDbId) { throw Unsupported(); }
        ErrCode IUgoService.getWoUgoData(GlobalId woId, out WoUgoData ugoData) { throw Unsupported(); }
        ErrCode IUgoService.getBlockUgoData(ObjectId blkId, out WoUgoData ugoData) { throw Unsupported(); }
        ErrCode IUgoService.setBlockUgoData(ObjectId blkId, WoUgoData ugoData) { throw Unsupported(); }
        ErrCode IUgoService.setPlugPoint() { throw Unsupported(); }
        ErrCode IUgoService.getUgoData(string ugoName, out WoUgoData ugoData) { throw Unsupported(); }
        ErrCode IUgoService.reloadUgo(string fileName, string ugoName) { throw Unsupported(); }
        string[] IUgoService.getFileBlocks(string fileName) { throw Unsupported(); }
        string[] IUgoService.getCurDwgBlocks() { throw Unsupported(); }
        ObjectId[] IUgoService.copyBlockEntities(string fileName, string ugoName) { throw Unsupported(); }
    }

    internal sealed partial class GraphIteratorService : IGraphIterator
    {
        ErrCode IGraphIterator.resetNodes() { throw Unsupported(); }
        ErrCode IGraphIterator.setNode(GlobalId nodeId) { throw Unsupported(); }
        bool IGraphIterator.isNodeSet(GlobalId nodeId) { throw Unsupported(); }
        GlobalId IGraphIterator.getNode(GlobalId woId, int cpInd) { throw Unsupported(); }
        ErrCode IGraphIterator.getNodes(out GlobalId[] nodeIds, out int[] woCpIds, GlobalId woId) { throw Unsupported(); }
        int IGraphIterator.getCpIndexByNode(GlobalId nodeId, GlobalId woId) { throw Unsupported(); }
        NextNodeData[] IGraphIterator.getNextNodes(GlobalId thisNode) { throw Unsupported(); }
        ErrCode IGraphIterator.getNodeObjects(out GlobalId[] connObjs, out GlobalId[] elemObjs, GlobalId thisNode) { throw Unsupported(); }
        GlobalId[] IGraphIterator.getConnectionLines(GlobalId fNode, GlobalId sNode) { throw Unsupported(); }
        void IGraphIterator.checkWoLinks() { throw Unsupported(); }
        void IGraphIterator.changeWoScaleFactor(int paperId, double paperScale, double acadUnit) { throw Unsupported(); }
    }

    internal sealed partial class SettingsService : IAcadSettingsService
    {
        bool IAcadSettingsService.IsTrunk { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool IAcadSettingsService.ConnectorAngleMode { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool IAcadSettingsService.ConnectorAngleDlgMode { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool IAcadSettingsService.WoOsnapMode { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool IAcadSettingsService.HDlgMode { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool IAcadSettingsService.CpVisConnMode { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool IAcadSettingsService.CpVisElemMode { get { throw Unsupported(); } set { throw Unsupported(); } }
    }

    internal sealed partial class SpecificationBuilderService : ISpecificationBuilder
    {
        void ISpecificationBuilder.Build(System.Collections.IList data) { throw Unsupported(); }
    }

    internal sealed partial class ReportService : IAcadReportService
    {
        ErrCode IAcadReportService.makeReport(WsReportTable repTable) { throw Unsupported(); }
        ErrCode IAcadReportService.makeReport(WsReportTable repTable, System.Collections.IList tagList, System.Collections.IList valList) { throw Unsupported(); }
        void IAcadReportService.showTextSettings() { throw Unsupported(); }
        IRpDocument IAcadReportService.makeDocument() { throw Unsupported(); }
        IRpDocument IAcadReportService.curDocument() { throw Unsupported(); }
        ErrCode IAcadReportService.LoadTextStyleInfo() { throw Unsupported(); }
        ErrCode IAcadReportService.LoadTextStyleToCurrentDocument(string textStyle) { throw Unsupported(); }
        void IAcadReportService.CreateTable(string tableFileName, System.Collections.IList data, double scaleFactor) { throw Unsupported(); }
        void IAcadReportService.CreateTable(string tableFileName, System.Collections.IList data, double scaleFactor, Point3d position) { throw Unsupported(); }
    }

    internal sealed partial class FarLinkService : IFarLinkService
    {
        GlobalId IFarLinkService.createFarLink(GlobalId refObjId) { throw Unsupported(); }
        ErrCode IFarLinkService.deleteFarLink(GlobalId farLink) { throw Unsupported(); }
        ErrCode IFarLinkService.deleteFarLinks(GlobalId[] farLinks) { throw Unsupported(); }
        GlobalId IFarLinkService.getFarLinkObject(GlobalId farLink) { throw Unsupported(); }
        bool IFarLinkService.isFarLinkAlive(GlobalId farLink) { throw Unsupported(); }
    }

    internal sealed partial class TextNoteService : IAcadTextNoteService
    {
        GlobalId IAcadTextNoteService.addNoteToObject(GlobalId objId, CadNoteTypeList noteType, string noteDataType, AcadNoteLineArrow arrowType, string[] data, Point3d pos) { throw Unsupported(); }
        void IAcadTextNoteService.addNote(CadNoteTypeList noteType, string noteDataType, AcadNoteLineArrow arrowType, string[] data, bool isAttribute) { throw Unsupported(); }
        void IAcadTextNoteService.addNote(CadNoteTypeList noteType, string noteDataType, AcadNoteLineArrow arrowType, string[] data, bool isAttribute, bool left, Point3d pos, Point3d line) { throw Unsupported(); }
        void IAcadTextNoteService.getNoteDataType(GlobalId noteId, out string newName, out int oldName) { throw Unsupported(); }
        void IAcadTextNoteService.getNoteDataRect(GlobalId noteId, out Point3d cor1, out Point3d cor2) { throw Unsupported(); }
        void IAcadTextNoteService.refreshData(GlobalId noteId, CadNoteTypeList noteType, AcadNoteLineArrow arrowType, string[] data) { throw Unsupported(); }
        void IAcadTextNoteService.setTextNotePropCommandName(string cmdName) { throw Unsupported(); }
        void IAcadTextNoteService.setCurrentTextStyle(string textStyle, double textSize) { throw Unsupported(); }
    }

    internal sealed partial class WoLinkerService : IAcadWoLinker
    {
        ErrCode IAcadWoLinker.makeLink(GlobalId arrWoId, int arrInd, GlobalId tarWoId, int tarInd) { throw Unsupported(); }
        ErrCode IAcadWoLinker.makeIncutLink(GlobalId connId, Point3d pos, int segId, GlobalId arrWoId, int arrInd) { throw Unsupported(); }
        ErrCode IAcadWoLinker.linkToNode(GlobalId nodeId, GlobalId objId, int cpInd) { throw Unsupported(); }
        ErrCode IAcadWoLinker.unlinkFromNode(GlobalId nodeId, GlobalId objId, int cpInd) { throw Unsupported(); }
        ErrCode IAcadWoLinker.unlinkObject(GlobalId objId) { throw Unsupported(); }
        void IAcadWoLinker.checkNode(ObjectId nodeId) { throw Unsupported(); }
    }

    internal sealed partial class DrawService : IAcadDrawService
    {
        string[] IAcadDrawService.DimensionStyles { get { throw Unsupported(); } }
        string[] IAcadDrawService.LayerDwgList { get { throw Unsupported(); } }
        string[] IAcadDrawService.FontDwgList { get { throw Unsupported(); } }
        ObjectId IAcadDrawService.addLine(string layerName, Point3d fPoint, Point3d sPoint) { throw Unsupported(); }
        ObjectId IAcadDrawService.addSpline(string layerName, Point3d[] points, Point3d startTangent, Point3d endTangent) { throw Unsupported(); }
        ObjectId IAcadDrawService.addSpline(string layerName, Point3d[] points) { throw Unsupported(); }
        ObjectId IAcadDrawService.addPolyline(string layerName, Point3d[] points, bool closed) { throw Unsupported(); }
        ObjectId IAcadDrawService.addPoint(string layerName, Point3d pos) { throw Unsupported(); }
        ObjectId IAcadDrawService.addHatch(string layerName, Point3d[] countour) { throw Unsupported(); }
        ObjectId IAcadDrawService.addCircle(string layer, Point3d center, double radius) { throw Unsupported(); }
        ObjectId IAcadDrawService.addCircle(string layer, Point3d center, double radius, Point3d normal) { throw Unsupported(); }
        ObjectId IAcadDrawService.addText(string layer, Point3d pos, Point3d dir, double height, TextAlignment alignment, string text) { throw Unsupported(); }
        ObjectId IAcadDrawService.addDimension(string layerName, string dimStyle, double rotation, Point3d xLine1Point, Point3d xLine2Point, Point3d dimLinePoint, string dimText, double dimScale) { throw Unsupported(); }
        ObjectId IAcadDrawService.addDimension(string layerName, string dimStyle, bool useXAxis, Point3d definingPoint, Point3d leaderEndPoint, Point3d origin, string dimText, double dimScale) { throw Unsupported(); }
        ObjectId IAcadDrawService.addBox(string layer, Point3d pos, double xLen, double yLen, double zLen) { throw Unsupported(); }
        ObjectId IAcadDrawService.addSphere(string layer, Point3d pos, double radius) { throw Unsupported(); }
        ObjectId IAcadDrawService.addFrustum(string layer, Point3d pos, double height, double xRadius, double yRadius, double topXRadius) { throw Unsupported(); }
        ObjectId IAcadDrawService.addPyramid(string layer, Point3d pos, double height, int sides, double radius, double topRadius) { throw Unsupported(); }
        ObjectId IAcadDrawService.addSweptSolid(string layerName, ObjectId sweepEntId, ObjectId pathEntId, double scaleFactor) { throw Unsupported(); }
        bool IAcadDrawService.solidBooleanOper(ObjectId mainSolid, ObjectId solid, SolidBoolOperType operation) { throw Unsupported(); }
        void IAcadDrawService.selectSubNetOnScreen() { throw Unsupported(); }
        ObjectId[] IAcadDrawService.getSubNet(ObjectId startId) { throw Unsupported(); }
        void IAcadDrawService.SetObjectsSS(ObjectId[] netIds) { throw Unsupported(); }
        ObjectId[] IAcadDrawService.GetObjectsSS() { throw Unsupported(); }
        void IAcadDrawService.EraseEntity(ObjectId entId) { throw Unsupported(); }
        void IAcadDrawService.SetEntityColor(ObjectId entId, Galmeria.Utils.CwColor color) { throw Unsupported(); }
        bool IAcadDrawService.IsAcadFont(string fontName) { throw Unsupported(); }
        void IAcadDrawService.explodeComplex(ObjectId id) { throw Unsupported(); }
        void IAcadDrawService.explodeConnector(GlobalId id, bool isLinkFramments) { throw Unsupported(); }
        ErrCode IAcadDrawService.createRectContour(GlobalId id) { throw Unsupported(); }
        double IAcadDrawService.queryZ(string caption, bool isConn, double connHeight) { throw Unsupported(); }
        System.Drawing.SizeF IAcadDrawService.getTextSize(string textValue, string fontName, double fontHeight) { throw Unsupported(); }
        void IAcadDrawService.switchElemRotationModeOn() { throw Unsupported(); }
        void IAcadDrawService.switchElemRotationModeOff() { throw Unsupported(); }
    }

    internal sealed partial class AcsoService : IAcadAcsoService
    {
        void IAcadAcsoService.SetAcsonView() { throw Unsupported(); }
        void IAcadAcsoService.GenerateAcsoScheme() { throw Unsupported(); }
        void IAcadAcsoService.GenerateAcsoScheme(ObjectId[] entIds) { throw Unsupported(); }
        void IAcadAcsoService.cancelMoveEvent() { throw Unsupported(); }
    }

    internal sealed partial class TextStylesMgrService : ITextStylesMgr
    {
    }

    internal sealed partial class MathService : IMathService
    {
        ErrCode IMathService.getInsertPointByUserPickPoint(ref Point3d insPoint, ref int insIndex, Point3d pickPnt, System.Collections.Generic.List<Point3d> verticies) { throw Unsupported(); }
        ErrCode IMathService.getClosestPoint(ref Point3d insPoint, Point3d pickPnt, Point3d firstPnt, Point3d secondPnt) { throw Unsupported(); }
    }

    internal sealed partial class WoFactoryService : IWoFactory
    {
    }

    internal sealed partial class VersionNameManagerService : IVersionNameManager
    {
        void IVersionNameManager.CheckRegisteredData(string fileName) { throw Unsupported(); }
    }

    internal sealed partial class WsWoWrapper : IWsWoWrapper
    {
        int IWsWoWrapper.AttrNoteType { get { return Get<int>("AttrNoteType"); } set { Set("AttrNoteType", value); } }
        string[] IWsWoWrapper.AttrNoteListContent { get { return Get<string[]>("AttrNoteListContent"); } set { Set("AttrNoteListContent", value); } }
        bool IWsWoWrapper.IsUnderlineML { get { return Get<bool>("IsUnderlineML"); } set { Set("IsUnderlineML", value); } }
        bool IWsWoWrapper.AttrNoteIsLeft { get { return Get<bool>("AttrNoteIsLeft"); } set { Set("AttrNoteIsLeft", value); } }
        double IWsWoWrapper.AttrNoteSize { get { return Get<double>("AttrNoteSize"); } set { Set("AttrNoteSize", value); } }
        string IWsWoWrapper.AttrNoteFont { get { return Get<string>("AttrNoteFont"); } set { Set("AttrNoteFont", value); } }
        int IWsWoWrapper.AttrNoteArrowType { get { return Get<int>("AttrNoteArrowType"); } set { Set("AttrNoteArrowType", value); } }
        bool IWsWoWrapper.AttrNoteAttributeBehavior { get { return Get<bool>("AttrNoteAttributeBehavior"); } set { Set("AttrNoteAttributeBehavior", value); } }
        bool IWsWoWrapper.AttrNoteBorder { get { return Get<bool>("AttrNoteBorder"); } set { Set("AttrNoteBorder", value); } }
        bool IWsWoWrapper.AttrNoteLine { get { return Get<bool>("AttrNoteLine"); } set { Set("AttrNoteLine", value); } }
        Point3d IWsWoWrapper.AttrNotePosition { get { return Get<Point3d>("AttrNotePosition"); } set { Set("AttrNotePosition", value); } }
        bool IWsWoWrapper.HorizontalMode { get { return Get<bool>("HorizontalMode"); } set { Set("HorizontalMode", value); } }
        bool IWsWoWrapper.ElementTextUp { get { return Get<bool>("ElementTextUp"); } set { Set("ElementTextUp", value); } }
        double IWsWoWrapper.ElementTextSize { get { return Get<double>("ElementTextSize"); } set { Set("ElementTextSize", value); } }
        string IWsWoWrapper.ElementText { get { return Get<string>("ElementText"); } set { Set("ElementText", value); } }
        string IWsWoWrapper.ContourTextLayer { get { return Get<string>("ContourTextLayer"); } set { Set("ContourTextLayer", value); } }
        bool IWsWoWrapper.ContourIsShowRectsOnPlan { get { return Get<bool>("ContourIsShowRectsOnPlan"); } set { Set("ContourIsShowRectsOnPlan", value); } }
        string[] IWsWoWrapper.CountourRectArray { get { return Get<string[]>("CountourRectArray"); } }
        bool IWsWoWrapper.ContourIsCircle { get { return Get<bool>("ContourIsCircle"); } set { Set("ContourIsCircle", value); } }
        bool IWsWoWrapper.ContourIsPlotable { get { return Get<bool>("ContourIsPlotable"); } set { Set("ContourIsPlotable", value); } }
        Point3d IWsWoWrapper.ContourCirclePosition { get { return Get<Point3d>("ContourCirclePosition"); } set { Set("ContourCirclePosition", value); } }
        double IWsWoWrapper.ContourCircleSize { get { return Get<double>("ContourCircleSize"); } set { Set("ContourCircleSize", value); } }
        double IWsWoWrapper.ContourCircleTextSize { get { return Get<double>("ContourCircleTextSize"); } set { Set("ContourCircleTextSize", value); } }
        string IWsWoWrapper.ContourCircleText { get { return Get<string>("ContourCircleText"); } set { Set("ContourCircleText", value); } }
        double IWsWoWrapper.Area { get { return Get<double>("Area"); } }
        Point3d[] IWsWoWrapper.ContourVertexArray { get { return Get<Point3d[]>("ContourVertexArray"); } }
        Point3d IWsWoWrapper.CirclePosition { get { return Get<Point3d>("CirclePosition"); } set { Set("CirclePosition", value); } }
        double IWsWoWrapper.CircleSize { get { return Get<double>("CircleSize"); } set { Set("CircleSize", value); } }
        double IWsWoWrapper.CircleTextSize { get { return Get<double>("CircleTextSize"); } set { Set("CircleTextSize", value); } }
        string IWsWoWrapper.CircleText { get { return Get<string>("CircleText"); } set { Set("CircleText", value); } }
        bool IWsWoWrapper.ContentIndependence { get { return Get<bool>("ContentIndependence"); } set { Set("ContentIndependence", value); } }
        bool IWsWoWrapper.ComplexGripMode { get { return Get<bool>("ComplexGripMode"); } set { Set("ComplexGripMode", value); } }
        Point3d IWsWoWrapper.ComplexCenter { get { return Get<Point3d>("ComplexCenter"); } set { Set("ComplexCenter", value); } }
        double IWsWoWrapper.PaperScale { get { return Get<double>("PaperScale"); } }
        double IWsWoWrapper.AcadUnitSize { get { return Get<double>("AcadUnitSize"); } }
        Point3d IWsWoWrapper.Rotation { get { return Get<Point3d>("Rotation"); } set { Set("Rotation", value); } }
        double IWsWoWrapper.DefY { get { return Get<double>("DefY"); } set { Set("DefY", value); } }
        double IWsWoWrapper.DefX { get { return Get<double>("DefX"); } set { Set("DefX", value); } }
        double IWsWoWrapper.YStretch { get { return Get<double>("YStretch"); } set { Set("YStretch", value); } }
        double IWsWoWrapper.XStretch { get { return Get<double>("XStretch"); } set { Set("XStretch", value); } }
        bool IWsWoWrapper.IsStretch { get { return Get<bool>("IsStretch"); } set { Set("IsStretch", value); } }
        bool IWsWoWrapper.XCutDirMode { get { return Get<bool>("XCutDirMode"); } set { Set("XCutDirMode", value); } }
        bool IWsWoWrapper.AcsoElemMode { get { return Get<bool>("AcsoElemMode"); } set { Set("AcsoElemMode", value); } }
        string IWsWoWrapper.LayerName { get { return Get<string>("LayerName"); } set { Set("LayerName", value); } }
        bool IWsWoWrapper.IsOpticElementAxe { get { return Get<bool>("IsOpticElementAxe"); } set { Set("IsOpticElementAxe", value); } }
        Point3d IWsWoWrapper.OpticElementAxe { get { return Get<Point3d>("OpticElementAxe"); } set { Set("OpticElementAxe", value); } }
        double IWsWoWrapper.OpticElementAxeLength { get { return Get<double>("OpticElementAxeLength"); } set { Set("OpticElementAxeLength", value); } }
        bool IWsWoWrapper.IsDoubleSideOpticAxe { get { return Get<bool>("IsDoubleSideOpticAxe"); } set { Set("IsDoubleSideOpticAxe", value); } }
        double IWsWoWrapper.DotFieldSize { get { return Get<double>("DotFieldSize"); } set { Set("DotFieldSize", value); } }
        Point3d IWsWoWrapper.DotFieldPosition { get { return Get<Point3d>("DotFieldPosition"); } set { Set("DotFieldPosition", value); } }
        bool IWsWoWrapper.WoGraphicsVisible { get { return Get<bool>("WoGraphicsVisible"); } set { Set("WoGraphicsVisible", value); } }
        bool IWsWoWrapper.Is3D { get { return Get<bool>("Is3D"); } set { Set("Is3D", value); } }
        bool IWsWoWrapper.Show2DUgo { get { return Get<bool>("Show2DUgo"); } set { Set("Show2DUgo", value); } }
        void IWsWoWrapper.getCpSegPosition(int id, ref int vertexId, ref double pos) { throw Unsupported(); }
        void IWsWoWrapper.getSegmentCpIdInfo(int id, ref int vertexId, ref Point3d pos) { throw Unsupported(); }
        void IWsWoWrapper.rotateElement(double angle, Point3d refVec) { throw Unsupported(); }
        Point3d IWsWoWrapper.get_ConnSegDirection(int segId) { throw Unsupported(); }
        ErrCode IWsWoWrapper.getConnClosestPoint(ref Point3d closestPoint, ref int segId, Point3d pickPoint, Point3d viewDir) { throw Unsupported(); }
        ErrCode IWsWoWrapper.getConnCpIdDirection(int cpInd, ref Point3d vec) { throw Unsupported(); }
        void IWsWoWrapper.ComplexScaleView(double scaleFactor) { throw Unsupported(); }
        void IWsWoWrapper.calcComplexBoundBox(ref Point3d minPoint, ref Point3d maxPoint) { throw Unsupported(); }
        void IWsWoWrapper.getComplexBoundBox(ref Point3d minPoint, ref Point3d maxPoint) { throw Unsupported(); }
        ErrCode IWsWoWrapper.setComplexFromObjList(ObjectId[] objIds) { throw Unsupported(); }
        ErrCode IWsWoWrapper.addDimensionToComplex(string dimStyle, bool useXAxis, Point3d definingPoint, Point3d leaderEndPoint, Point3d origin, string dimText, double dimScale) { throw Unsupported(); }
        ErrCode IWsWoWrapper.addDimensionToComplex(string dimStyle, double rotation, Point3d xLine1Point, Point3d xLine2Point, Point3d dimLinePoint, string dimText, double dimScale) { throw Unsupported(); }
        void IWsWoWrapper.showComplexSubView() { throw Unsupported(); }
        void IWsWoWrapper.hideComplexSubView() { throw Unsupported(); }
        bool IWsWoWrapper.isShowComplexSubView() { throw Unsupported(); }
        void IWsWoWrapper.setCircleTextStyle() { throw Unsupported(); }
        Point3d[] IWsWoWrapper.CountourRectVertexArray(int index) { throw Unsupported(); }
        void IWsWoWrapper.CountourRectData(int index, ref double w, ref double h) { throw Unsupported(); }
        void IWsWoWrapper.ContourAddVertex(int index, Point3d pos) { throw Unsupported(); }
        void IWsWoWrapper.ContourRemVertex(int index) { throw Unsupported(); }
        void IWsWoWrapper.setContourCircleTextStyle() { throw Unsupported(); }
        void IWsWoWrapper.setElementTextStyle() { throw Unsupported(); }
        void IWsWoWrapper.set_AttrNoteString(string str1, string str2, string str3) { throw Unsupported(); }
        void IWsWoWrapper.get_AttrNoteString(ref string str1, ref string str2, ref string str3) { throw Unsupported(); }
        void IWsWoWrapper.get_AttrNoteStringBorders(ref bool b1, ref bool b2, ref bool b3) { throw Unsupported(); }
        void IWsWoWrapper.getTextNoteBoundBox(ref Point3d minPoint, ref Point3d maxPoint) { throw Unsupported(); }
        void IWsWoWrapper.setDataDotField(Point3d[] pnts, string[] tooltips, int[] rArr, int[] gArr, int[] bArr) { throw Unsupported(); }
        void IWsWoWrapper.getDataDotField(ref Point3d[] pnts, ref string[] tooltips, ref int[] rArr, ref int[] gArr, ref int[] bArr) { throw Unsupported(); }
        void IWsWoWrapper.ClearViews() { throw Unsupported(); }
        void IWsWoWrapper.AddBoxView(Point3d pnt1, double x, double y, double z, bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName) { throw Unsupported(); }
        void IWsWoWrapper.AddConeView(Point3d pnt1, double radius1, double radius2, double height, bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName) { throw Unsupported(); }
        void IWsWoWrapper.AddSphereView(Point3d pnt1, double radius, string layerName) { throw Unsupported(); }
        void IWsWoWrapper.AddLineView(Point3d pnt1, Point3d pnt2, Point3d center, bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName) { throw Unsupported(); }
        void IWsWoWrapper.AddSectionTraceView(string layerName) { throw Unsupported(); }
        void IWsWoWrapper.AddBoxSectionItem(double x, double y, double shiftX, double shiftY) { throw Unsupported(); }
        void IWsWoWrapper.AddPolyLineSectionItem(Point3d[] pnts, double shiftX, double shiftY) { throw Unsupported(); }
        void IWsWoWrapper.AddCircleSectionItem(double radius, double shiftX, double shiftY) { throw Unsupported(); }
        void IWsWoWrapper.SetPathCurve(Point3d[] pnts) { throw Unsupported(); }
        ObjectId IWoWorker.UgoId { get { return Get<ObjectId>("UgoId"); } set { Set("UgoId", value); } }
        string IWoWorker.TooltipString { get { return Get<string>("TooltipString"); } set { Set("TooltipString", value); } }
        bool IWoWorker.Visible { get { return Get<bool>("Visible"); } set { Set("Visible", value); } }
        double IWoWorker.ScaleFactor { get { return Get<double>("ScaleFactor"); } set { Set("ScaleFactor", value); } }
        int IWoWorker.ObjectDepositId { get { return Get<int>("ObjectDepositId"); } set { Set("ObjectDepositId", value); } }
        WiseObjectType IWoWorker.WoType { get { return Get<WiseObjectType>("WoType"); } set { Set("WoType", value); } }
        ClassType IWoWorker.WoClass { get { return Get<ClassType>("WoClass"); } }
        int IWoWorker.PurposeType { get { return Get<int>("PurposeType"); } set { Set("PurposeType", value); } }
        bool IWoWorker.VolumeIncut { get { return Get<bool>("VolumeIncut"); } set { Set("VolumeIncut", value); } }
        bool IWoWorker.Independence { get { return Get<bool>("Independence"); } }
        ObjectId IWoWorker.ComplexOwner { get { return Get<ObjectId>("ComplexOwner"); } }
        void IWoWorker.Highlight(int r, int g, int b) { throw Unsupported(); }
        void IWoWorker.UnhighlightObject() { throw Unsupported(); }
        void IConnection.setCpSegPosition(int id, int vertexId, double pos) { throw Unsupported(); }
        void IConnection.getCpSegPosition(int id, out int vertexId, out double pos) { throw Unsupported(); }
        bool IConnection.addLink(int id, Link link) { throw Unsupported(); }
        bool IConnection.remLink(int id, Link link) { throw Unsupported(); }
        Link[] IConnection.getLinks(int id) { throw Unsupported(); }
        bool IConnection.isLinked(int id) { throw Unsupported(); }
        Point3d IElement.Center { get { return Get<Point3d>("Center"); } set { Set("Center", value); } }
        Point3d IElement.Center3D { get { return Get<Point3d>("Center3D"); } set { Set("Center3D", value); } }
        double IElement.HMounting { get { return Get<double>("HMounting"); } set { Set("HMounting", value); } }
        bool IElement.ModifierBehaivior { get { return Get<bool>("ModifierBehaivior"); } set { Set("ModifierBehaivior", value); } }
        Point3d INode.Position { get { return Get<Point3d>("Position"); } }
        Point3d INode.CadPosition { get { return Get<Point3d>("CadPosition"); } set { Set("CadPosition", value); } }
        int INode.Marker { get { return Get<int>("Marker"); } set { Set("Marker", value); } }
        Link[] INode.Links { get { return Get<Link[]>("Links"); } }
        bool IConnector.IsTrunk { get { return Get<bool>("IsTrunk"); } set { Set("IsTrunk", value); } }
        bool IConnector.IsVertival { get { return Get<bool>("IsVertival"); } set { Set("IsVertival", value); } }
        bool IConnector.IsSingleSegment { get { return Get<bool>("IsSingleSegment"); } set { Set("IsSingleSegment", value); } }
        double IConnector.Length { get { return Get<double>("Length"); } }
        double IConnector.Height3D { get { return Get<double>("Height3D"); } set { Set("Height3D", value); } }
        ConnectorOrientation IConnector.conOrientation { get { return Get<ConnectorOrientation>("conOrientation"); } set { Set("conOrientation", value); } }
        bool IConnector.conShowOrientation { get { return Get<bool>("conShowOrientation"); } set { Set("conShowOrientation", value); } }
        int IConnector.getVertexId(int index) { throw Unsupported(); }
        double IConnector.getSegmentLength(int fCpInd, int sCpInd) { throw Unsupported(); }
        void IConnector.DrawFromSecondVertex() { throw Unsupported(); }
        void IAcadTextTable.SetSizes(double headHeight, double lineHeight, double textSize, System.Collections.Generic.List<double> colSizes, System.Collections.Generic.List<int> aligment) { throw Unsupported(); }
        double IAcadTextTable.GetHeadHeight() { throw Unsupported(); }
        double IAcadTextTable.GetContentHeight() { throw Unsupported(); }
        double IAcadTextTable.GetTextSize() { throw Unsupported(); }
        System.Collections.Generic.List<double> IAcadTextTable.GetColumnSizes() { throw Unsupported(); }
        System.Collections.Generic.List<int> IAcadTextTable.GetColumnAligment() { throw Unsupported(); }
        void IAcadTextTable.setHeadLine(Galmeria.Studio.AcadTableLineData header) { throw Unsupported(); }
        Galmeria.Studio.AcadTableLineData IAcadTextTable.getHeadLine() { throw Unsupported(); }
        void IAcadTextTable.setTextData(System.Collections.Generic.List<Galmeria.Studio.AcadTableLineData> content) { throw Unsupported(); }
        System.Collections.Generic.List<Galmeria.Studio.AcadTableLineData> IAcadTextTable.getTextData() { throw Unsupported(); }
        double IAcadTextTable.getStringLength(string strLine) { throw Unsupported(); }
    }
}
