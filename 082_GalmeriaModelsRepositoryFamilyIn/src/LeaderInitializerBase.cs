using System;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.DefaultFamilyParameters;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.FamilyInitializers;

/// <summary>
/// Базовый класс инициализатора полей семейств лидеров
/// </summary>
internal abstract class LeaderInitializerBase<T>
   : IPredefinedFamilyInitializer<T>
   where T : ILeaderBase
{
   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.FacadeType" />
   public abstract Type FacadeType { get; }

   /// <summary>
   /// Explicit implementation keeps this entry point fixed, so derived leaders cannot skip the
   /// shared defaults.
   /// </summary>
   void IPredefinedFamilyInitializer<T>.Initialize(IFamilyFacadePropertiesSetter<T> familyInitializer)
   {
      ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));
      // These defaults are shared by all leader kinds: text height, text indent, extension line
      // on, the extension line following the bound object.
      familyInitializer
         .SetProperty(leader => leader.TextHeight, DefaultLeaderParameters.TextHeight)
         .SetProperty(leader => leader.IndentAroundText, DefaultLeaderParameters.IndentAroundText)
         .SetProperty(leader => leader.HasExtensionLine, true)
         .SetProperty(leader => leader.PositionBindingKind, LeaderPositionBindingKind.ExtensionLineOnly);

      // The derived step runs last, so a subclass can override any shared default set above.
      Initialize(familyInitializer);
   }

   /// <summary>
   /// Инициализация семейств
   /// </summary>
   protected abstract void Initialize(IFamilyFacadePropertiesSetter<T> familyInitializer);
}
