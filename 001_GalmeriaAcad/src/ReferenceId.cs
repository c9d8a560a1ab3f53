/*
 * Mutable value pair made of a GlobalId and an ObjectId.
 */
namespace Galmeria.Acad
{
    public struct ReferenceId
    {
        public GlobalId AcId;
        public ObjectId ObjId;
    }
}
