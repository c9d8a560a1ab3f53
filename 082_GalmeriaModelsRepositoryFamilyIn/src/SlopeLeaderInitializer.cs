using System;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.FamilyInitializers;

/// <summary>
/// Инициализатор обозначения <see cref="ISlopeLeader">Обозначения уклона</see> 
/// </summary>
[PredefinedFamilyInitializer]
internal sealed class SlopeLeaderInitializer : LeaderInitializerBase<ISlopeLeader>
{ 
   /// <inheritdoc cref="LeaderInitializerBase{T}.FacadeType" />
   public override Type FacadeType
      => typeof(ISlopeLeader);

   /// <inheritdoc cref="LeaderInitializerBase{T}.Initialize" />
   protected override void Initialize(IFamilyFacadePropertiesSetter<ISlopeLeader> familyInitializer)
   {
   }
}
