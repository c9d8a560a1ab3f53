/*
 * Lets a Length be cast explicitly to its Meter value, throwing through Guard when the Length is
 * null.
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Common.ValueObjects.Common
{
    public sealed partial class Length
    {
        public static explicit operator Meter(Length length)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            return length.Meter;
        }
    }
}
