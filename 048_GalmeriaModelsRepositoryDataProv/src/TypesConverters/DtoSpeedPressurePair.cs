/*
 * Serializable form of a SpeedPressurePair as two Doubles: the speed through MeterPerSecond and
 * the pressure through Pascal. ToSpeedPressurePair rebuilds and validates both.
 */
using System.Runtime.Serialization;
using Galmeria.HVAC.ValueObjects;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoSpeedPressurePair
    {
        /// <summary>
        /// Both numbers start at 0.
        /// </summary>
        public DtoSpeedPressurePair()
        {
        }

        public DtoSpeedPressurePair(SpeedPressurePair pair)
        {
            Guard.ThrowIf.Argument.IsNull(pair, nameof(pair));

            SpeedInMeterPerSecond = ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond(pair.Speed.MeterPerSecond);
            PressureInPascal      = ValueObjectsAccess.Pascal.ValueInPascal(pair.Pressure.Pascal);
        }

        public SpeedPressurePair ToSpeedPressurePair()
        {
            // C# evaluates arguments left to right, so Speed.CreateOrThrow runs first. If both
            // numbers are rejected, the speed's exception is the one raised.
            return new SpeedPressurePair(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(SpeedInMeterPerSecond)),
                                         Pressure.CreateOrThrow(ValueObjectsAccess.Pascal.FromPascal(PressureInPascal)));
        }

        [DataMember] public Double SpeedInMeterPerSecond { get; set; }
        [DataMember] public Double PressureInPascal      { get; set; }
    }
}
