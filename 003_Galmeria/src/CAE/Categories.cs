/*
 * Lists five categories; the values count up from zero, with Property first, in declared order.
 */
namespace Galmeria.CAE
{
    public enum Categories
    {
        Property,
        Paremeters,
        DbParameters,
        Characteristics,
        CalcParameters,
    }
}
