using System;

namespace Galmeria.CAE.ChecksLib.Checks
{
    /// <summary>
    /// ссылочная проверка с типом "без соединения"
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class NotConnectedWithTraceCheckAttribute : Attribute
    {
        
    }
}
