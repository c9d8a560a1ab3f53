/*
 * Contract for adding, deleting and replacing CAD objects; deletion reports its outcome as a bool.
 */
using Galmeria.Acad;

namespace Galmeria.CAE.Composer
{
    public interface IComposeDevice
    {
        void AddDevice(AcadObject obj);
        bool DeleteDevice(AcadObject obj);
        void ReplaceItem(AcadObject obj);
    }
}
