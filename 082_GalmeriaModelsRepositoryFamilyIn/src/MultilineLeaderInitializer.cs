using System;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.FamilyInitializers;

/// <summary>
/// Инициализатор обозначения многострочного <see cref="IMultilineLeader"/>
/// </summary>
[PredefinedFamilyInitializer]
internal sealed class MultilineLeaderInitializer : LeaderInitializerBase<IMultilineLeader>
{
   /// <inheritdoc cref="LeaderInitializerBase{T}.FacadeType"/>
   public override Type FacadeType
      => typeof(IMultilineLeader);

   /// <inheritdoc cref="LeaderInitializerBase{T}.Initialize"/>
   protected override void Initialize(IFamilyFacadePropertiesSetter<IMultilineLeader> familyInitializer)
   {
   }
}
