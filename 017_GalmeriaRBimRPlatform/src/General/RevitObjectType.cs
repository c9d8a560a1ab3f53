/*
 * Enumerates the kinds of object a selection can return; Nothing is 0, the default.
 */
namespace Galmeria.RBim.RPlatform.General
{
    public enum RevitObjectType
    {
        Nothing,
        Element,
        PointOnElement,
        Edge,
        Face,
        LinkedElement
    }
}
