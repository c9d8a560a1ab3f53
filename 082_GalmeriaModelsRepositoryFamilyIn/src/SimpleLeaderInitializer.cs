/*
 * Adds the one default specific to simple leaders, a dividing line, on top of the shared leader
 * defaults.
 */
using System;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.FamilyInitializers;

/// <summary>
/// Инициализатор обозначения <see cref="ISimpleLeader"/>
/// </summary>
[PredefinedFamilyInitializer]
internal sealed class SimpleLeaderInitializer : LeaderInitializerBase<ISimpleLeader>
{
   /// <inheritdoc cref="LeaderInitializerBase{T}.FacadeType" />
   public override Type FacadeType
      => typeof(ISimpleLeader);

   /// <inheritdoc cref="LeaderInitializerBase{T}.Initialize" />
   protected override void Initialize(IFamilyFacadePropertiesSetter<ISimpleLeader> familyInitializer)
   {
      // The base's explicit Initialize has already checked the setter and written text height,
      // indent and extension line settings before calling this override.
      ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));
      // Written after the shared defaults, so it adds to them rather than replacing any.
      familyInitializer.SetProperty(leader => leader.HasDividingLine, true);
   }
}
