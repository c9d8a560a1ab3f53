/*
 * Declares creation of new wrappers, conversions among ObjectId, HandleId and GlobalId, and tests
 * on a GlobalId.
 */
using Galmeria.Acad;
using Galmeria.Utils;
using Galmeria.Kit;

namespace Galmeria.Acad
{
	public interface IWoFactory
	{
		IWsWoWrapper    NewWsWoWrapper();
		IWsDoWrapper    NewWsDoWrapper();
		ObjectId GetIdByHandle(HandleId handle);
		HandleId GetHandleById(ObjectId handle);
		GlobalId GetGlobalIdForObjectId(ObjectId id);
		bool IsWiseObject(GlobalId id);
        bool IsDataObject(GlobalId id);
    }
}
