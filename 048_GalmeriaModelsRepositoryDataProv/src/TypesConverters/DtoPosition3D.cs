using System;
using Guard;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> Represents DTO implementation of <see cref="Position3D"/>. </summary>
    [Serializable]
    public sealed class DtoPosition3D
    {
        /// <summary> Initializes a new instance of DtoPosition3D with default values. </summary>
        public DtoPosition3D()
        { }

        /// <summary> Initializes a new instance of DtoPosition3D using specified position. </summary>
        public DtoPosition3D(Position3D position)
        {
            // All three coordinates are stored in meters, in X, Y, Z order.
            X = ValueObjectsAccess.Meter.ValueInMeter(position.X);
            Y = ValueObjectsAccess.Meter.ValueInMeter(position.Y);
            Z = ValueObjectsAccess.Meter.ValueInMeter(position.Z);
        }

        /// <summary> Сreates position object from DTO. </summary>
        /// <returns> <see cref="Position3D"/> instance. </returns>
        public Position3D ToPosition()
        {
            return new Position3D(ValueObjectsAccess.Meter.FromMeter(X),
                ValueObjectsAccess.Meter.FromMeter(Y),
                ValueObjectsAccess.Meter.FromMeter(Z));
        }

        /// <summary> Gets or sets X coordinate value in <see cref="Meter"/>. </summary>
        public double X { get; set; }
        
        /// <summary> Gets or sets Y coordinate value in <see cref="Meter"/>. </summary>
        public double Y { get; set; }
        
        /// <summary> Gets or sets Z coordinate value in <see cref="Meter"/>. </summary>
        public double Z { get; set; }
    }
}
