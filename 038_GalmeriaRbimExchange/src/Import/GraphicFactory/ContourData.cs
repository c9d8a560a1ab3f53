namespace Galmeria.RbimExchange.Import.GraphicFactory
{
    /// <summary>
    /// The contour IContourFactory makes from a profile inside a family document.
    /// </summary>
    public sealed class ContourData
    {
    }
}
