/*
 * Contract turning one profile into ContourData, using the given family document as context.
 */
using Galmeria.EBimSerializer.Serialize.Profiles;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RbimExchange.Import.GraphicFactory
{
    public interface IContourFactory
    {
        ContourData CreateContour(IEBimProfile profile, IRevitDocument familyDocument);
    }
}
