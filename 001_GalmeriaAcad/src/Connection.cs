using System.Linq;
using Galmeria.Kit;
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    /// <summary>
    /// Values are single flags except CONN_ATTRIBUTE, which is 5, the bit pattern of NODE and
    /// VERTEX together, so test it by equality and not as a bit.
    /// </summary>
    public enum ConnectionType
    {
        CONN_NONE = -1, // not connection point
        CONN_NODE = 1, // node connection point
        CONN_SEGMENT = 2, // segment connection point
        CONN_VERTEX = 4, // vertex connection point
        CONN_ATTRIBUTE = 5,
        CONN_ALL = 7, // node, segment and vertex points together
    };

	public interface IConnection
	{
		/// <summary>
		/// Returns the new index; linkLimit caps how many links this point accepts.
		/// </summary>
		int addConnectionPoint(Point3d point, ConnectionType type, int idUser, int linkLimit);
        /// <summary>
        /// Removing connection point from lists
        /// </summary>
        /// <param name="index">
        /// connection point index, that you wants to remove
        /// </param>
        void remConnectionPoint(int index);
		int[] getConnPointList(ConnectionType type);
		/// <summary>
		/// Maps the caller's own index to the internal index for the given type.
		/// </summary>
		int getCpIndexByUserIndex(int index, ConnectionType type);
		int getCpIndexByPosition(Point3d point, ConnectionType type);
		int getUserIndexByCpIndex(int id);
		Point3d getCpPosition(int id);
		void setCpPosition(int id, Point3d pos);
		/// <summary>
		/// Places a segment point at a distance along the segment that starts at vertexId.
		/// </summary>
		void setCpSegPosition(int id, int vertexId, double pos);
		void getCpSegPosition(int id, out int vertexId, out double pos);
		int getCpLimit(int id);
		void setCpLimit(int id, int limit);
		ConnectionType getType(int id);
		/// <summary>
		/// Returns false when the link is not added.
		/// </summary>
		bool addLink(int id, Link link);
		bool remLink(int id, Link link);
		Link[] getLinks(int id);
		bool isLinked(int id);
    }
}
