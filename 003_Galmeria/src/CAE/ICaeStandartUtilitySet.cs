/*
 * Exposes a read-only DbUtilitySet alongside a settable integer DbUtilityId.
 */
using Galmeria.Acad;

namespace Galmeria.CAE
{
    public interface ICaeStandartUtilitySet
    {
        //список - вспомогательное оборудование
        DbUtilitySet DbUtility { get; }
        int DbUtilityId { get; set; }    
    }
}
