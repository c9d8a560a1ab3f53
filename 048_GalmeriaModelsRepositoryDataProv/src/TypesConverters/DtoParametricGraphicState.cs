/*
 * Serializes a parametric graphic state as plain numbers: the area is stored in square meters, and
 * each connection point is stored as a DTO with its name, transformation DTO, profile type and
 * sizes in meters. The DTO builds itself from a state in its internal constructor and rebuilds the
 * state in ToParametricGraphicState, both through the transformation converter passed in.
 * DtoParametricGraphicStateConverter owns one such converter and forwards to those two members.
 */
using System.Runtime.Serialization;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary>
    /// The stored form of a parametric graphic state: its surface area in square meters and its
    /// connection points in name order.
    /// </summary>
    [Serializable]
    public sealed class DtoParametricGraphicState
    {
        /// <summary>
        /// Lets a serializer create an empty instance and then set its properties.
        /// </summary>
        public DtoParametricGraphicState()
        {
        }

        internal DtoParametricGraphicState(ParametricGraphicState state, DtoTransformationMatrixConverter transformationConverter)
        {
            Guard.ThrowIf.Argument.IsNull(state, nameof(state));

            SurfaceAreaInSquareMeters = ValueObjectsAccess.SquareMeter.ValueInSquareMeter(state.SurfaceArea.SquareMeter);
            // Sorting the points by name with ordinal comparison gives the same list order for the
            // same state, whatever the dictionary's enumeration order, so the stored output is
            // stable.
            ConnectionPoints = state.ConnectionPoints
                .OrderBy(point => point.Key, StringComparer.Ordinal)
                .Select(point => new DtoConnectionPointInfo
                {
                    Name = point.Key,
                    Transformation = transformationConverter.ToDto(point.Value.Transformation),
                    ProfileType = point.Value.ProfileType,
                    WidthInMeters = ValueObjectsAccess.Meter.ValueInMeter(point.Value.Width.Meter),
                    HeightInMeters = ValueObjectsAccess.Meter.ValueInMeter(point.Value.Height.Meter),
                })
                .ToList();
        }

        /// <summary>
        /// ToDictionary throws if two stored points share a name, and every width, height and area
        /// goes back through its type's CreateOrThrow.
        /// </summary>
        internal ParametricGraphicState ToParametricGraphicState(DtoTransformationMatrixConverter transformationConverter)
            => new(ConnectionPoints.ToDictionary(
                       point => point.Name,
                       point => new ConnectionPointInfo(transformationConverter.FromDto(point.Transformation), point.ProfileType,
                                                        Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(point.WidthInMeters)),
                                                        Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(point.HeightInMeters)))),
                   Area.CreateOrThrow(ValueObjectsAccess.SquareMeter.FromSquareMeter(SurfaceAreaInSquareMeters)));

        [DataMember] public double SurfaceAreaInSquareMeters { get; set; }

        [DataMember] public List<DtoConnectionPointInfo> ConnectionPoints { get; set; } = new();
    }

    [Serializable]
    public sealed class DtoConnectionPointInfo
    {
        [DataMember] public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Set to null! to satisfy nullable checks; it stays null until assigned, and
        /// ToParametricGraphicState passes it to the converter as it is.
        /// </summary>
        [DataMember] public DtoTransformationMatrix Transformation { get; set; } = null!;

        [DataMember] public PipeProfileType ProfileType { get; set; }

        [DataMember] public double WidthInMeters { get; set; }

        [DataMember] public double HeightInMeters { get; set; }
    }

    internal sealed class DtoParametricGraphicStateConverter : DtoConverter<ParametricGraphicState, DtoParametricGraphicState>
    {
        private readonly DtoTransformationMatrixConverter _transformationConverter = new();

        /// <summary>
        /// Has no null guard of its own; the DTO constructor checks the state.
        /// </summary>
        public override DtoParametricGraphicState ToDto(ParametricGraphicState objInstance) => new(objInstance, _transformationConverter);

        public override ParametricGraphicState FromDto(DtoParametricGraphicState dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            return dtoObject.ToParametricGraphicState(_transformationConverter);
        }
    }
}
