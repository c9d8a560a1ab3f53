/*
 * Serializable form of a SpaceVector as three Double coordinates, converted through
 * ValueObjectsAccess.Meter in both directions.
 */
using System.Runtime.Serialization;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoSpaceVector
    {
        /// <summary>
        /// X, Y and Z stay at 0, so an unfilled DTO rebuilds into the vector built from
        /// FromMeter(0) on each axis.
        /// </summary>
        public DtoSpaceVector()
        {
        }

        public DtoSpaceVector(SpaceVector vector)
        {
            X = ValueObjectsAccess.Meter.ValueInMeter(vector.X);
            Y = ValueObjectsAccess.Meter.ValueInMeter(vector.Y);
            Z = ValueObjectsAccess.Meter.ValueInMeter(vector.Z);
        }

        public SpaceVector ToSpaceVector()
        {
            // No CreateOrThrow step here: the stored numbers go straight to the SpaceVector
            // constructor.
            return new SpaceVector(ValueObjectsAccess.Meter.FromMeter(X), ValueObjectsAccess.Meter.FromMeter(Y),
                                   ValueObjectsAccess.Meter.FromMeter(Z));
        }

        [DataMember] public Double X       { get; set; }

        [DataMember] public Double Y       { get; set; }

        [DataMember] public Double Z       { get; set; }
    }
}
