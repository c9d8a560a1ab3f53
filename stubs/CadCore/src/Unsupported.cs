// Stand-in for the CAD core: the contract members that need the drawing or geometry kernel (written out from 001's
// interfaces); each throws NotSupportedException. A wise object's plain properties are kept in its property bag.
namespace WsAcadWrapper
{

    internal sealed partial class BankCollectionService : global::Galmeria.Acad.IBankCollectionService
    {
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IBankCollectionService.addPaperBank(int paperId) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IBankCollectionService.remPaperBank(int paperId) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IBankCollectionService.resetBank() { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IBankCollectionService.loadBank() { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IBankCollectionService.loadPaperBank(int paperId) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId[] global::Galmeria.Acad.IBankCollectionService.getBankColl(int depId) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId[] global::Galmeria.Acad.IBankCollectionService.getPaperColl(int depId, int paperId) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId[] global::Galmeria.Acad.IBankCollectionService.getCurrentPaperObjects(int depId) { throw Unsupported(); }
    }

    internal sealed partial class DataFieldRegisterService : global::Galmeria.Acad.IDataFieldRegisterService
    {
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IDataFieldRegisterService.registerNames(string name, global::Galmeria.Acad.DF_INFO[] fields, int version) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IDataFieldRegisterService.unregisterNames(string name) { throw Unsupported(); }
        global::Galmeria.Acad.DF_INFO[] global::Galmeria.Acad.IDataFieldRegisterService.getRegisteredNames(string name) { throw Unsupported(); }
        int global::Galmeria.Acad.IDataFieldRegisterService.getDOCIDVersionId(string name) { throw Unsupported(); }
        bool global::Galmeria.Acad.IDataFieldRegisterService.isName(string name) { throw Unsupported(); }
    }


    internal sealed partial class UgoService : global::Galmeria.Acad.IUgoService
    {
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IUgoService.addUgoFile(string fName) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IUgoService.remUgoFile(string fName) { throw Unsupported(); }
        string[] global::Galmeria.Acad.IUgoService.getUgoFiles() { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IUgoService.reloadUgoBase() { throw Unsupported(); }
        global::Galmeria.Acad.WoUgoData[] global::Galmeria.Acad.IUgoService.getUgoList() { throw Unsupported(); }
        global::Galmeria.Acad.WoUgoData[] global::Galmeria.Acad.IUgoService.getUgoListFromCurFile() { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IUgoService.getUgoId(string fileName, string ugoName) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IUgoService.copyUgoId(global::Galmeria.Acad.GlobalId ugoId, string toDbFileName) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IUgoService.copyLayer(string layername, int origDbId, int destDbId) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IUgoService.copyDimensionStyle(string dimStyleName, string dbFileName, int destDbId) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IUgoService.getWoUgoData(global::Galmeria.Acad.GlobalId woId, out global::Galmeria.Acad.WoUgoData ugoData) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IUgoService.getBlockUgoData(global::Galmeria.Acad.ObjectId blkId, out global::Galmeria.Acad.WoUgoData ugoData) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IUgoService.setBlockUgoData(global::Galmeria.Acad.ObjectId blkId, global::Galmeria.Acad.WoUgoData ugoData) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IUgoService.setPlugPoint() { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IUgoService.getUgoData(string ugoName, out global::Galmeria.Acad.WoUgoData ugoData) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IUgoService.reloadUgo(string fileName, string ugoName) { throw Unsupported(); }
        string[] global::Galmeria.Acad.IUgoService.getFileBlocks(string fileName) { throw Unsupported(); }
        string[] global::Galmeria.Acad.IUgoService.getCurDwgBlocks() { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId[] global::Galmeria.Acad.IUgoService.copyBlockEntities(string fileName, string ugoName) { throw Unsupported(); }
    }



    internal sealed partial class GraphIteratorService : global::Galmeria.Acad.IGraphIterator
    {
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IGraphIterator.resetNodes() { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IGraphIterator.setNode(global::Galmeria.Acad.GlobalId nodeId) { throw Unsupported(); }
        bool global::Galmeria.Acad.IGraphIterator.isNodeSet(global::Galmeria.Acad.GlobalId nodeId) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId global::Galmeria.Acad.IGraphIterator.getNode(global::Galmeria.Acad.GlobalId woId, int cpInd) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId global::Galmeria.Acad.IGraphIterator.getMainObjectNode(global::Galmeria.Acad.GlobalId woId) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId[] global::Galmeria.Acad.IGraphIterator.getConnectionNodes(global::Galmeria.Acad.GlobalId woId) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId[] global::Galmeria.Acad.IGraphIterator.getNodes(global::Galmeria.Acad.GlobalId woId) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IGraphIterator.getNodes(out global::Galmeria.Acad.GlobalId[] nodeIds, out int[] woCpIds, global::Galmeria.Acad.GlobalId woId) { throw Unsupported(); }
        int global::Galmeria.Acad.IGraphIterator.getCpIndexByNode(global::Galmeria.Acad.GlobalId nodeId, global::Galmeria.Acad.GlobalId woId) { throw Unsupported(); }
        global::Galmeria.Acad.NextNodeData[] global::Galmeria.Acad.IGraphIterator.getNextNodes(global::Galmeria.Acad.GlobalId thisNode) { throw Unsupported(); }
        global::Galmeria.Acad.NextNodeData[] global::Galmeria.Acad.IGraphIterator.getConenctorStructure(global::Galmeria.Acad.GlobalId conn, bool useAttrLinks) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IGraphIterator.getNodeObjects(out global::Galmeria.Acad.GlobalId[] connObjs, out global::Galmeria.Acad.GlobalId[] elemObjs, global::Galmeria.Acad.GlobalId thisNode) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId[] global::Galmeria.Acad.IGraphIterator.getConnectionLines(global::Galmeria.Acad.GlobalId fNode, global::Galmeria.Acad.GlobalId sNode) { throw Unsupported(); }
        void global::Galmeria.Acad.IGraphIterator.checkWoLinks() { throw Unsupported(); }
        void global::Galmeria.Acad.IGraphIterator.changeWoScaleFactor(int paperId, double paperScale, double acadUnit) { throw Unsupported(); }
    }

    internal sealed partial class SettingsService : global::Galmeria.Acad.IAcadSettingsService
    {
        bool global::Galmeria.Acad.IAcadSettingsService.IsTrunk { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool global::Galmeria.Acad.IAcadSettingsService.ConnectorAngleMode { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool global::Galmeria.Acad.IAcadSettingsService.ConnectorAngleDlgMode { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool global::Galmeria.Acad.IAcadSettingsService.WoOsnapMode { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool global::Galmeria.Acad.IAcadSettingsService.HDlgMode { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool global::Galmeria.Acad.IAcadSettingsService.CpVisConnMode { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool global::Galmeria.Acad.IAcadSettingsService.CpVisElemMode { get { throw Unsupported(); } set { throw Unsupported(); } }
    }

    internal sealed partial class SpecificationBuilderService : global::Galmeria.Acad.ISpecificationBuilder
    {
        void global::Galmeria.Acad.ISpecificationBuilder.Build(global::System.Collections.IList data) { throw Unsupported(); }
    }

    internal sealed partial class ReportService : global::Galmeria.Acad.IAcadReportService
    {
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadReportService.makeReport(global::Galmeria.Acad.WsReportTable repTable) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadReportService.makeReport(global::Galmeria.Acad.WsReportTable repTable, global::System.Collections.IList tagList, global::System.Collections.IList valList) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadReportService.showTextSettings() { throw Unsupported(); }
        global::Galmeria.Acad.IRpDocument global::Galmeria.Acad.IAcadReportService.makeDocument() { throw Unsupported(); }
        global::Galmeria.Acad.IRpDocument global::Galmeria.Acad.IAcadReportService.curDocument() { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadReportService.SetTextHeight(string name, double height) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadReportService.SetTextStyle(string name, string styleName) { throw Unsupported(); }
        string global::Galmeria.Acad.IAcadReportService.GetTextStyle(string name) { throw Unsupported(); }
        double global::Galmeria.Acad.IAcadReportService.GetTextHeight(string name) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadReportService.InsertTextStyle(string name, string DescName, double textSize) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadReportService.LoadTextStyleInfo() { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadReportService.LoadTextStyleToCurrentDocument(string textStyle) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadReportService.CreateTable(string tableFileName, global::System.Collections.IList data, double scaleFactor) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadReportService.CreateTable(string tableFileName, global::System.Collections.IList data, double scaleFactor, global::Galmeria.Acad.Point3d position) { throw Unsupported(); }
    }

    internal sealed partial class FarLinkService : global::Galmeria.Acad.IFarLinkService
    {
        global::Galmeria.Acad.GlobalId global::Galmeria.Acad.IFarLinkService.createFarLink(global::Galmeria.Acad.GlobalId refObjId) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IFarLinkService.deleteFarLink(global::Galmeria.Acad.GlobalId farLink) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IFarLinkService.deleteFarLinks(global::Galmeria.Acad.GlobalId[] farLinks) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId global::Galmeria.Acad.IFarLinkService.getFarLinkObject(global::Galmeria.Acad.GlobalId farLink) { throw Unsupported(); }
        bool global::Galmeria.Acad.IFarLinkService.isFarLinkAlive(global::Galmeria.Acad.GlobalId farLink) { throw Unsupported(); }
    }

    internal sealed partial class TextNoteService : global::Galmeria.Acad.IAcadTextNoteService
    {
        global::Galmeria.Acad.GlobalId[] global::Galmeria.Acad.IAcadTextNoteService.getObjectNotes(global::Galmeria.Acad.GlobalId objId) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId global::Galmeria.Acad.IAcadTextNoteService.addNoteToObject(global::Galmeria.Acad.GlobalId objId, global::Galmeria.Acad.CadNoteTypeList noteType, string noteDataType, global::Galmeria.Acad.AcadNoteLineArrow arrowType, string[] data) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId global::Galmeria.Acad.IAcadTextNoteService.addNoteToObject(global::Galmeria.Acad.GlobalId objId, global::Galmeria.Acad.CadNoteTypeList noteType, string noteDataType, global::Galmeria.Acad.AcadNoteLineArrow arrowType, string[] data, global::Galmeria.Acad.Point3d pos) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadTextNoteService.addNote(global::Galmeria.Acad.CadNoteTypeList noteType, string noteDataType, global::Galmeria.Acad.AcadNoteLineArrow arrowType, string[] data, bool isAttribute) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadTextNoteService.addNote(global::Galmeria.Acad.CadNoteTypeList noteType, string noteDataType, global::Galmeria.Acad.AcadNoteLineArrow arrowType, string[] data, bool isAttribute, bool left, global::Galmeria.Acad.Point3d pos, global::Galmeria.Acad.Point3d line) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadTextNoteService.getNoteDataType(global::Galmeria.Acad.GlobalId noteId, out string newName, out int oldName) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadTextNoteService.getNoteDataRect(global::Galmeria.Acad.GlobalId noteId, out global::Galmeria.Acad.Point3d cor1, out global::Galmeria.Acad.Point3d cor2) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadTextNoteService.refreshData(global::Galmeria.Acad.GlobalId noteId, global::Galmeria.Acad.CadNoteTypeList noteType, global::Galmeria.Acad.AcadNoteLineArrow arrowType, string[] data) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadTextNoteService.setTextNotePropCommandName(string cmdName) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadTextNoteService.setCurrentTextStyle(string textStyle, double textSize) { throw Unsupported(); }
    }

    internal sealed partial class WoLinkerService : global::Galmeria.Acad.IAcadWoLinker
    {
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadWoLinker.makeLink(global::Galmeria.Acad.GlobalId arrWoId, int arrInd, global::Galmeria.Acad.GlobalId tarWoId, int tarInd) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadWoLinker.makeIncutLink(global::Galmeria.Acad.GlobalId connId, global::Galmeria.Acad.Point3d pos, int segId, global::Galmeria.Acad.GlobalId arrWoId, int arrInd) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadWoLinker.linkToNode(global::Galmeria.Acad.GlobalId nodeId, global::Galmeria.Acad.GlobalId objId, int cpInd) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadWoLinker.unlinkFromNode(global::Galmeria.Acad.GlobalId nodeId, global::Galmeria.Acad.GlobalId objId, int cpInd) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadWoLinker.unlinkObject(global::Galmeria.Acad.GlobalId objId) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadWoLinker.checkNode(global::Galmeria.Acad.ObjectId nodeId) { throw Unsupported(); }
    }

    internal sealed partial class DrawService : global::Galmeria.Acad.IAcadDrawService
    {
        string[] global::Galmeria.Acad.IAcadDrawService.DimensionStyles { get { throw Unsupported(); } }
        string[] global::Galmeria.Acad.IAcadDrawService.LayerDwgList { get { throw Unsupported(); } }
        string[] global::Galmeria.Acad.IAcadDrawService.FontDwgList { get { throw Unsupported(); } }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addLine(string layerName, global::Galmeria.Acad.Point3d fPoint, global::Galmeria.Acad.Point3d sPoint) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addSpline(string layerName, global::Galmeria.Acad.Point3d[] points, global::Galmeria.Acad.Point3d startTangent, global::Galmeria.Acad.Point3d endTangent) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addSpline(string layerName, global::Galmeria.Acad.Point3d[] points) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addPolyline(string layerName, global::Galmeria.Acad.Point3d[] points, bool closed) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addPoint(string layerName, global::Galmeria.Acad.Point3d pos) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addHatch(string layerName, global::Galmeria.Acad.Point3d[] countour) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addCircle(string layer, global::Galmeria.Acad.Point3d center, double radius) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addCircle(string layer, global::Galmeria.Acad.Point3d center, double radius, global::Galmeria.Acad.Point3d normal) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addText(string layer, global::Galmeria.Acad.Point3d pos, global::Galmeria.Acad.Point3d dir, double height, global::Galmeria.Acad.TextAlignment alignment, string text) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addDimension(string layerName, string dimStyle, double rotation, global::Galmeria.Acad.Point3d xLine1Point, global::Galmeria.Acad.Point3d xLine2Point, global::Galmeria.Acad.Point3d dimLinePoint, string dimText, double dimScale) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addDimension(string layerName, string dimStyle, bool useXAxis, global::Galmeria.Acad.Point3d definingPoint, global::Galmeria.Acad.Point3d leaderEndPoint, global::Galmeria.Acad.Point3d origin, string dimText, double dimScale) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addBox(string layer, global::Galmeria.Acad.Point3d pos, double xLen, double yLen, double zLen) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addSphere(string layer, global::Galmeria.Acad.Point3d pos, double radius) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addFrustum(string layer, global::Galmeria.Acad.Point3d pos, double height, double xRadius, double yRadius, double topXRadius) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addPyramid(string layer, global::Galmeria.Acad.Point3d pos, double height, int sides, double radius, double topRadius) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IAcadDrawService.addSweptSolid(string layerName, global::Galmeria.Acad.ObjectId sweepEntId, global::Galmeria.Acad.ObjectId pathEntId, double scaleFactor) { throw Unsupported(); }
        bool global::Galmeria.Acad.IAcadDrawService.solidBooleanOper(global::Galmeria.Acad.ObjectId mainSolid, global::Galmeria.Acad.ObjectId solid, global::Galmeria.Acad.SolidBoolOperType operation) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.selectSubNetOnScreen() { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId[] global::Galmeria.Acad.IAcadDrawService.getSubNet(global::Galmeria.Acad.ObjectId startId) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.SetObjectsSS(global::Galmeria.Acad.ObjectId[] netIds) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId[] global::Galmeria.Acad.IAcadDrawService.GetObjectsSS() { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.EraseEntity(global::Galmeria.Acad.ObjectId entId) { throw Unsupported(); }
        bool global::Galmeria.Acad.IAcadDrawService.IsAcadLayer(string layerName) { throw Unsupported(); }
        bool global::Galmeria.Acad.IAcadDrawService.CreateAcadLayer(string layerName) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.SetEntityColor(global::Galmeria.Acad.ObjectId entId, global::Galmeria.Utils.CwColor color) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.SetAcadLayerColor(string layerName, global::Galmeria.Utils.CwColor color) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.SetAcadLayerVisibility(string layerName, bool isVis) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.SetAcadLayerPlotable(string layerName, bool isPlot) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.SetAcadLayerWeight(string layerName, int Weight) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.SaveLayerColor(string layerName) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.SetSavedLayerColor(string layerName) { throw Unsupported(); }
        global::Galmeria.Utils.CwColor global::Galmeria.Acad.IAcadDrawService.GetAcadLayerColor(string layerName) { throw Unsupported(); }
        bool global::Galmeria.Acad.IAcadDrawService.GetAcadLayerVisibility(string layerName) { throw Unsupported(); }
        bool global::Galmeria.Acad.IAcadDrawService.GetAcadLayerPlotable(string layerName) { throw Unsupported(); }
        int global::Galmeria.Acad.IAcadDrawService.GetAcadLayerWeight(string layerName) { throw Unsupported(); }
        bool global::Galmeria.Acad.IAcadDrawService.IsAcadFont(string fontName) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.explodeComplex(global::Galmeria.Acad.ObjectId id) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.explodeConnector(global::Galmeria.Acad.GlobalId id, bool isLinkFramments) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IAcadDrawService.createRectContour(global::Galmeria.Acad.GlobalId id) { throw Unsupported(); }
        double global::Galmeria.Acad.IAcadDrawService.queryZ(string caption, bool isConn, double connHeight) { throw Unsupported(); }
        global::System.Drawing.SizeF global::Galmeria.Acad.IAcadDrawService.getTextSize(string textValue, string fontName, double fontHeight) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.complexSetLineWeight(int weight) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.complexSetColor(global::Galmeria.Utils.CwColor color) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.complexReset() { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.switchElemRotationModeOn() { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadDrawService.switchElemRotationModeOff() { throw Unsupported(); }
    }

    internal sealed partial class AcsoService : global::Galmeria.Acad.IAcadAcsoService
    {
        void global::Galmeria.Acad.IAcadAcsoService.SetAcsonView() { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadAcsoService.GenerateAcsoScheme() { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadAcsoService.GenerateAcsoScheme(global::Galmeria.Acad.ObjectId[] entIds) { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadAcsoService.cancelMoveEvent() { throw Unsupported(); }
    }

    internal sealed partial class TextStylesMgrService : global::Galmeria.Acad.ITextStylesMgr
    {
    }

    internal sealed partial class MathService : global::Galmeria.Acad.IMathService
    {
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IMathService.getInsertPointByUserPickPoint(ref global::Galmeria.Acad.Point3d insPoint, ref int insIndex, global::Galmeria.Acad.Point3d pickPnt, global::System.Collections.Generic.List<global::Galmeria.Acad.Point3d> verticies) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IMathService.getClosestPoint(ref global::Galmeria.Acad.Point3d insPoint, global::Galmeria.Acad.Point3d pickPnt, global::Galmeria.Acad.Point3d firstPnt, global::Galmeria.Acad.Point3d secondPnt) { throw Unsupported(); }
    }

    internal sealed partial class WoFactoryService : global::Galmeria.Acad.IWoFactory
    {
    }

    internal sealed partial class VersionNameManagerService : global::Galmeria.Acad.IVersionNameManager
    {
        void global::Galmeria.Acad.IVersionNameManager.CheckRegisteredData(string fileName) { throw Unsupported(); }
    }

    internal sealed partial class WsWoWrapper : global::Galmeria.Acad.IWsWoWrapper
    {
        int global::Galmeria.Acad.IWsWoWrapper.AttrNoteType { get { return Get<int>("AttrNoteType"); } set { Set("AttrNoteType", value); } }
        string[] global::Galmeria.Acad.IWsWoWrapper.AttrNoteListContent { get { return Get<string[]>("AttrNoteListContent"); } set { Set("AttrNoteListContent", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.IsUnderlineML { get { return Get<bool>("IsUnderlineML"); } set { Set("IsUnderlineML", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.AttrNoteIsLeft { get { return Get<bool>("AttrNoteIsLeft"); } set { Set("AttrNoteIsLeft", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.AttrNoteSize { get { return Get<double>("AttrNoteSize"); } set { Set("AttrNoteSize", value); } }
        string global::Galmeria.Acad.IWsWoWrapper.AttrNoteFont { get { return Get<string>("AttrNoteFont"); } set { Set("AttrNoteFont", value); } }
        int global::Galmeria.Acad.IWsWoWrapper.AttrNoteArrowType { get { return Get<int>("AttrNoteArrowType"); } set { Set("AttrNoteArrowType", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.AttrNoteAttributeBehavior { get { return Get<bool>("AttrNoteAttributeBehavior"); } set { Set("AttrNoteAttributeBehavior", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.AttrNoteBorder { get { return Get<bool>("AttrNoteBorder"); } set { Set("AttrNoteBorder", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.AttrNoteLine { get { return Get<bool>("AttrNoteLine"); } set { Set("AttrNoteLine", value); } }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IWsWoWrapper.AttrNotePosition { get { return Get<global::Galmeria.Acad.Point3d>("AttrNotePosition"); } set { Set("AttrNotePosition", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.HorizontalMode { get { return Get<bool>("HorizontalMode"); } set { Set("HorizontalMode", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.ElementTextUp { get { return Get<bool>("ElementTextUp"); } set { Set("ElementTextUp", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.ElementTextSize { get { return Get<double>("ElementTextSize"); } set { Set("ElementTextSize", value); } }
        string global::Galmeria.Acad.IWsWoWrapper.ElementText { get { return Get<string>("ElementText"); } set { Set("ElementText", value); } }
        string global::Galmeria.Acad.IWsWoWrapper.ContourTextLayer { get { return Get<string>("ContourTextLayer"); } set { Set("ContourTextLayer", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.ContourIsShowRectsOnPlan { get { return Get<bool>("ContourIsShowRectsOnPlan"); } set { Set("ContourIsShowRectsOnPlan", value); } }
        string[] global::Galmeria.Acad.IWsWoWrapper.CountourRectArray { get { return Get<string[]>("CountourRectArray"); } }
        bool global::Galmeria.Acad.IWsWoWrapper.ContourIsCircle { get { return Get<bool>("ContourIsCircle"); } set { Set("ContourIsCircle", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.ContourIsPlotable { get { return Get<bool>("ContourIsPlotable"); } set { Set("ContourIsPlotable", value); } }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IWsWoWrapper.ContourCirclePosition { get { return Get<global::Galmeria.Acad.Point3d>("ContourCirclePosition"); } set { Set("ContourCirclePosition", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.ContourCircleSize { get { return Get<double>("ContourCircleSize"); } set { Set("ContourCircleSize", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.ContourCircleTextSize { get { return Get<double>("ContourCircleTextSize"); } set { Set("ContourCircleTextSize", value); } }
        string global::Galmeria.Acad.IWsWoWrapper.ContourCircleText { get { return Get<string>("ContourCircleText"); } set { Set("ContourCircleText", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.Area { get { return Get<double>("Area"); } }
        global::Galmeria.Acad.Point3d[] global::Galmeria.Acad.IWsWoWrapper.ContourVertexArray { get { return Get<global::Galmeria.Acad.Point3d[]>("ContourVertexArray"); } }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IWsWoWrapper.CirclePosition { get { return Get<global::Galmeria.Acad.Point3d>("CirclePosition"); } set { Set("CirclePosition", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.CircleSize { get { return Get<double>("CircleSize"); } set { Set("CircleSize", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.CircleTextSize { get { return Get<double>("CircleTextSize"); } set { Set("CircleTextSize", value); } }
        string global::Galmeria.Acad.IWsWoWrapper.CircleText { get { return Get<string>("CircleText"); } set { Set("CircleText", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.ContentIndependence { get { return Get<bool>("ContentIndependence"); } set { Set("ContentIndependence", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.ComplexGripMode { get { return Get<bool>("ComplexGripMode"); } set { Set("ComplexGripMode", value); } }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IWsWoWrapper.ComplexCenter { get { return Get<global::Galmeria.Acad.Point3d>("ComplexCenter"); } set { Set("ComplexCenter", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.PaperScale { get { return Get<double>("PaperScale"); } }
        double global::Galmeria.Acad.IWsWoWrapper.AcadUnitSize { get { return Get<double>("AcadUnitSize"); } }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IWsWoWrapper.Rotation { get { return Get<global::Galmeria.Acad.Point3d>("Rotation"); } set { Set("Rotation", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.DefY { get { return Get<double>("DefY"); } set { Set("DefY", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.DefX { get { return Get<double>("DefX"); } set { Set("DefX", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.YStretch { get { return Get<double>("YStretch"); } set { Set("YStretch", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.XStretch { get { return Get<double>("XStretch"); } set { Set("XStretch", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.IsStretch { get { return Get<bool>("IsStretch"); } set { Set("IsStretch", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.XCutDirMode { get { return Get<bool>("XCutDirMode"); } set { Set("XCutDirMode", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.AcsoElemMode { get { return Get<bool>("AcsoElemMode"); } set { Set("AcsoElemMode", value); } }
        string global::Galmeria.Acad.IWsWoWrapper.LayerName { get { return Get<string>("LayerName"); } set { Set("LayerName", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.IsOpticElementAxe { get { return Get<bool>("IsOpticElementAxe"); } set { Set("IsOpticElementAxe", value); } }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IWsWoWrapper.OpticElementAxe { get { return Get<global::Galmeria.Acad.Point3d>("OpticElementAxe"); } set { Set("OpticElementAxe", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.OpticElementAxeLength { get { return Get<double>("OpticElementAxeLength"); } set { Set("OpticElementAxeLength", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.IsDoubleSideOpticAxe { get { return Get<bool>("IsDoubleSideOpticAxe"); } set { Set("IsDoubleSideOpticAxe", value); } }
        double global::Galmeria.Acad.IWsWoWrapper.DotFieldSize { get { return Get<double>("DotFieldSize"); } set { Set("DotFieldSize", value); } }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IWsWoWrapper.DotFieldPosition { get { return Get<global::Galmeria.Acad.Point3d>("DotFieldPosition"); } set { Set("DotFieldPosition", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.WoGraphicsVisible { get { return Get<bool>("WoGraphicsVisible"); } set { Set("WoGraphicsVisible", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.Is3D { get { return Get<bool>("Is3D"); } set { Set("Is3D", value); } }
        bool global::Galmeria.Acad.IWsWoWrapper.Show2DUgo { get { return Get<bool>("Show2DUgo"); } set { Set("Show2DUgo", value); } }
        void global::Galmeria.Acad.IWsWoWrapper.getCpSegPosition(int id, ref int vertexId, ref double pos) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.getSegmentCpIdInfo(int id, ref int vertexId, ref global::Galmeria.Acad.Point3d pos) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.rotateElement(double angle, global::Galmeria.Acad.Point3d refVec) { throw Unsupported(); }
        global::Galmeria.Acad.Point3d[] global::Galmeria.Acad.IWsWoWrapper.get_ConnPointArray(int fCpInd, int sCpInd) { throw Unsupported(); }
        global::Galmeria.Acad.Point3d[] global::Galmeria.Acad.IWsWoWrapper.get_ConnPointArray() { throw Unsupported(); }
        bool global::Galmeria.Acad.IWsWoWrapper.get_ConnIsCurved() { throw Unsupported(); }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IWsWoWrapper.get_ConnDirection(int cpInd) { throw Unsupported(); }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IWsWoWrapper.get_ConnSegDirection(int segId) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.getConnClosestPoint(ref global::Galmeria.Acad.Point3d closestPoint, ref int segId, global::Galmeria.Acad.Point3d pickPoint, global::Galmeria.Acad.Point3d viewDir) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.getConnCpIdDirection(int cpInd, ref global::Galmeria.Acad.Point3d vec) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.ComplexRotate(global::Galmeria.Acad.Point3d direction) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.ComplexRotate(double angle, global::Galmeria.Acad.Point3d rotAxe) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.ComplexScaleView(double scaleFactor) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.calcComplexBoundBox(ref global::Galmeria.Acad.Point3d minPoint, ref global::Galmeria.Acad.Point3d maxPoint) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.getComplexBoundBox(ref global::Galmeria.Acad.Point3d minPoint, ref global::Galmeria.Acad.Point3d maxPoint) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId[] global::Galmeria.Acad.IWsWoWrapper.getComplexObjList() { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.setComplexFromObjList(global::Galmeria.Acad.ObjectId[] objIds) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addObjectToComplex(global::Galmeria.Acad.ObjectId objId) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.remObjectFromComplex(global::Galmeria.Acad.ObjectId objId) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addLineToComplex(global::Galmeria.Acad.Point3d sPoint, global::Galmeria.Acad.Point3d ePoint) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addHatchToComplex(global::Galmeria.Acad.Point3d[] pnts) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addArcToComplex(global::Galmeria.Acad.Point3d center, double radius, double startAngle, double endAngle) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addCircleToComplex(global::Galmeria.Acad.Point3d center, double radius, global::Galmeria.Acad.Point3d normal) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addEllipseToComplex(global::Galmeria.Acad.Point3d center, global::Galmeria.Acad.Point3d normal, global::Galmeria.Acad.Point3d majorAxis, double radiusRatio) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addTextToComplex(global::Galmeria.Acad.Point3d pos, global::Galmeria.Acad.Point3d direction, string text, string fontName, double fontHeight) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addBlockReferenceToComplex(string blockName, global::Galmeria.Acad.Point3d center) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addBoxToComplex(global::Galmeria.Acad.Point3d pos, double xLen, double yLen, double zLen) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addSphereToComplex(global::Galmeria.Acad.Point3d pos, double radius) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addDimensionToComplex(string dimStyle, bool useXAxis, global::Galmeria.Acad.Point3d definingPoint, global::Galmeria.Acad.Point3d leaderEndPoint, global::Galmeria.Acad.Point3d origin, string dimText, double dimScale) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsWoWrapper.addDimensionToComplex(string dimStyle, double rotation, global::Galmeria.Acad.Point3d xLine1Point, global::Galmeria.Acad.Point3d xLine2Point, global::Galmeria.Acad.Point3d dimLinePoint, string dimText, double dimScale) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.showComplexSubView() { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.hideComplexSubView() { throw Unsupported(); }
        bool global::Galmeria.Acad.IWsWoWrapper.isShowComplexSubView() { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.processComplexMove() { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.initComplexCreate() { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.setCircleTextStyle() { throw Unsupported(); }
        global::Galmeria.Acad.Point3d[] global::Galmeria.Acad.IWsWoWrapper.CountourRectVertexArray(int index) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.CountourRectData(int index, ref double w, ref double h) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.ContourAddVertex(int index, global::Galmeria.Acad.Point3d pos) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.ContourRemVertex(int index) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.setContourCircleTextStyle() { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.setElementTextStyle() { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.set_AttrNoteString(string str1, string str2, string str3) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.get_AttrNoteString(ref string str1, ref string str2, ref string str3) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.get_AttrNoteStringBorders(ref bool b1, ref bool b2, ref bool b3) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.getTextNoteBoundBox(ref global::Galmeria.Acad.Point3d minPoint, ref global::Galmeria.Acad.Point3d maxPoint) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.setDataDotField(global::Galmeria.Acad.Point3d[] pnts, string[] tooltips, int[] rArr, int[] gArr, int[] bArr) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.getDataDotField(ref global::Galmeria.Acad.Point3d[] pnts, ref string[] tooltips, ref int[] rArr, ref int[] gArr, ref int[] bArr) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.WoGraphicsClear() { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.WoGraphicsAddLine(global::Galmeria.Acad.Point3d pos1, global::Galmeria.Acad.Point3d pos2, string lName, bool localCS) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.WoGraphicsAddArc(global::Galmeria.Acad.Point3d center, global::Galmeria.Acad.Point3d normal, double startAngle, double endAngle, double radius, string lName, bool localCS) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.ClearViews() { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.AddBoxView(global::Galmeria.Acad.Point3d pnt1, double x, double y, double z, bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.AddConeView(global::Galmeria.Acad.Point3d pnt1, double radius1, double radius2, double height, bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.AddSphereView(global::Galmeria.Acad.Point3d pnt1, double radius, string layerName) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.AddLineView(global::Galmeria.Acad.Point3d pnt1, global::Galmeria.Acad.Point3d pnt2, global::Galmeria.Acad.Point3d center, bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.AddSectionTraceView(string layerName) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.AddBoxSectionItem(double x, double y, double shiftX, double shiftY) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.AddPolyLineSectionItem(global::Galmeria.Acad.Point3d[] pnts, double shiftX, double shiftY) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.AddCircleSectionItem(double radius, double shiftX, double shiftY) { throw Unsupported(); }
        void global::Galmeria.Acad.IWsWoWrapper.SetPathCurve(global::Galmeria.Acad.Point3d[] pnts) { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IWoWorker.UgoId { get { return Get<global::Galmeria.Acad.ObjectId>("UgoId"); } set { Set("UgoId", value); } }
        string global::Galmeria.Acad.IWoWorker.TooltipString { get { return Get<string>("TooltipString"); } set { Set("TooltipString", value); } }
        bool global::Galmeria.Acad.IWoWorker.Visible { get { return Get<bool>("Visible"); } set { Set("Visible", value); } }
        double global::Galmeria.Acad.IWoWorker.ScaleFactor { get { return Get<double>("ScaleFactor"); } set { Set("ScaleFactor", value); } }
        int global::Galmeria.Acad.IWoWorker.ObjectDepositId { get { return Get<int>("ObjectDepositId"); } set { Set("ObjectDepositId", value); } }
        global::Galmeria.Acad.WiseObjectType global::Galmeria.Acad.IWoWorker.WoType { get { return Get<global::Galmeria.Acad.WiseObjectType>("WoType"); } set { Set("WoType", value); } }
        global::Galmeria.Acad.ClassType global::Galmeria.Acad.IWoWorker.WoClass { get { return Get<global::Galmeria.Acad.ClassType>("WoClass"); } }
        int global::Galmeria.Acad.IWoWorker.PurposeType { get { return Get<int>("PurposeType"); } set { Set("PurposeType", value); } }
        bool global::Galmeria.Acad.IWoWorker.VolumeIncut { get { return Get<bool>("VolumeIncut"); } set { Set("VolumeIncut", value); } }
        bool global::Galmeria.Acad.IWoWorker.Independence { get { return Get<bool>("Independence"); } }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IWoWorker.ComplexOwner { get { return Get<global::Galmeria.Acad.ObjectId>("ComplexOwner"); } }
        void global::Galmeria.Acad.IWoWorker.SetDataType(string type) { throw Unsupported(); }
        void global::Galmeria.Acad.IWoWorker.ChangeDataType(string type) { throw Unsupported(); }
        void global::Galmeria.Acad.IWoWorker.Highlight(int r, int g, int b) { throw Unsupported(); }
        void global::Galmeria.Acad.IWoWorker.UnhighlightObject() { throw Unsupported(); }
        int global::Galmeria.Acad.IConnection.addConnectionPoint(global::Galmeria.Acad.Point3d point, global::Galmeria.Acad.ConnectionType type, int idUser, int linkLimit) { throw Unsupported(); }
        void global::Galmeria.Acad.IConnection.remConnectionPoint(int index) { throw Unsupported(); }
        int[] global::Galmeria.Acad.IConnection.getConnPointList(global::Galmeria.Acad.ConnectionType type) { throw Unsupported(); }
        int global::Galmeria.Acad.IConnection.getCpIndexByUserIndex(int index, global::Galmeria.Acad.ConnectionType type) { throw Unsupported(); }
        int global::Galmeria.Acad.IConnection.getCpIndexByPosition(global::Galmeria.Acad.Point3d point, global::Galmeria.Acad.ConnectionType type) { throw Unsupported(); }
        int global::Galmeria.Acad.IConnection.getUserIndexByCpIndex(int id) { throw Unsupported(); }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IConnection.getCpPosition(int id) { throw Unsupported(); }
        void global::Galmeria.Acad.IConnection.setCpPosition(int id, global::Galmeria.Acad.Point3d pos) { throw Unsupported(); }
        void global::Galmeria.Acad.IConnection.setCpSegPosition(int id, int vertexId, double pos) { throw Unsupported(); }
        void global::Galmeria.Acad.IConnection.getCpSegPosition(int id, out int vertexId, out double pos) { throw Unsupported(); }
        int global::Galmeria.Acad.IConnection.getCpLimit(int id) { throw Unsupported(); }
        void global::Galmeria.Acad.IConnection.setCpLimit(int id, int limit) { throw Unsupported(); }
        global::Galmeria.Acad.ConnectionType global::Galmeria.Acad.IConnection.getType(int id) { throw Unsupported(); }
        bool global::Galmeria.Acad.IConnection.addLink(int id, global::Galmeria.Acad.Link link) { throw Unsupported(); }
        bool global::Galmeria.Acad.IConnection.remLink(int id, global::Galmeria.Acad.Link link) { throw Unsupported(); }
        global::Galmeria.Acad.Link[] global::Galmeria.Acad.IConnection.getLinks(int id) { throw Unsupported(); }
        bool global::Galmeria.Acad.IConnection.isLinked(int id) { throw Unsupported(); }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IElement.Center { get { return Get<global::Galmeria.Acad.Point3d>("Center"); } set { Set("Center", value); } }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IElement.Center3D { get { return Get<global::Galmeria.Acad.Point3d>("Center3D"); } set { Set("Center3D", value); } }
        double global::Galmeria.Acad.IElement.HMounting { get { return Get<double>("HMounting"); } set { Set("HMounting", value); } }
        bool global::Galmeria.Acad.IElement.ModifierBehaivior { get { return Get<bool>("ModifierBehaivior"); } set { Set("ModifierBehaivior", value); } }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.INode.Position { get { return Get<global::Galmeria.Acad.Point3d>("Position"); } }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.INode.CadPosition { get { return Get<global::Galmeria.Acad.Point3d>("CadPosition"); } set { Set("CadPosition", value); } }
        int global::Galmeria.Acad.INode.Marker { get { return Get<int>("Marker"); } set { Set("Marker", value); } }
        global::Galmeria.Acad.Link[] global::Galmeria.Acad.INode.Links { get { return Get<global::Galmeria.Acad.Link[]>("Links"); } }
        global::Galmeria.Acad.Point3d global::Galmeria.Acad.IConnector.this[int index] { get { throw Unsupported(); } set { throw Unsupported(); } }
        int global::Galmeria.Acad.IConnector.Count { get { return Get<int>("Count"); } }
        bool global::Galmeria.Acad.IConnector.IsTrunk { get { return Get<bool>("IsTrunk"); } set { Set("IsTrunk", value); } }
        bool global::Galmeria.Acad.IConnector.IsVertival { get { return Get<bool>("IsVertival"); } set { Set("IsVertival", value); } }
        bool global::Galmeria.Acad.IConnector.IsSingleSegment { get { return Get<bool>("IsSingleSegment"); } set { Set("IsSingleSegment", value); } }
        double global::Galmeria.Acad.IConnector.Length { get { return Get<double>("Length"); } }
        double global::Galmeria.Acad.IConnector.Height3D { get { return Get<double>("Height3D"); } set { Set("Height3D", value); } }
        global::Galmeria.Acad.ConnectorOrientation global::Galmeria.Acad.IConnector.conOrientation { get { return Get<global::Galmeria.Acad.ConnectorOrientation>("conOrientation"); } set { Set("conOrientation", value); } }
        bool global::Galmeria.Acad.IConnector.conShowOrientation { get { return Get<bool>("conShowOrientation"); } set { Set("conShowOrientation", value); } }
        int global::Galmeria.Acad.IConnector.Add(global::Galmeria.Acad.Point3d point) { throw Unsupported(); }
        void global::Galmeria.Acad.IConnector.Insert(int index, global::Galmeria.Acad.Point3d vertex) { throw Unsupported(); }
        void global::Galmeria.Acad.IConnector.RemoveAt(int index) { throw Unsupported(); }
        int global::Galmeria.Acad.IConnector.getVertexId(int index) { throw Unsupported(); }
        double global::Galmeria.Acad.IConnector.getSegmentLength(int fCpInd, int sCpInd) { throw Unsupported(); }
        void global::Galmeria.Acad.IConnector.DrawFromSecondVertex() { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadTextTable.SetSizes(double headHeight, double lineHeight, double textSize, global::System.Collections.Generic.List<double> colSizes, global::System.Collections.Generic.List<int> aligment) { throw Unsupported(); }
        double global::Galmeria.Acad.IAcadTextTable.GetHeadHeight() { throw Unsupported(); }
        double global::Galmeria.Acad.IAcadTextTable.GetContentHeight() { throw Unsupported(); }
        double global::Galmeria.Acad.IAcadTextTable.GetTextSize() { throw Unsupported(); }
        global::System.Collections.Generic.List<double> global::Galmeria.Acad.IAcadTextTable.GetColumnSizes() { throw Unsupported(); }
        global::System.Collections.Generic.List<int> global::Galmeria.Acad.IAcadTextTable.GetColumnAligment() { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadTextTable.setHeadLine(global::Galmeria.Studio.AcadTableLineData header) { throw Unsupported(); }
        global::Galmeria.Studio.AcadTableLineData global::Galmeria.Acad.IAcadTextTable.getHeadLine() { throw Unsupported(); }
        void global::Galmeria.Acad.IAcadTextTable.setTextData(global::System.Collections.Generic.List<global::Galmeria.Studio.AcadTableLineData> content) { throw Unsupported(); }
        global::System.Collections.Generic.List<global::Galmeria.Studio.AcadTableLineData> global::Galmeria.Acad.IAcadTextTable.getTextData() { throw Unsupported(); }
        double global::Galmeria.Acad.IAcadTextTable.getStringLength(string strLine) { throw Unsupported(); }
    }

    internal sealed partial class WsDoWrapper : global::Galmeria.Acad.IWsDoWrapper
    {
        global::Galmeria.Acad.GlobalId global::Galmeria.Acad.IWsDoWrapper.GlbId { get { throw Unsupported(); } }
        void global::Galmeria.Acad.IWsDoWrapper.workWith(global::Galmeria.Acad.GlobalId id) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsDoWrapper.Delete(global::Galmeria.Acad.GlobalId id) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IWsDoWrapper.Open() { throw Unsupported(); }
        global::Galmeria.Acad.ObjectId global::Galmeria.Acad.IDoWrapper.Id { get { throw Unsupported(); } }
        global::Galmeria.Acad.IDoWorker global::Galmeria.Acad.IDoWrapper.DoDrive { get { throw Unsupported(); } }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IDoWrapper.Create(string typeName, string doName, string depName) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IDoWrapper.Delete() { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IDoWrapper.Delete(global::Galmeria.Acad.ObjectId id) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IDoWrapper.Open(global::Galmeria.Acad.ObjectId id) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IDoWrapper.Close() { throw Unsupported(); }
        object global::Galmeria.Acad.IDoWorker.this[global::Galmeria.Acad.DF_INFO field] { get { throw Unsupported(); } set { throw Unsupported(); } }
        int global::Galmeria.Acad.IDoWorker.AppId { get { throw Unsupported(); } }
        string global::Galmeria.Acad.IDoWorker.TypeName { get { throw Unsupported(); } }
        global::Galmeria.Acad.HandleId global::Galmeria.Acad.IDoWorker.DoParentId { get { throw Unsupported(); } set { throw Unsupported(); } }
        bool global::Galmeria.Acad.IDoWorker.CopyStruct(global::Galmeria.Acad.IDoWorker doWorker) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IDoWorker.addData(string dataType, string dataName, int id) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IDoWorker.remData(string dataName, int id) { throw Unsupported(); }
        global::Galmeria.Acad.IDoWorker global::Galmeria.Acad.IDoWorker.getDoDrive(string dataName, int id) { throw Unsupported(); }
        int global::Galmeria.Acad.IDoWorker.getDataLength(string dataName) { throw Unsupported(); }
        global::Galmeria.Acad.ErrCode global::Galmeria.Acad.IDoWorker.remDataArr(string dataName) { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId global::Galmeria.Acad.IDoWorker.getFarLink(global::Galmeria.Acad.GlobalId refId) { throw Unsupported(); }
        void global::Galmeria.Acad.IDoWorker.updateExistingFarLinks() { throw Unsupported(); }
        global::Galmeria.Acad.GlobalId global::Galmeria.Acad.IDoWorker.getRefObjectId(global::Galmeria.Acad.GlobalId refId) { throw Unsupported(); }
    }

}
