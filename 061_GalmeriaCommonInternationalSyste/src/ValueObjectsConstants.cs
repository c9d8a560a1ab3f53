/*
 * Holds the factors the access helpers multiply or divide by. The area and volume factors are
 * built from MillimeterInMeter, giving 1,000,000 and 1,000,000,000, which still fit in int.
 */
namespace Galmeria.Common.InternationalSystemOfUnits.Access;

internal static class ValueObjectsConstants
{
    internal const int GramInKilogram = 1_000;
    
    internal const int MillimeterInMeter = 1_000;
    
    internal const int SquareMillimeterInSquareMeter = MillimeterInMeter * MillimeterInMeter;
    
    internal const int CubicMillimeterInCubicMeter =
        SquareMillimeterInSquareMeter * MillimeterInMeter;

    internal const double RadianInDegree = System.Math.PI / 180.0;

    internal const int MeterInKilometer = 1_000;

    internal const int SecondInHour = 3600;

    internal const double KelvinToCelsius = 273.15;
}
