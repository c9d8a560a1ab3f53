using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;

namespace Galmeria.ModelsRepository.Cloning;

/// <summary>
/// One instance value of a source object (field id and its stored field) to copy onto a clone.
/// </summary>
public readonly record struct InstanceValue(InstanceFieldId FieldId, IDataField Value);
