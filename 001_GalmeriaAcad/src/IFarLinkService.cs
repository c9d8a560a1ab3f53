/*
 * Declares far links as GlobalIds created from a referenced object, resolved back with
 * getFarLinkObject, and deleted one at a time or as an array.
 */
using Galmeria.Kit;

namespace Galmeria.Acad
{
    public interface IFarLinkService
    {
        GlobalId createFarLink(GlobalId refObjId);
        ErrCode deleteFarLink(GlobalId farLink);
        ErrCode deleteFarLinks(GlobalId[] farLinks);
        GlobalId getFarLinkObject(GlobalId farLink);
        bool isFarLinkAlive(GlobalId farLink);
        bool isObjectAlive(GlobalId objId);
    }
}
