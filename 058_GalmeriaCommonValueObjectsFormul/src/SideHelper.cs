using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Common.InternationalSystemOfUnits.Access;


namespace Galmeria.Common.ValueObjects.Formulas
{
    public static class SideHelper
    {
        /// <summary>
        /// Built once per process and shared by every call, so it is never rebuilt per call.
        /// </summary>
        private static readonly Meter OneMeter = ValueObjectsAccess.Meter.FromMeter(1.0);
    }
}
