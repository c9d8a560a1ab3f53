namespace Galmeria.CommonValueObjects;

/// <summary>
/// A value of a struct type that may be absent, as a value of its own.
/// </summary>
public readonly record struct NullableWrapperOfStruct<T>(T? Value)
    where T : struct;
