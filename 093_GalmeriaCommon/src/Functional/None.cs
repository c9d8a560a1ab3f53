namespace Galmeria.Functional
{
    /// <summary>
    /// The type of "no data": a type argument for generic members that carry no value (067's routers).
    /// </summary>
    public readonly struct None
    {
    }
}
