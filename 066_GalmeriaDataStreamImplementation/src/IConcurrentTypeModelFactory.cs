/*
 * Builds a protobuf-net TypeModel from a concurrent type definition schema.
 */
using Galmeria.ModelsRepository.DataProvider;
using ProtoBuf.Meta;

namespace Galmeria.DataStream.Implementation;

interface IConcurrentTypeModelFactory
{
	TypeModel Create(IConcurrentTypeDefinitionSchema typeDefinitionSchema);
}
