using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary>
    /// Converts a Position3D through DtoPosition3D, which holds the X, Y and Z coordinates as meter
    /// doubles. Reading a DTO requires a non-null DTO and then uses its ToPosition method.
    /// </summary>
    internal sealed class DtoPosition3DConverter : DtoConverter<Position3D, DtoPosition3D>
    {
        public override DtoPosition3D ToDto(Position3D objInstance)
        {
            return new DtoPosition3D(objInstance);
        }

        public override Position3D FromDto(DtoPosition3D dtoObject)
        {
            ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            return dtoObject.ToPosition();
        }
    }
}
