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
    }
}
