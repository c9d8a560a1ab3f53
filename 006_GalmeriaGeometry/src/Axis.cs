/*
 * Names the three coordinate axes; IPointOperations.GetCoordinate takes one to select a component.
 */
namespace Galmeria.Geometry
{
    public enum Axis
    {
        X,
        Y,
        Z,
    }
}
