using Galmeria.StructLinq;
using Galmeria.StructLinq.Enumerators;
using System.Collections.Generic;
using Guard;
using Galmeria.Collections.WriteProtected.Helpers;
using Galmeria.Common.CodeConventions.Attributes;
using System.CodeDom.Compiler;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.Collections.WriteProtected.Constant.List;

[GeneratedCode("T4", "unknown")]
public static class ConstantList
{
    /// <summary>
    /// Is used to create a constant list.
    /// <para> The intermediate results are kept in Builder.
    /// The final result can be obtained by calling MoveToConstant() method.</para>
    /// </summary>
    /// <param name="capacity">The capacity of the underlying list.</param>
    public static ConstantList<T>.Builder CreateBuilder<T>(int capacity = 0) 
    {
        return ConstantList<T>.CreateBuilder(capacity);
    }

    public static ConstantList<T>.Builder CreateBuilder<T>(IEnumerable<T> list)
    {
        return ConstantList<T>.CreateBuilder(list);
    }

    public static ConstantList<T> Create<T>()
    {
        return ConstantList<T>.Empty;
    }

    public static ConstantList<T> Create<T>(T item1)
    {
        var builder = CreateBuilder<T>(1);
        builder.Add(item1);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2)
    {
        var builder = CreateBuilder<T>(2);
        builder.Add(item1);
        builder.Add(item2);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3)
    {
        var builder = CreateBuilder<T>(3);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4)
    {
        var builder = CreateBuilder<T>(4);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5)
    {
        var builder = CreateBuilder<T>(5);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6)
    {
        var builder = CreateBuilder<T>(6);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7)
    {
        var builder = CreateBuilder<T>(7);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8)
    {
        var builder = CreateBuilder<T>(8);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9)
    {
        var builder = CreateBuilder<T>(9);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10)
    {
        var builder = CreateBuilder<T>(10);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11)
    {
        var builder = CreateBuilder<T>(11);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12)
    {
        var builder = CreateBuilder<T>(12);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13)
    {
        var builder = CreateBuilder<T>(13);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13, T item14)
    {
        var builder = CreateBuilder<T>(14);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        builder.Add(item14);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13, T item14, T item15)
    {
        var builder = CreateBuilder<T>(15);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        builder.Add(item14);
        builder.Add(item15);
        return builder.MoveToConstant();
    }

    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13, T item14, T item15, T item16)
    {
        var builder = CreateBuilder<T>(16);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        builder.Add(item14);
        builder.Add(item15);
        builder.Add(item16);
        return builder.MoveToConstant();
    }
}
