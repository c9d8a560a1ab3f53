/*
 * Serializable form of a VolumetricFlowPressurePair as two Doubles: the flow through
 * CubicMeterPerSecond and the pressure through Pascal. ToVolumetricFlowPressurePair converts both
 * back and validates them.
 */
using System.Runtime.Serialization;
using Galmeria.HVAC.ValueObjects;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Common.ValueObjects.HVAC;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoVolumetricFlowPressurePair
    {
        /// <summary>
        /// Both numbers start at 0.
        /// </summary>
        public DtoVolumetricFlowPressurePair() { }

        public DtoVolumetricFlowPressurePair(VolumetricFlowPressurePair pair)
        {
            Guard.ThrowIf.Argument.IsNull(pair, nameof(pair));
            VolumetricFlowInCubicMeterPerSecond = ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerSecond(pair.VolumetricFlow.CubicMeterPerSecond);
            PressureInPascal                    = ValueObjectsAccess.Pascal.ValueInPascal(pair.Pressure.Pascal);
        }

        public VolumetricFlowPressurePair ToVolumetricFlowPressurePair()
        {
            // Arguments are evaluated left to right, so VolumetricFlow.CreateOrThrow runs before
            // Pressure.CreateOrThrow. When both numbers are rejected, the flow's exception is the
            // one raised.
            return new VolumetricFlowPressurePair(VolumetricFlow.CreateOrThrow(ValueObjectsAccess.CubicMeterPerSecond.FromCubicMeterPerSecond(VolumetricFlowInCubicMeterPerSecond)),
                                                  Pressure.CreateOrThrow(ValueObjectsAccess.Pascal.FromPascal(PressureInPascal)));
        }

        [DataMember]
        public Double VolumetricFlowInCubicMeterPerSecond { get; set; }

        [DataMember]
        public Double PressureInPascal { get; set; }
    }
}
