namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Only the middle value depends on whether the context is empty.
    /// </summary>
    public enum LockState
    {
        AlwaysLock,
        AlwaysUnlockOnEmptyContext,
        LockDefault,

        // The names the basic-data facades (077) declare their properties with.
        Locked = AlwaysLock,
        Normal = LockDefault,
        None,
        ReadOnly,
        Required,
        Computed,
        Unchangeable,
    }
}
