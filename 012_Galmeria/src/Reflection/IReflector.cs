using System;
using System.Reflection;

namespace Galmeria.Reflection {

    public interface IReflector {

        IAssemblyReflection AddAssemblyReflection();
        void Reflect(Assembly assembly);
        /// <summary>
        /// Вызывается до производства первого метода и после производства последего метода Reflect(Assembly assembly)
        /// </summary>
        void EndReflection();
        /// <summary>
        /// Вызываетс после производства первого метода и до производства последего метода Reflect(Assembly assembly)
        /// </summary>
        void StartReflection();

        /// <summary>
        /// ReflectionFinished
        /// </summary>
        event EventHandler ReflectionFinished;
        /// <summary>
        /// ReflectionStarted
        /// </summary>
        event EventHandler ReflectionStarted;
    }
}
