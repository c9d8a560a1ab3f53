namespace Galmeria.CommonValueObjects;

/// <summary>
/// A value of a reference type that may be absent, as a value of its own.
/// </summary>
public readonly record struct NullableWrapperOfClass<T>(T? Value)
    where T : class;
