// The equality and comparison half of LuminousFlux; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Lighting
{
    public readonly partial struct LuminousFlux
    {
        /// <summary>
        /// Compares lumen values exactly.
        /// </summary>
        public bool Equals(LuminousFlux other) => Lumen.Equals(other.Lumen);
        /// <summary>
        /// The tolerance is a LuminousFlux read in lumens.
        /// </summary>
        public bool Equals(LuminousFlux other, LuminousFlux epsilon) => Lumen.Equals(other.Lumen, epsilon.Lumen);
        public bool GreaterThan(LuminousFlux other, LuminousFlux epsilon) => Lumen.GreaterThan(other.Lumen, epsilon.Lumen);
        public bool GreaterThanOrEqual(LuminousFlux other, LuminousFlux epsilon) => Lumen.GreaterThanOrEqual(other.Lumen, epsilon.Lumen);
        public bool LessThan(LuminousFlux other, LuminousFlux epsilon) => Lumen.LessThan(other.Lumen, epsilon.Lumen);
        public bool LessThanOrEqual(LuminousFlux other, LuminousFlux epsilon) => Lumen.LessThanOrEqual(other.Lumen, epsilon.Lumen);
        /// <summary>
        /// Uses the same lumen value as exact Equals, so fluxes equal only within an epsilon may
        /// hash differently and count as distinct keys.
        /// </summary>
        public override int GetHashCode() => Lumen.GetHashCode();
        /// <summary>
        /// Exact; for computed fluxes call the epsilon overload instead.
        /// </summary>
        public static bool operator ==(LuminousFlux left, LuminousFlux right) => left.Equals(right);
        public static bool operator !=(LuminousFlux left, LuminousFlux right) => !(left == right);
    }
}
