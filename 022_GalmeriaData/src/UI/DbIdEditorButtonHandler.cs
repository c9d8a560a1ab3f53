/*
 * Opens the modal id editor for the current property and writes back only an int result. Any other
 * result, including null from an empty selection, leaves the property unchanged.
 */
using Galmeria.Reflection;

namespace Galmeria.Data.UI
{
    public class DbIdEditorButtonHandler : PropPageButtonHandler
    {
        public override void Do()
        {
            DbIdEditorModal editor = new DbIdEditorModal();
            object inst = ObjDesc.GetPropertyOwner(PropDesc);

            object val = editor.EditValue(ObjDesc, PropDesc, PropDesc.GetValue(inst));
            if (val == null || !(val is int))
                return; //отмена изменения

            PropDesc.SetValue(inst, val);
        }
    }
}
