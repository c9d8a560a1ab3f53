/*
 * Four purposes numbered from 1, so the default value 0 matches none.
 */
namespace Galmeria.Acad
{
    public enum PourposeEnum
    {
        WS_SEWER = 1,
        WS_COLD = 2,
        WS_HOT = 3,
        WS_HEATING = 4
    }
}
