/*
 * Names three assemblies through a type each defines, writes them to trace output, then hands on
 * to the type-definition set, so one call covers all eight.
 */
namespace Galmeria.AssembliesLoader
{
	public static class DataDefinitionAssembliesLoader
	{
		public static void LoadAll()
		{
			System.Diagnostics.Trace.WriteLine(typeof(Galmeria.DataStream.Implementation.IStreamOpener).Assembly);
			System.Diagnostics.Trace.WriteLine(typeof(Galmeria.Collaboration.Serialization.IBranchesSerializer).Assembly);
			System.Diagnostics.Trace.WriteLine(typeof(Galmeria.ModelsRepository.DataProvider.Serialization.Implementation.ConcurrentCustomTypeSerializerFactory).Assembly);

			TypeDefinitionAssembliesLoader.LoadAll();
		}
	}
}
