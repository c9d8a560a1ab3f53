#region CWUSING
using Galmeria.Acad;

using Galmeria.ObjectLib.WireCommon;
using Galmeria.SCS;
#endregion

namespace Galmeria.OPS.Reports.SchemaReport
{
/// <summary>
///     Трасса (СС), предназначенная для формирования схемы подключения ОПС.
/// </summary>
[UgoType(5035, Text = "Трасса (СС)", Version = version, IsVisibleInUgoEditor = false)]
public class OpsSchemaTrace : AcadTrace, ISchemaObject
    {
    /// <summary>Версия.</summary>
    public const int version = 2;

    /// <summary>Ответ на запрос виртуальной трассы</summary>
    /// <returns>Трасса с обрезанными точками или, если точек недостаточно, трасса типа <see cref="AcadTraceVirtual">Virtual</see></returns>
    protected override AcadTraceVirtual CreateVirtualTraceSegment()
        {
        // Always null, so this schematic trace never supplies a virtual segment.
        return null;
        }
    }
}
