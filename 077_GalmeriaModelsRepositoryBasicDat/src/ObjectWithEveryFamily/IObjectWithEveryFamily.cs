/*
 * Gives an object's property values across all its families and links it to a parent object. The
 * parent is only set when TryGetParentObject returns true.
 */
namespace Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    using System.Diagnostics.CodeAnalysis;

    public interface IObjectWithEveryFamily
    {
        #region Properties

        IFamilyPropertyValuesProvider FamiliesPropertyValuesProvider { get; }

        #endregion

        bool TryGetParentObject([MaybeNullWhen(false)] out IObjectWithEveryFamily parentObject);
    }
}
