/*
 * Contract that, for a given GraphicalLayoutKind, returns one list of family facade ids marked
 * obligatory and another marked forbidden.
 */
using Galmeria.ModelsRepository.BasicData.DwgViewTemplate;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.DwgViewLayoutTemplate
{
    public interface IConcurrentGraphicalLayoutConstraintsProvider
    {
        ConstantList<FamilyFacadeId> GetObligatoryFacades(GraphicalLayoutKind graphicalLayoutKind);
        ConstantList<FamilyFacadeId> GetForbiddenFacades(GraphicalLayoutKind graphicalLayoutKind);
    }
}
