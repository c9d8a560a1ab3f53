/*
 * Declares scheme generation over all entities or over a given ObjectId array, plus a view switch
 * and cancelling of a move event.
 */
using Galmeria.Kit;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    public interface IAcadAcsoService
    {
        void SetAcsonView();
        void GenerateAcsoScheme();
        void GenerateAcsoScheme(ObjectId[] entIds);
        void cancelMoveEvent();
    }
}
