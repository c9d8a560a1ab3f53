using System.CodeDom.Compiler;

namespace Galmeria.Collections.Constant.Dictionary;

[GeneratedCode("T4", "unknown")]
public static class ConstantDictionary
{
    public static ConstantDictionary<TKey, TValue>.Builder CreateBuilder<TKey, TValue>(int capacity = 0)
        => ConstantDictionary<TKey, TValue>.CreateBuilder(capacity);

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>()
        => ConstantDictionary<TKey, TValue>.Empty;

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1)
    {
        var builder = CreateBuilder<TKey, TValue>(1);
        builder.Add(item1.Item1, item1.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2)
    {
        var builder = CreateBuilder<TKey, TValue>(2);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3)
    {
        var builder = CreateBuilder<TKey, TValue>(3);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4)
    {
        var builder = CreateBuilder<TKey, TValue>(4);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5)
    {
        var builder = CreateBuilder<TKey, TValue>(5);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5, (TKey, TValue) item6)
    {
        var builder = CreateBuilder<TKey, TValue>(6);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        builder.Add(item6.Item1, item6.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5, (TKey, TValue) item6, (TKey, TValue) item7)
    {
        var builder = CreateBuilder<TKey, TValue>(7);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        builder.Add(item6.Item1, item6.Item2);
        builder.Add(item7.Item1, item7.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5, (TKey, TValue) item6, (TKey, TValue) item7,
        (TKey, TValue) item8)
    {
        var builder = CreateBuilder<TKey, TValue>(8);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        builder.Add(item6.Item1, item6.Item2);
        builder.Add(item7.Item1, item7.Item2);
        builder.Add(item8.Item1, item8.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5, (TKey, TValue) item6, (TKey, TValue) item7,
        (TKey, TValue) item8, (TKey, TValue) item9)
    {
        var builder = CreateBuilder<TKey, TValue>(9);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        builder.Add(item6.Item1, item6.Item2);
        builder.Add(item7.Item1, item7.Item2);
        builder.Add(item8.Item1, item8.Item2);
        builder.Add(item9.Item1, item9.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5, (TKey, TValue) item6, (TKey, TValue) item7,
        (TKey, TValue) item8, (TKey, TValue) item9, (TKey, TValue) item10)
    {
        var builder = CreateBuilder<TKey, TValue>(10);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        builder.Add(item6.Item1, item6.Item2);
        builder.Add(item7.Item1, item7.Item2);
        builder.Add(item8.Item1, item8.Item2);
        builder.Add(item9.Item1, item9.Item2);
        builder.Add(item10.Item1, item10.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5, (TKey, TValue) item6, (TKey, TValue) item7,
        (TKey, TValue) item8, (TKey, TValue) item9, (TKey, TValue) item10, (TKey, TValue) item11)
    {
        var builder = CreateBuilder<TKey, TValue>(11);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        builder.Add(item6.Item1, item6.Item2);
        builder.Add(item7.Item1, item7.Item2);
        builder.Add(item8.Item1, item8.Item2);
        builder.Add(item9.Item1, item9.Item2);
        builder.Add(item10.Item1, item10.Item2);
        builder.Add(item11.Item1, item11.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5, (TKey, TValue) item6, (TKey, TValue) item7,
        (TKey, TValue) item8, (TKey, TValue) item9, (TKey, TValue) item10, (TKey, TValue) item11, (TKey, TValue) item12)
    {
        var builder = CreateBuilder<TKey, TValue>(12);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        builder.Add(item6.Item1, item6.Item2);
        builder.Add(item7.Item1, item7.Item2);
        builder.Add(item8.Item1, item8.Item2);
        builder.Add(item9.Item1, item9.Item2);
        builder.Add(item10.Item1, item10.Item2);
        builder.Add(item11.Item1, item11.Item2);
        builder.Add(item12.Item1, item12.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5, (TKey, TValue) item6, (TKey, TValue) item7,
        (TKey, TValue) item8, (TKey, TValue) item9, (TKey, TValue) item10, (TKey, TValue) item11, (TKey, TValue) item12,
        (TKey, TValue) item13)
    {
        var builder = CreateBuilder<TKey, TValue>(13);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        builder.Add(item6.Item1, item6.Item2);
        builder.Add(item7.Item1, item7.Item2);
        builder.Add(item8.Item1, item8.Item2);
        builder.Add(item9.Item1, item9.Item2);
        builder.Add(item10.Item1, item10.Item2);
        builder.Add(item11.Item1, item11.Item2);
        builder.Add(item12.Item1, item12.Item2);
        builder.Add(item13.Item1, item13.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5, (TKey, TValue) item6, (TKey, TValue) item7,
        (TKey, TValue) item8, (TKey, TValue) item9, (TKey, TValue) item10, (TKey, TValue) item11, (TKey, TValue) item12,
        (TKey, TValue) item13, (TKey, TValue) item14)
    {
        var builder = CreateBuilder<TKey, TValue>(14);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        builder.Add(item6.Item1, item6.Item2);
        builder.Add(item7.Item1, item7.Item2);
        builder.Add(item8.Item1, item8.Item2);
        builder.Add(item9.Item1, item9.Item2);
        builder.Add(item10.Item1, item10.Item2);
        builder.Add(item11.Item1, item11.Item2);
        builder.Add(item12.Item1, item12.Item2);
        builder.Add(item13.Item1, item13.Item2);
        builder.Add(item14.Item1, item14.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5, (TKey, TValue) item6, (TKey, TValue) item7,
        (TKey, TValue) item8, (TKey, TValue) item9, (TKey, TValue) item10, (TKey, TValue) item11, (TKey, TValue) item12,
        (TKey, TValue) item13, (TKey, TValue) item14, (TKey, TValue) item15)
    {
        var builder = CreateBuilder<TKey, TValue>(15);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        builder.Add(item6.Item1, item6.Item2);
        builder.Add(item7.Item1, item7.Item2);
        builder.Add(item8.Item1, item8.Item2);
        builder.Add(item9.Item1, item9.Item2);
        builder.Add(item10.Item1, item10.Item2);
        builder.Add(item11.Item1, item11.Item2);
        builder.Add(item12.Item1, item12.Item2);
        builder.Add(item13.Item1, item13.Item2);
        builder.Add(item14.Item1, item14.Item2);
        builder.Add(item15.Item1, item15.Item2);
        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> Create<TKey, TValue>((TKey, TValue) item1, (TKey, TValue) item2,
        (TKey, TValue) item3, (TKey, TValue) item4, (TKey, TValue) item5, (TKey, TValue) item6, (TKey, TValue) item7,
        (TKey, TValue) item8, (TKey, TValue) item9, (TKey, TValue) item10, (TKey, TValue) item11, (TKey, TValue) item12,
        (TKey, TValue) item13, (TKey, TValue) item14, (TKey, TValue) item15, (TKey, TValue) item16)
    {
        var builder = CreateBuilder<TKey, TValue>(16);
        builder.Add(item1.Item1, item1.Item2);
        builder.Add(item2.Item1, item2.Item2);
        builder.Add(item3.Item1, item3.Item2);
        builder.Add(item4.Item1, item4.Item2);
        builder.Add(item5.Item1, item5.Item2);
        builder.Add(item6.Item1, item6.Item2);
        builder.Add(item7.Item1, item7.Item2);
        builder.Add(item8.Item1, item8.Item2);
        builder.Add(item9.Item1, item9.Item2);
        builder.Add(item10.Item1, item10.Item2);
        builder.Add(item11.Item1, item11.Item2);
        builder.Add(item12.Item1, item12.Item2);
        builder.Add(item13.Item1, item13.Item2);
        builder.Add(item14.Item1, item14.Item2);
        builder.Add(item15.Item1, item15.Item2);
        builder.Add(item16.Item1, item16.Item2);
        return builder.MoveToConstant();
    }
}
