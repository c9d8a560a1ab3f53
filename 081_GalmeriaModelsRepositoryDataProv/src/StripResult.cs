/*
 * Outcome of IDataProviderWriteAccess.TryStrip: Succeed or one of two other named cases.
 */
namespace Galmeria.ModelsRepository.DataProviderAccess
{
    public enum StripResult
    {
        Succeed, NonlocalCommit, HasUncommittedChanges
    }
}
