/*
 * Pairs the bound product instance id with the leader's position binding kind.
 */
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

public readonly record struct LeaderFamilyBindingProperties(ProductInstanceId BoundInstanceId, LeaderPositionBindingKind PositionBindingKind);
