/*
 * Writes an untyped value through a RepositoryWriteAccess and reports whether read-only is forced.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    using Connection;

    public interface ICustomPropertyInstanceValueSetter
    {
        bool IsReadOnlyForced();

        void SetValue(object value, RepositoryWriteAccess writeAccess);
    }
}
