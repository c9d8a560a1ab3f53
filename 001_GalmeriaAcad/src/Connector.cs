/*
 * Declares an index-addressed list of Point3d vertices with flags and length queries, plus a
 * two-value orientation.
 */
using Galmeria.Kit;
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    /// <summary>
    /// LEFT is 0 and RIGHT is 1, so an unset ConnectorOrientation field defaults to LEFT.
    /// </summary>
    public enum ConnectorOrientation
    {
        LEFT,
        RIGHT
    };

    public interface IConnector
    {
        Point3d this[int index] { get; set; }
        int Count { get; }
        bool IsTrunk { get; set; }
        bool IsVertival { get; set; }
        bool IsSingleSegment { get; set; }
        int Add(Point3d point);
        void Insert(int index, Point3d vertex);
        void RemoveAt(int index);
        int getVertexId(int index);
        double Length { get; }
        double Height3D { get; set; }
        /// <summary>
        /// Takes two indices, fCpInd and sCpInd, unlike the argument-free Length property.
        /// </summary>
        double getSegmentLength(int fCpInd, int sCpInd);
        void DrawFromSecondVertex();

        ConnectorOrientation conOrientation { get; set; }
        bool conShowOrientation { get; set; }
    }
}
