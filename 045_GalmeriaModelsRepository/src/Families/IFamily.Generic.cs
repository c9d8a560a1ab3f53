/*
 * Adds to IFamily a typed Initialize step; the contravariant parameter lets a family accepting a
 * broader description type stand in where a narrower one is expected.
 */
namespace Galmeria.ModelsRepository.Families
{
    using Objects;
    using PredefinedFamilies;
    using DataProvider;
    using FamiliesAttaching;

    public interface IFamily<in TDescription> : IFamily
        where TDescription : class, IFamilyDescription
    {
        void Initialize(TDescription familyDescription);
    }
}
