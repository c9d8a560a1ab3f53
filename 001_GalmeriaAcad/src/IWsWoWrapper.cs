/*
 * Declares one contract that combines the element, node, connector, connection and text-table
 * roles, and adds members for attribute notes, contours, circles, complexes of drawing primitives,
 * optic axes, dot fields, scratch graphics and 3D views. The interface holds no state itself;
 * implementations keep it behind these properties. Many operations report their outcome as an
 * ErrCode rather than by throwing. Several queries hand values back through ref parameters.
 * Because it extends IDisposable, whoever holds an instance is expected to dispose of it.
 */
namespace Galmeria.Acad
{
    using Galmeria.Kit;
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Media.Effects;

    public interface IWsWoWrapper : IWoWrapper, IWoWorker, IConnection, IElement, INode, IConnector, IAcadTextTable, IDisposable
    {
        int AttrNoteType { get; set; }

        string[] AttrNoteListContent { get; set; }

        bool IsUnderlineML { get; set; }

        bool AttrNoteIsLeft { get; set; }

        double AttrNoteSize { get; set; }

        string AttrNoteFont { get; set; }

        int AttrNoteArrowType { get; set; }

        bool AttrNoteAttributeBehavior { get; set; }

        bool AttrNoteBorder { get; set; }

        bool AttrNoteLine { get; set; }

        Point3d AttrNotePosition { get; set; }

        bool HorizontalMode { get; set; }

        bool ElementTextUp { get; set; }

        double ElementTextSize { get; set; }

        string ElementText { get; set; }

        string ContourTextLayer { get; set; }

        bool ContourIsShowRectsOnPlan { get; set; }

        /// <summary>
        /// Read-only from outside; the index-taking contour-rectangle methods further down are
        /// declared next to it.
        /// </summary>
        string[] CountourRectArray { get; }

        bool ContourIsCircle { get; set; }

        bool ContourIsPlotable { get; set; }

        Point3d ContourCirclePosition { get; set; }

        double ContourCircleSize { get; set; }

        double ContourCircleTextSize { get; set; }

        string ContourCircleText { get; set; }

        /// <summary>
        /// Area and ContourVertexArray have no setter, so callers can only read these contour
        /// values.
        /// </summary>
        double Area { get; }

        Point3d[] ContourVertexArray { get; }

        Point3d CirclePosition { get; set; }

        double CircleSize { get; set; }

        double CircleTextSize { get; set; }
        string CircleText { get; set; }

        bool ContentIndependence { get; set; }

        bool ComplexGripMode { get; set; }

        Point3d ComplexCenter { get; set; }

        /// <summary>
        /// PaperScale and AcadUnitSize are get-only and cannot be assigned through this interface.
        /// </summary>
        double PaperScale { get; }

        double AcadUnitSize { get; }

        Point3d Rotation { get; set; }

        double DefY { get; set; }

        double DefX { get; set; }

        double YStretch { get; set; }

        double XStretch { get; set; }

        bool IsStretch { get; set; }

        bool XCutDirMode { get; set; }

        bool AcsoElemMode { get; set; }

        string LayerName { get; set; }
       
        /// <summary>
        /// The target is selected by a GlobalId; Delete below takes a GlobalId too, while Open
        /// takes none.
        /// </summary>
        void workWith(GlobalId id);

        bool isNode();

        ErrCode Delete(GlobalId id);

        ErrCode Open();

        /// <summary>
        /// Besides the returned point, the bool passed by ref lets the implementation set a flag
        /// the caller can read afterwards.
        /// </summary>
        Point3d getWoPosition(ref bool isPos);

        void getCpSegPosition(int id, ref int vertexId, ref double pos);

        void getSegmentCpIdInfo(int id, ref int vertexId, ref Point3d pos);

        void rotateElement(double angle, Point3d refVec);

        /// <summary>
        /// This overload takes two connection-point indices; the parameterless overload below takes
        /// no range.
        /// </summary>
        Point3d[] get_ConnPointArray(int fCpInd, int sCpInd);

        Point3d[] get_ConnPointArray();

        bool get_ConnIsCurved();

        Point3d get_ConnDirection(int cpInd);

        Point3d get_ConnSegDirection(int segId);

        /// <summary>
        /// pickPoint and viewDir go in, and closestPoint and segId are passed by ref so the
        /// implementation can write them back; the ErrCode carries the outcome.
        /// </summary>
        ErrCode getConnClosestPoint(ref Point3d closestPoint, ref int segId, Point3d pickPoint, Point3d viewDir);

        ErrCode getConnCpIdDirection(int cpInd, ref Point3d vec);

        void ComplexRotate(Point3d direction);

        void ComplexRotate(double angle, Point3d rotAxe);

        void ComplexScaleView(double scaleFactor);

        /// <summary>
        /// Both this and getComplexBoundBox write the corners into ref minPoint and maxPoint; they
        /// differ only by name here.
        /// </summary>
        void calcComplexBoundBox(ref Point3d minPoint, ref Point3d maxPoint);

        void getComplexBoundBox(ref Point3d minPoint, ref Point3d maxPoint);

        ObjectId[] getComplexObjList();

        /// <summary>
        /// Replaces the complex from a whole ObjectId array, while addObjectToComplex and
        /// remObjectFromComplex change one object at a time.
        /// </summary>
        ErrCode setComplexFromObjList(ObjectId[] objIds);

        ErrCode addObjectToComplex(ObjectId objId);

        ErrCode remObjectFromComplex(ObjectId objId);

        ErrCode addLineToComplex(Point3d sPoint, Point3d ePoint);

        ErrCode addHatchToComplex(Point3d[] pnts);

        ErrCode addArcToComplex(Point3d center, double radius, double startAngle, double endAngle);

        ErrCode addCircleToComplex(Point3d center, double radius, Point3d normal);

        ErrCode addEllipseToComplex(Point3d center, Point3d normal, Point3d majorAxis, double radiusRatio);

        ErrCode addTextToComplex(Point3d pos, Point3d direction, string text, string fontName, double fontHeight);

        ErrCode addBlockReferenceToComplex(string blockName, Point3d center);

        ErrCode addBoxToComplex(Point3d pos, double xLen, double yLen, double zLen);

        ErrCode addSphereToComplex(Point3d pos, double radius);

        /// <summary>
        /// MarshalAs U1 marshals useXAxis as a one-byte boolean when the call crosses into
        /// unmanaged code; the overload below takes a rotation angle in its place.
        /// </summary>
        ErrCode addDimensionToComplex(string dimStyle,[MarshalAs(UnmanagedType.U1)] bool useXAxis, Galmeria.Acad.Point3d definingPoint, Galmeria.Acad.Point3d leaderEndPoint, Galmeria.Acad.Point3d origin, string dimText, double dimScale);

        ErrCode addDimensionToComplex(string dimStyle, double rotation, Galmeria.Acad.Point3d xLine1Point, Point3d xLine2Point, Point3d dimLinePoint, string dimText, double dimScale);

        void showComplexSubView();

        void hideComplexSubView();

        bool isShowComplexSubView();

        void processComplexMove();

        void initComplexCreate();

        void setCircleTextStyle();

        Point3d[] CountourRectVertexArray(int index);

        void CountourRectData(int index, ref double w, ref double h);

        void ContourAddVertex(int index, Point3d pos);

        void ContourRemVertex(int index);

        void setContourCircleTextStyle();

        void setElementTextStyle();

        /// <summary>
        /// Attribute-note text travels as exactly three strings; the getter returns them by ref,
        /// and get_AttrNoteStringBorders gives one bool for each.
        /// </summary>
        void set_AttrNoteString(string str1, string str2, string str3);

        void get_AttrNoteString(ref string str1, ref string str2, ref string str3);

        void get_AttrNoteStringBorders(ref bool b1, ref bool b2, ref bool b3);

        void getTextNoteBoundBox(ref Point3d minPoint, ref Point3d maxPoint);

        bool IsOpticElementAxe { get; set; }

        Point3d OpticElementAxe { get; set; }

        double OpticElementAxeLength { get; set; }

        bool IsDoubleSideOpticAxe { get; set; }

        /// <summary>
        /// Points, tooltips and the red, green and blue components are passed as five separate
        /// arrays; getDataDotField takes the same five by ref.
        /// </summary>
        void setDataDotField(Point3d[] pnts, string[] tooltips, int[] rArr, int[] gArr, int[] bArr);

        void getDataDotField(ref Point3d[] pnts, ref string[] tooltips, ref int[] rArr, ref int[] gArr, ref int[] bArr);

        double DotFieldSize { get; set; }

        Point3d DotFieldPosition { get; set; }

        bool WoGraphicsVisible { get; set; }

        void WoGraphicsClear();

        /// <summary>
        /// localCS is a flag passed with each added line or arc, next to a layer name.
        /// </summary>
        void WoGraphicsAddLine(Point3d pos1, Point3d pos2, string lName, bool localCS);

        void WoGraphicsAddArc(Point3d center, Point3d normal, double startAngle, double endAngle, double radius, string lName, bool localCS);

        void ClearViews();

        /// <summary>
        /// rotate3DByUgo is passed together with explicit x, y and z rotations; the cone and line
        /// views take the same set.
        /// </summary>
        void AddBoxView(Point3d pnt1, double x, double y, double z, bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName);

        void AddConeView(Point3d pnt1, double radius1, double radius2, double height, bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName);

        void AddSphereView(Point3d pnt1, double radius, string layerName);

        void AddLineView(Point3d pnt1, Point3d pnt2, Point3d center, bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName);

        void AddSectionTraceView(string layerName);

        /// <summary>
        /// Each section item carries its own shiftX and shiftY offset.
        /// </summary>
        void AddBoxSectionItem(double x, double y, double shiftX, double shiftY);

        void AddPolyLineSectionItem(Point3d[] pnts, double shiftX, double shiftY);

        void AddCircleSectionItem(double radius, double shiftX, double shiftY);

        void SetPathCurve(Point3d[] pnts);

        bool Is3D { get; set; }
        
        bool Show2DUgo { get; set; }
    }
}
