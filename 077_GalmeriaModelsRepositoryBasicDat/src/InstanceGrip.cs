/*
 * A grip point on an instance, identified by an instance id and an index and carrying a position
 * and a mode, with value equality over all four fields.
 */
using Galmeria.ModelsRepository.DataProvider;

using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData
{
    public sealed class InstanceGrip: IEquatable<InstanceGrip>
    {
        /// <summary>
        /// No argument is checked, so whatever id and location are passed in are stored as they
        /// are.
        /// </summary>
        public InstanceGrip(InstanceId gripId, int gripIndex, Position3D location, GripMode mode)
        {
            Id = gripId;
            Index = gripIndex;
            Location = location;
            Mode = mode;
        }

        public InstanceId Id { get; }

        public int Index { get; }

        public Position3D Location { get; }

        public GripMode Mode { get; }

        public bool Equals(InstanceGrip? other)
        {
            if (other is null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares every field, so two grips are equal only if they share id, index, location
            // and mode.
            return Id.Equals(other.Id) && Index == other.Index && Location.Equals(other.Location) && Mode == other.Mode;
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return obj is InstanceGrip grip && Equals(grip);
        }

        public override int GetHashCode()
        {
            // Mixes the same four fields that Equals compares, each step multiplying by 397 and
            // XOR-ing in the next field, so equal grips hash alike.
            var result = Id.GetHashCode();
            result = (result * 397) ^ Index;
            result = (result * 397) ^ Location.GetHashCode();
            return (result * 397) ^ (int)Mode;
        }
    }
}
