/*
 * Identifies one object to clone together with the transformation matrix it is transformed by.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Common.ValueObjects.Common;


namespace Galmeria.ModelsRepository.BasicData;

public sealed record CloneSourceInfo(ProductInstanceOrFamilyId SourceId, TransformationMatrix TransformBy);
