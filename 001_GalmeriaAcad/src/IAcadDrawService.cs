/*
 * Declares drawing operations that create entities on a named layer and return the new ObjectId,
 * together with layer, font, solid and selection-set helpers. Layer properties are read and
 * written through matching Get and Set pairs keyed by layer name. The complex* methods take no id
 * at all.
 */
using Galmeria.Kit;
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    public interface IAcadDrawService
    {
        string[] DimensionStyles { get; }
  		ObjectId addLine(string layerName, Point3d fPoint, Point3d sPoint);
		ObjectId addSpline(string layerName, Point3d[] points, Point3d startTangent, Point3d endTangent);
		/// <summary>
		/// Declares two members: the addSpline overload without tangents and addPolyline with a
		/// closed flag.
		/// </summary>
		ObjectId addSpline(string layerName, Point3d[] points); ObjectId addPolyline(string layerName, Point3d[] points, bool closed);
		ObjectId addPoint(string layerName, Point3d pos);
		ObjectId addHatch(string layerName, Point3d[] countour);
		ObjectId addCircle(string layer, Point3d center, double radius);
		ObjectId addCircle(string layer, Point3d center, double radius, Point3d normal);
		ObjectId addText(string layer, Point3d pos, Point3d dir, double height, TextAlignment alignment, string text);
		/// <summary>
		/// Both addDimension overloads take eight arguments and differ in the third, which is a
		/// double rotation here and a bool useXAxis in the next.
		/// </summary>
		ObjectId addDimension(string layerName, string dimStyle, double rotation, Point3d xLine1Point, 
														   Point3d xLine2Point, Point3d dimLinePoint, 
														   string dimText, double dimScale);
		ObjectId addDimension(string layerName, string dimStyle, bool useXAxis, Point3d definingPoint, 
														   Point3d leaderEndPoint, Point3d origin, 
														   string dimText, double dimScale);
		ObjectId addBox(string layer, Point3d pos, double xLen, double yLen, double zLen);
		ObjectId addSphere(string layer, Point3d pos, double radius);
		ObjectId addFrustum(string layer, Point3d pos, double height, double xRadius, double yRadius, double topXRadius);
		ObjectId addPyramid(string layer, Point3d pos, double height, int sides, double radius, double topRadius);
		ObjectId addSweptSolid(string layerName, ObjectId sweepEntId, ObjectId pathEntId, double scaleFactor);
		/// <summary>
		/// Returns a bool instead of an ObjectId and takes mainSolid, solid and the
		/// SolidBoolOperType.
		/// </summary>
		bool solidBooleanOper(ObjectId mainSolid, ObjectId solid, SolidBoolOperType operation);
        void selectSubNetOnScreen();
        ObjectId[] getSubNet(ObjectId startId);

        void SetObjectsSS(ObjectId[] netIds);
        ObjectId[] GetObjectsSS();
        void EraseEntity(ObjectId entId);
        bool IsAcadLayer(string layerName);
		bool CreateAcadLayer(string layerName);
		void SetEntityColor(ObjectId entId, CwColor color);
		void SetAcadLayerColor(string layerName, CwColor color);
		void SetAcadLayerVisibility(string layerName, bool isVis);
		void SetAcadLayerPlotable(string layerName, bool isPlot);
		void SetAcadLayerWeight(string layerName, int Weight);
		void SaveLayerColor(string layerName);
		void SetSavedLayerColor(string layerName);
		CwColor GetAcadLayerColor(string layerName);
		bool GetAcadLayerVisibility(string layerName);
		bool GetAcadLayerPlotable(string layerName);
		int GetAcadLayerWeight(string layerName);
        string[] LayerDwgList { get; }
        bool IsAcadFont(string fontName);
        string[] FontDwgList { get; }
		/// <summary>
		/// explodeComplex takes an ObjectId while explodeConnector takes a GlobalId, so a caller
		/// holding one kind of id may need IWoFactory to convert it.
		/// </summary>
		void explodeComplex(ObjectId id);
        void explodeConnector(GlobalId id, bool isLinkFramments);
		ErrCode createRectContour(GlobalId id);
		double queryZ(string caption, bool isConn, double connHeight);
		/// <summary>
		/// Returns a System.Drawing.SizeF, whose Width and Height are float, not double.
		/// </summary>
		System.Drawing.SizeF getTextSize(string textValue, string fontName, double fontHeight);
		/// <summary>
		/// These three take no entity id, so whatever they act on is kept by the implementation
		/// between calls.
		/// </summary>
		void complexSetLineWeight(int weight);
		void complexSetColor(CwColor color);
		void complexReset();
        void switchElemRotationModeOn();
        void switchElemRotationModeOff();
    }

}
