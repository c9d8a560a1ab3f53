/*
 * Contract with three parameterless methods: BeginEdit, EndEdit and Refresh.
 */
namespace Galmeria.CAE
{
    public interface IRefreshableObject
    {
        void BeginEdit();
        void EndEdit();
        void Refresh();
    }
}
