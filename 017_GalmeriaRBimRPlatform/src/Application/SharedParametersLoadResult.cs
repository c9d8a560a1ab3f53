using System.Collections.Generic;
using System.Linq;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Результат попытки загрузки общих параметров.
    /// </summary>
    public sealed class SharedParametersLoadResult
    {
        /// <summary>
        /// Создать новый результат попытки загрузки общих параметров.
        /// </summary>
        /// <param name="successed">Список успешно загруженных параметров.</param>
        /// <param name="failed">Список параметров, которые загрузить не удалось.</param>
        public SharedParametersLoadResult(IEnumerable<string> successed, IEnumerable<string> failed)
        {
            Guard.ThrowIf.Argument.IsNull(successed, nameof(successed));
            Guard.ThrowIf.Argument.IsNull(failed, nameof(failed));

            // Both sequences are copied to lists here. Later changes to the sources do not show,
            // and a lazy query runs only once.
            Successed = successed.ToList();
            Failed = failed.ToList();
        }

        /// <summary>
        /// Список успешно загруженных параметров.
        /// </summary>
        public IEnumerable<string> Successed { get; }

        /// <summary>
        /// Список параметров, которые загрузить не удалось.
        /// </summary>
        public IEnumerable<string> Failed { get; }
    }
}
