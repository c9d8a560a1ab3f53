using System.CodeDom.Compiler;

namespace Galmeria.Collections.WriteProtected.Constant.Dictionary;

/// <summary>
/// Non-generic entry point to the builders of <see cref="ConstantDictionary{TKey,TValue}" />
/// (the counterpart of the static ConstantList; model: 004's ConstantDictionaryStatic.cs).
/// </summary>
[GeneratedCode("T4", "unknown")]
public static class ConstantDictionary
{
    public static ConstantDictionary<TKey, TValue>.Builder CreateBuilder<TKey, TValue>(int capacity = 0)
        => ConstantDictionary<TKey, TValue>.CreateBuilder(capacity);

    public static ConstantDictionary<TKey, TValue>.Builder CreateBuilder<TKey, TValue>(IEqualityComparer<TKey> comparer)
        => ConstantDictionary<TKey, TValue>.CreateBuilder(comparer);

    public static ConstantDictionary<TKey, TValue>.Builder CreateBuilder<TKey, TValue>(int capacity, IEqualityComparer<TKey> comparer)
        => ConstantDictionary<TKey, TValue>.CreateBuilder(capacity, comparer);
}
