/*
 * Declares interactive picks with a prompt string that return one GlobalId or an array, selections
 * inside Point3d polygons, and user point input.
 */
using Galmeria.Acad;
using Galmeria.Utils;
using Galmeria.Kit;


namespace Galmeria.Acad
{
    public interface ISelectionService
    {
        GlobalId selectEntity(string prompt); 
        GlobalId[] selectEntitySet(string prompt);
        GlobalId[] selectEntityInsidePolygon(Point3d[] poligonPts);
        GlobalId[] selectWoInsidePolygon(Point3d[] poligonPts);

        GlobalId selectWo(string prompt);
        GlobalId[] selectWoSet(string prompt);
        GlobalId selectBlock(string prompt);
        ObjectId selectCurve();
        /// <summary>
        /// Returns an ErrCode and gives the point through out pos, and the next overload also takes
        /// a startPos.
        /// </summary>
        ErrCode selectUserPoint(out Point3d pos, string userPrompt);
        ErrCode selectUserPoint(Point3d startPos, out Point3d pos, string userPrompt);

        ErrCode zoomObjects(ObjectId[] objIds);
        void setOsnapOffObject(ObjectId objId);
    }
}
