namespace Galmeria.CAE
{
    using System.Collections.Generic;

    using Galmeria.SCS;

    /// <summary>
    /// The cache behind RequiredPhaseThreads is expected to be rebuilt after ClearPhaseThreads.
    /// </summary>
    public interface IWireThreadObject
    {
        /// <summary>
        /// Получить солги фаз, необходимые данному проводнику
        /// </summary>
        List<ElPhaseThread> RequiredPhaseThreads { get; }
        /// <summary>
        /// Очистить кэш
        /// </summary>
        void ClearPhaseThreads();
    }
}
