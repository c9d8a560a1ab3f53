using System;
using System.ComponentModel;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Raised by a property grid after a value was edited; names the edited property.
    /// </summary>
    public class PropertyGridValueChangedEventArgs : EventArgs
    {
        public PropertyDescriptor PropertyDescriptor { get; set; }
    }
}
