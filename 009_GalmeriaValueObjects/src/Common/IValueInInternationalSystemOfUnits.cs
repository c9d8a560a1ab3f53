/*
 * Declares a read-only double value expressed in International System of Units terms.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    // ReSharper disable once UnusedType.Global
    [PublicAPI]
    public interface IValueInInternationalSystemOfUnits
    {
        double ValueInSI { get; }
    }
}
