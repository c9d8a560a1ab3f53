/*
 * Wraps one data provider write access so an atomic transaction callback sees only undo, redo,
 * rollback and cleanup. Each call forwards straight to that access, and the struct holds nothing
 * else.
 */
using Galmeria.ModelsRepository.DataProviderAccess;
using Guard;

namespace Galmeria.ModelsRepository.Connection
{
    /// <summary>
    /// Undo and redo on one data provider connection, run as one transaction.
    /// </summary>
    public readonly struct AtomicUndoRedoConnection : IRepositoryRollbackAccess,
                                                      IRepositoryCleanupAccess
    {
        /// <summary>
        /// Every member delegates to this access, and copies of the struct share the same instance.
        /// </summary>
        private readonly IDataProviderWriteAccess _writeAccess;

        public AtomicUndoRedoConnection(IDataProviderWriteAccess writeAccess)
        {
            ThrowIf.Argument.IsNull(writeAccess, nameof(writeAccess));

            _writeAccess = writeAccess;
        }

        public void Undo() => _writeAccess.Undo();

        public void Redo() => _writeAccess.Redo();

        public void Rollback() => _writeAccess.Rollback();

        public void Cleanup() => _writeAccess.Cleanup();
    }
}
