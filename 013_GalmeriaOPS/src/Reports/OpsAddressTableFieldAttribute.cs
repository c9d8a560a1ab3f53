using Galmeria.Acad;
using Galmeria.Reflection;

namespace Galmeria.OPS.Reports
{
    /// <summary>
    /// Объекты для отображения в таблице адресов
    /// </summary>
    public class OpsAddressTableFieldAttribute : ItemAttribute
    {
    }
}
