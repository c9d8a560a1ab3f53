/*
 * Declares an internal Selector subclass that adds no members and inherits all item-selection
 * behavior unchanged.
 */
using System.Windows.Controls.Primitives;

namespace Galmeria.Studio.WPF.PropertyGrid
{
    internal class PropertyContainer : Selector
    {
    }
}
