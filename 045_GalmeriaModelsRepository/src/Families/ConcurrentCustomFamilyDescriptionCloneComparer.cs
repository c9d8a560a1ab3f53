using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.CloneComparer;

namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Выполняет поиск пары из двух клонов <see cref="IReadOnlyCustomFamilyDescription"/>.
/// </summary>
/// 
/// <remarks>
/// В качестве уникального идентификатора выступает идентификатор семейства.
/// </remarks>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentCustomFamilyDescriptionCloneComparer
    : ConcurrentObjectCloneComparer<IReadOnlyCustomFamilyDescription>
{
 #region Methods (1)

    /// <inheritdoc />
    protected override bool CompareObjects(IReadOnlyCustomFamilyDescription sourceObject,
        IReadOnlyCustomFamilyDescription destinationObject)
    {
        Guard.ThrowIf.Argument.IsNull(destinationObject);
        Guard.ThrowIf.Argument.IsNull(sourceObject);
        // Clones are paired by FacadeId alone, so two descriptions with the same facade id match
        // even when their other fields differ.
        return sourceObject.FacadeId == destinationObject.FacadeId;
    }

 #endregion Methods
}
