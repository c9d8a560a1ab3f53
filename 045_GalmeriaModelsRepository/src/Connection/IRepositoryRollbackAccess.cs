/*
 * Supplies the Rollback operation that transaction write-access types must implement.
 */
namespace Galmeria.ModelsRepository.Connection;
public interface IRepositoryRollbackAccess
{
  #region rollback
  void Rollback();
  #endregion
}
