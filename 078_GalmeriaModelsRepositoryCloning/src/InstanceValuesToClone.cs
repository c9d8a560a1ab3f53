/*
 * Bundles a source object, the writable destination that receives its values, the instance values
 * to copy, and the list of opened field ids.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Cloning;

public sealed record InstanceValuesToClone(IReadOnlyRepositoryObject      Source,
                                           IReadWriteRepositoryObject     Destination,
                                           ConstantList<InstanceValue>    Values,
                                           ConstantList<InstanceFieldId>  OpenedFields);
