/*
 * Three boolean solid operations numbered from 1: intersect, subtract, unite.
 */
namespace Galmeria.Acad
{
    public enum SolidBoolOperType
    {
        kBoolIntersect = 1,
        kBoolSubtract = 2,
        kBoolUnite = 3
    }
}
