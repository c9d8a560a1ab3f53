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

        // The names 039 reads the lock state with: open in the empty context, as AlwaysUnlockOnEmptyContext.
        Editable = AlwaysUnlockOnEmptyContext,
        Unlock = AlwaysUnlockOnEmptyContext,

        // The names the basic-data facades (077) declare their properties with.
        Locked = AlwaysLock,
        Normal = LockDefault,
        None,
        ReadOnly,
        Required,
        Computed,
        Unchangeable,
        // The lock state of a custom family's own properties (084).
        Local,
    }
}
