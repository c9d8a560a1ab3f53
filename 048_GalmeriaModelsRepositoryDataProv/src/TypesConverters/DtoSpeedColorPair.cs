/*
 * Serializable form of a SpeedColorPair: the speed as a Double through MeterPerSecond and the
 * Color as it is, rebuilt by ToSpeedPressurePair.
 */
using System.Runtime.Serialization;
using Galmeria.CommonValueObjects;
using Galmeria.HVAC.ValueObjects;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoSpeedColorPair
    {
        public DtoSpeedColorPair()
        {
            // Color starts from new Color(), while SpeedInMeterPerSecond stays 0.
            Color = new Color();
        }

        public DtoSpeedColorPair(SpeedColorPair pair)
        {
            Guard.ThrowIf.Argument.IsNull(pair,nameof(pair));

            SpeedInMeterPerSecond = ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond(pair.Speed.MeterPerSecond);
            Color                 = pair.Color;
        }

        public SpeedColorPair ToSpeedPressurePair()
        {
            // The speed goes through Speed.CreateOrThrow, so a stored number it rejects throws
            // here. Color is handed over with no check.
            return new SpeedColorPair(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(SpeedInMeterPerSecond)), Color);
        }

        [DataMember] public Double SpeedInMeterPerSecond { get; init; }
        [DataMember] public Color  Color                 { get; init; }
    }
}
