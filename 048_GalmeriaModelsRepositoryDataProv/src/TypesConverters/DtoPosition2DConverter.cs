using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary>
    /// Converts a Position2D through DtoPosition2D, which holds the X and Y coordinates as meter
    /// doubles. Reading a DTO requires a non-null DTO and then uses its ToPosition method.
    /// </summary>
    internal sealed class DtoPosition2DConverter : DtoConverter<Position2D, DtoPosition2D>
    {
        public override DtoPosition2D ToDto(Position2D objInstance)
        {
            return new DtoPosition2D(objInstance);
        }

        public override Position2D FromDto(DtoPosition2D dtoObject)
        {
            ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            return dtoObject.ToPosition();
        }
    }
}
