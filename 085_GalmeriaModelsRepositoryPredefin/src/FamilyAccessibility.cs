namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Hidden is a third state beyond whether a family can be appended.
    /// </summary>
    public enum FamilyAccessibility
    {
        Appendable,
        NotAppendable,
        Hidden,

        // The names the basic-data facades (077) declare their families with.
        Inaccessible = Hidden,
        ReadOnly,
        Immutable,
        Private,
        Internal,
        Document,
        UserAndDocument,
        FoundationComponent,
        HostApplicationComponent,
        // A custom family described in the project itself (084).
        LocalPrototype,
    }
}
