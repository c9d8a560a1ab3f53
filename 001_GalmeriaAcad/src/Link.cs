/*
 * Mutable value type that holds a HandleId, a connection-point index and an ObjectId.
 */
namespace Galmeria.Acad
{
    public struct Link
    {
        public HandleId objId;
        public int cpInd;
        public ObjectId hpId;
    }
}
