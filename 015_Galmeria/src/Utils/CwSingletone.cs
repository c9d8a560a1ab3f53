using System;

namespace Galmeria.Utils
{
    /// <summary>
    /// Указывает, что экземпляр класса надо создавать как синглтон
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CwSingletone : Attribute
    {
        public CwSingletone()
        {
            // Multi-thread mode is the default; set false to skip creating a lock.
            IsMultyThread = true;
        }

        /// <summary>
        /// Если нет, то мы будем экономить на создании объекта LOCK
        /// </summary>
        public bool IsMultyThread { get; set; }

        /// <summary>
        /// Интерфейс, по которому регистрируем Singletone
        /// </summary>
        public Type Iface { get; set; }
    }
}
