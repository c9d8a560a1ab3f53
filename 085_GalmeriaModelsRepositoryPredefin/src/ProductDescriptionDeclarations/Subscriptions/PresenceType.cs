/*
 * Enumerates five presence kinds: FullContent, Presence and Absence, plus list forms of only the
 * first two.
 */
using Galmeria.ModelsRepository.DataProvider;
using System.Linq.Expressions;

namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions
{
    public enum PresenceType
    {
        FullContent,
        Presence,
        Absence,
        ListOfFullContent,
        ListOfPresence,
    }
}
