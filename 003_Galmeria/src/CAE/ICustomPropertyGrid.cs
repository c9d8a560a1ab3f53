/*
 * Contract for showing a given AcadObject in a custom property grid.
 */
using Galmeria.Acad;

namespace Galmeria.CAE
{
    public interface ICustomPropertyGrid
    {
        void Show(AcadObject obj);
    }
}
