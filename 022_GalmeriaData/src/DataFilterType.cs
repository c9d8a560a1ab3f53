namespace Galmeria.Data
{
    /// <summary>
    /// The comparison a filter atom makes between a field and its value.
    /// </summary>
    public enum DataFilterType
    {
        Equals,
        NotEquals,
        MoreThan,
        LessThan,
        MoreOrEquals,
        LessOrEquals
    }
}
