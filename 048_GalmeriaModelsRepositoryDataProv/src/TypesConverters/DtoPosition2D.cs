using System;
using Guard;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> Represents DTO implementation of <see cref="Position2D"/>. </summary>
    [Serializable]
    public sealed class DtoPosition2D
    {
        /// <summary> Initializes a new instance of DtoPosition2D with default values. </summary>
        public DtoPosition2D()
        { }

        /// <summary> Initializes a new instance of DtoPosition2D using specified position. </summary>
        public DtoPosition2D(Position2D position)
        {
            // Coordinates are stored as bare meter values, so the unit is implied by the format
            // and not written out.
            X = ValueObjectsAccess.Meter.ValueInMeter(position.X);
            Y = ValueObjectsAccess.Meter.ValueInMeter(position.Y);
        }

        /// <summary> Сreates position object from DTO. </summary>
        /// <returns> <see cref="Position2D"/> instance. </returns>
        public Position2D ToPosition()
        {
            // Stores no check of its own; any number read from storage goes straight to the meter
            // factory.
            return new Position2D(ValueObjectsAccess.Meter.FromMeter(X),
                ValueObjectsAccess.Meter.FromMeter(Y));
        }

        /// <summary> Gets or sets X coordinate value in <see cref="Meter"/>. </summary>
        public double X { get; set; }
        
        /// <summary> Gets or sets Y coordinate value in <see cref="Meter"/>. </summary>
        public double Y { get; set; }
    }
}
