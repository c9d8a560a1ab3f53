/*
 * Declares the GraphicSymbol family by joining graphic-symbol and blanket-object members with a
 * symbol path and automatic resizing settings.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("{BDDFE73D-6FDA-4EA5-BD62-CCB151F293A4}", "GraphicSymbol")]
[FacadeComparer(typeof(ElementGraphicSymbolEqualityComparer))]
public interface IElementGraphicSymbol : IGraphicSymbol, IBlanketObject, IMultipleFamilyFacade
{
    [FamilyProperty(nameof(GraphicSymbol), "GraphicSymbol", "GraphicSymbol")]
    GraphicSymbolPath GraphicSymbol { get; }

    [FamilyProperty(nameof(ResizeToFit), "ResizeToFit", "GraphicSymbol")]
    bool ResizeToFit { get; }

    /// <summary>
    /// ResizeMode chooses between matching the object's dimensions and matching its connection
    /// points. ResizeToFit is a separate flag.
    /// </summary>
    [FamilyProperty(nameof(ResizeMode), "ResizeMode", "GraphicSymbol")]
    GraphicSymbolResizeMode ResizeMode { get; }
}
