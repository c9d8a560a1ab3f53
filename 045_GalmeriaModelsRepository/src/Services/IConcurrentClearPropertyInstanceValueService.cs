/*
 * Clears the value a family holds for one data field, identified by a DataValueFieldId.
 */
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Services
{
    public interface IConcurrentClearPropertyInstanceValueService
    {
        void ClearPropertyInstanceValue(IFamily family, DataValueFieldId fieldId);
    }
}
