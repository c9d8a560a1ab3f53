/*
 * Immutable value pairing a product instance or family id with a space-vector offset.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData.AssociativityObjects;

public sealed record TransformedJoint(ProductInstanceOrFamilyId Id, SpaceVector Offset);
