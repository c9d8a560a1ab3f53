/*
 * Click target for a property-grid button: OnClick ignores its arguments and calls the virtual Do,
 * which subclasses override using PropDesc and ObjDesc.
 */
using System.ComponentModel;
using Galmeria.Design;
using Galmeria.Studio.Forms;
namespace Galmeria.Reflection
{

    public class PropPageButtonHandler
    {
        public virtual void Do() { }
        public void OnClick(PropertyGridButtonEventArg eventArgs)
        {
            Do();
        }

        public PropertyDescriptor PropDesc { get; set; }
        public ICustomTypeDescriptor ObjDesc { get; set; }
    }
    
}
