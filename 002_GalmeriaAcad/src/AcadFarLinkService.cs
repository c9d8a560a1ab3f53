using Galmeria.ModuleBase;

namespace Galmeria.Acad
{
    /// <summary>
    /// Far links (links between lifting posts on different papers): breaks them on both ends.
    /// </summary>
    public class AcadFarLinkService : CwComponent
    {
        /// <summary>
        /// Each object the link refers to forgets the link, and the link forgets it.
        /// </summary>
        public void DisconnectFarLink(IFarLinkObject link)
        {
            foreach (AcadFarLink farLink in link.getFarLinks())
            {
                IAcadObject refObj = farLink.objRef.RefObject;
                IFarLinkObject other = refObj as IFarLinkObject;
                if (other != null)
                    other.RemoveLinkToObject(link as IAcadObject);
                link.RemoveLinkToObject(refObj);
            }
        }

        public bool IsObjectAlive(GlobalId objId)
        {
            return ToolwareModule.AcadServices.FarLinkService.isObjectAlive(objId);
        }
    }
}
