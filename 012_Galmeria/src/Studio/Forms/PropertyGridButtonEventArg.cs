using System;
using System.Collections.Generic;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Passed to a property-grid toolbar button: the objects shown in the grid and the grid.
    /// </summary>
    public class PropertyGridButtonEventArg : EventArgs
    {
        public PropertyGridButtonEventArg(List<object> objects, object propertyGrid)
        {
            Objects = objects;
            PropertyGrid = propertyGrid;
        }

        public List<object> Objects { get; private set; }

        public object PropertyGrid { get; private set; }
    }
}
