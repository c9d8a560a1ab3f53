using System.ComponentModel;
using System.Drawing.Design;

namespace Galmeria.Design
{
    /// <summary>
    /// An editor that offers no way to edit: the grid shows the value without a button or
    /// drop-down.
    /// </summary>
    public class VoidEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }
    }
}
