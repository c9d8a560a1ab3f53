/*
 * The common shape of each reflection step: under a shared IReflector, Reflect turns a value of T
 * into an IItem. The events ReflectAction and PostReflectAction fire around that step, and a
 * settable attribute type goes with it.
 */
using System;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection {
    
    /// <summary>
    /// Интерфейс основной рефлексии
    /// </summary>
    /// <typeparam name="T">Тип рефлексируемого объекта</typeparam>
    public interface IReflection<T>  {
        
        IReflector Reflector { get; }
        IItem Reflect(T value);

        event EventHandler<ReflectionEventArgs<T>> ReflectAction;
        Type AttributeType { get; set; }
        event EventHandler<ReflectionEventArgs<T>> PostReflectAction;
    }
}
