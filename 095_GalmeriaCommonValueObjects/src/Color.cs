namespace Galmeria.CommonValueObjects;

/// <summary>
/// An sRGB colour with alpha; <see cref="IsByLayer"/> means the colour is taken from the layer instead.
/// <c>new Color()</c> is transparent black, not by layer.
/// </summary>
public readonly record struct Color(byte Red, byte Green, byte Blue, byte Alpha, bool IsByLayer)
{
    public static Color FromSRgb(byte red, byte green, byte blue, byte alpha) => new(red, green, blue, alpha, false);
}
