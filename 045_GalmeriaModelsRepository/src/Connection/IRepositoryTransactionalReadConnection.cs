/*
 * Joins read connection, read access and disposal with a transaction builder over
 * RepositoryWriteAccess.
 */
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.Connection;

public interface IRepositoryTransactionalReadConnection : IRepositoryReadConnection, IRepositoryReadAccess, IDisposable
{
  IRepositoryTransactionDo<RepositoryWriteAccess> Transaction { get; }
}
