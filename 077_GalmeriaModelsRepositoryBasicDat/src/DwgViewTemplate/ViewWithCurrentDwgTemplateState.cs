/*
 * Immutable record of a view's current drawing template state: template product id, document
 * scale, camera transformation, and the product instances excluded from leader and graphic-symbol
 * application.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

public sealed record ViewWithCurrentDwgTemplateState(
    ProductId DwgTemplateProductId,
    PositiveScalar DocumentScale,
    TransformationMatrixStruct ViewCameraTransformation,
    ConstantSet<ProductInstanceId> ExcludesFromApplyingLeadersByViewTemplates,
    ConstantSet<ProductInstanceId> ExcludesFromApplyingGraphicSymbolByViewTemplates);
