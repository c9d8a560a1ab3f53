/*
 * Four database category kinds, with implicit values 0 to 3 in declaration order.
 */
using Galmeria.Data;

namespace Galmeria.OPS {
    public enum DbCategories {
        CommonParameter,
        TechnicalData,
        MechanicData,
        CalculationParameter,
    }

}
