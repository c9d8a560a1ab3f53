/*
 * Converts SurfaceIncutPoints to a DtoList of DtoIncutPoint and back. Each point is mapped in
 * order through one static DtoIncutPointConverter that every instance shares.
 */
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoSurfaceIncutPointsConverter : DtoConverter<SurfaceIncutPoints, DtoList<DtoIncutPoint>>
    {
        private static readonly DtoIncutPointConverter IncutPointConverter = new ();

        public override DtoList<DtoIncutPoint> ToDto(SurfaceIncutPoints objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
            return new DtoList<DtoIncutPoint>(objInstance.Select(id => IncutPointConverter.ToDto(id)));
        }

        public override SurfaceIncutPoints FromDto(DtoList<DtoIncutPoint> dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            // A null list throws with the message "DtoList.DtoElements", because nameof on a
            // generic type drops its type arguments.
            var dtoElements = dtoObject.DtoElements ?? throw new DtoWasNotInitException($"{nameof(DtoList<DtoIncutPoint>)}.{nameof(dtoObject.DtoElements)}");
            return new SurfaceIncutPoints(dtoElements.ToConstantList(dto => IncutPointConverter.FromDto(dto)));
        }
    }
}
