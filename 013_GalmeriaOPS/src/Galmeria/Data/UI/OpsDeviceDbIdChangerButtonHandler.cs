/*
 * Handles a property-page button: it gathers every object being edited through the descriptor and
 * passes them all to the module's replace service for updating.
 */
using System.Collections.Generic;
using Galmeria.Reflection;

namespace Galmeria.Data.UI
{
    public class OpsDeviceDbIdChangerButtonHandler : PropPageButtonHandler
    {
        public override void Do()
        {
            List<object> objects = ObjectTypeDescriptor.GetEditedObjects(ObjDesc);
            Galmeria.OPS.OpsModule.ReplaceService.UpdateOpsDevice(objects);
        }
    }
}
