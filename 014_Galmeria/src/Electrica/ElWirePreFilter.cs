/*
 * Decides whether an object may be picked, depending on the running application: non-wire objects
 * always pass, Electrica drops wires of category zero or CONTROL, and SCS or OPS drop optic wires.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.SCS;
using Galmeria.Studio;

namespace Galmeria.Electrica
{
    #region ElWirePreFilter

    /// <summary>
    /// Фильтр для выделения проводов.
    /// Исключает провода, категория которых не должна отображаться в текущем приложении
    /// </summary>
    public class ElWirePreFilter : IDataTypePreFilter
    {
        public bool DataTypeFilter(object dbObj)
        {
            var wire = dbObj as ElWire;                 // Провод
            // Anything that is not an ElWire is let through unchanged, so the filter only ever
            // rejects wires.
            if (wire == null)
                return true;

            switch (CaeApplication.ApplicationType)
            {
                case ApplicationTypeEnum.Electrica:
                    if ((int)wire.WireCategory == 0)
                        return false;
                    if (wire.WireCategory == DbWireCategory.CONTROL)
                        return false;
                    break;
                case ApplicationTypeEnum.SCS:
                case ApplicationTypeEnum.OPS:
                    if (wire.WireCategory == DbWireCategory.OPTIC)
                        return false;
                    break;
            }

            return true;
        }
    }

    #endregion
}
