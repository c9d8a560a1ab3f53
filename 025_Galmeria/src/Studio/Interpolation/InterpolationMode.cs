namespace Galmeria.Studio.Interpolation
{
    /// <summary>
    /// Interpolation modes of <see cref="Interpolation"/>; None (the default) leaves no interpolator,
    /// so the first mode set always differs from the current one.
    /// </summary>
    public enum InterpolationMode
    {
        None,
        StepMin,
        StepMax,
        Linear
    }
}
