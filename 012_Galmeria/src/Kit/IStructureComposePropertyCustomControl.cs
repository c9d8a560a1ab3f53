/*
 * A custom property control is given one object through SelectObject and exposes PropertyChanged
 * for listeners.
 */
using System;

namespace Galmeria.Kit {
    public interface IStructureComposePropertyCustomControl {
        void SelectObject(object itemObject);
        event EventHandler<EventArgs> PropertyChanged;
    }
}
