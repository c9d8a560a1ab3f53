/*
 * Serializable form of a TaggedCrossSectionArea: the area as a Double through SquareMeter, and the
 * ConnectionPointTag unchanged.
 */
using System.Runtime.Serialization;
using Galmeria.HVAC.ValueObjects;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoTaggedCrossSectionArea
    {
        /// <summary>
        /// The area stays 0 and Tag keeps its default.
        /// </summary>
        public DtoTaggedCrossSectionArea()
        {
        }

        public DtoTaggedCrossSectionArea(TaggedCrossSectionArea taggedArea)
        {
            Guard.ThrowIf.Argument.IsNull(taggedArea, nameof(taggedArea));

            AreaInSquareMeters = ValueObjectsAccess.SquareMeter.ValueInSquareMeter(taggedArea.CrossSectionArea.SquareMeter);
            Tag                = taggedArea.Tag;
        }

        public TaggedCrossSectionArea ToTaggedCrossSectionArea()
        {
            // The area is revalidated by Area.CreateOrThrow, which throws for a value it rejects.
            // Tag is passed through with no check.
            return new TaggedCrossSectionArea(Area.CreateOrThrow(ValueObjectsAccess.SquareMeter.FromSquareMeter(AreaInSquareMeters)),
                                              Tag);
        }

        [DataMember] public Double             AreaInSquareMeters { get; set; }

        [DataMember] public ConnectionPointTag Tag                { get; set; }
    }
}
