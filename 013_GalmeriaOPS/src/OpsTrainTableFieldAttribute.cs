using Galmeria.Reflection;

namespace Galmeria.OPS
{
    /// <summary>
    /// Атрибут поля таблицы шлейфов ОПС
    /// </summary>
    public class OpsTrainTableFieldAttribute : ItemAttribute
    {
        /// <summary>
        /// Marker attribute with no data of its own.
        /// </summary>
        public OpsTrainTableFieldAttribute()
        {
        }
    }
}
