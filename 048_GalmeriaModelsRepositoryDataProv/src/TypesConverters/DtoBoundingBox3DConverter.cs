/*
 * Stores a 3D bounding box as its two corner positions and rebuilds the box from them, refusing a
 * DTO that lacks either corner.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> DTO of a bounding box: its two corners. </summary>
    [Serializable]
    public sealed class DtoBoundingBox3D
    {
        /// <summary>
        /// Both corners start as new positions, so a corner is missing only if a deserializer or
        /// caller sets it to null.
        /// </summary>
        public DtoPosition3D Min { get; set; } = new();

        public DtoPosition3D Max { get; set; } = new();
    }

    internal sealed class DtoBoundingBox3DConverter : DtoConverter<BoundingBox3D, DtoBoundingBox3D>
    {
        public override DtoBoundingBox3D ToDto(BoundingBox3D objInstance)
        {
            return new DtoBoundingBox3D { Min = new DtoPosition3D(objInstance.Min), Max = new DtoPosition3D(objInstance.Max) };
        }

        public override BoundingBox3D FromDto(DtoBoundingBox3D dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            // A null corner means the DTO was never filled in, and this is reported before any
            // position is read.
            if (dtoObject.Min is null || dtoObject.Max is null)
            {
                throw new DtoWasNotInitException(nameof(DtoBoundingBox3D));
            }

            return BoundingBox3D.Create(dtoObject.Min.ToPosition(), dtoObject.Max.ToPosition());
        }
    }
}
