/*
 * Gives each new space DWG view parameters family its level circle radius, level label height,
 * leader arrow length and leader extension line element length. The first three come from
 * DefaultViewParameters and the last from DefaultLeaderParameters, all written through one chained
 * setter.
 */
using System;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DefaultFamilyParameters;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.FamilyInitializers;

/// <summary>
/// Инициализатор семейства <see cref="ISpaceDwgViewParameters"/>
/// </summary>
[PredefinedFamilyInitializer]
internal sealed class SpaceDwgViewParametersInitializer : IPredefinedFamilyInitializer<ISpaceDwgViewParameters>
{
   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.Initialize"/>
   public void Initialize(IFamilyFacadePropertiesSetter<ISpaceDwgViewParameters> familyInitializer)
   {
      // A null setter throws before any of the four properties is set.
      ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

      // LeaderExtensionLineElementLength takes DefaultLeaderParameters.Length, from the leader
      // constants, unlike the three view constants before it.
      familyInitializer
         .SetProperty(f => f.CircleLevelRadius, DefaultViewParameters.CircleLevelRadius)
         .SetProperty(f => f.LabelLevelHeight, DefaultViewParameters.LabelLevelHeight)
         .SetProperty(f => f.LeaderArrowLength, DefaultViewParameters.LeaderArrowLength)
         .SetProperty(f => f.LeaderExtensionLineElementLength, DefaultLeaderParameters.Length);
   }

   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.FacadeType"/>
   public Type FacadeType
      => typeof(ISpaceDwgViewParameters);
}
