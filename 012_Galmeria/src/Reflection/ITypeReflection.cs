/*
 * Reflects a Type and creates child reflections for its properties, fields and methods;
 * SupportInterfaces holds an array of interface types.
 */
using System;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection {
    /// <summary>
    /// Интерфейс рефлексии типа
    /// </summary>
    public interface ITypeReflection: IReflection<Type> {

        Type[] SupportInterfaces { get; set; }

        IPropertyReflection AddPropertyReflection();
        IFieldReflection AddFieldReflection();
        IMethodReflection AddMethodReflection();
    }
}
