/*
 * Holds a single compile-time constant, DtoSerializationGeneratedAssemblyName, shared across
 * assemblies.
 */
using System.Runtime.CompilerServices;

namespace Galmeria.ModelsRepository.DataProvider.Properties
{
	public static class Constants
	{
		public const string DtoSerializationGeneratedAssemblyName = "Galmeria.ProtoBuf.RuntimeTypeModel";
	}
}
