namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Only the middle value depends on whether the context is empty.
    /// </summary>
    public enum LockState
    {
        AlwaysLock,
        AlwaysUnlockOnEmptyContext,
        LockDefault
    }
}
