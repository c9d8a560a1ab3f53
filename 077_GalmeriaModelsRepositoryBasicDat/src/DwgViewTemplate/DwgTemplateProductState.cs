/*
 * Immutable snapshot of a drawing template product for one view: graphic symbol and leader family
 * ids, template leader references, nested product instances, and document scale, compared member
 * by member through record equality.
 */
using System.Collections.Generic;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

public sealed record DwgTemplateProductState(
    ViewId ViewId,
    ConstantList<FamilyId> GraphicSymbolIds,
    ConstantList<FamilyId> LeaderIds,
    IReadOnlyList<ITemplateLeaderReference> TemplateLeaderReferences,
    ConstantSet<ProductInstanceId> NestedProductInstances,
    PositiveScalar DocumentScale);
