/*
 * Reaches five assemblies through one type each and writes every Assembly object to the trace
 * listeners, either when called directly or as the data-definition loader's last step.
 */
namespace Galmeria.AssembliesLoader
{
	public static class TypeDefinitionAssembliesLoader
	{
		public static void LoadAll()
		{
			// Trace output shows each assembly's full display name.
			System.Diagnostics.Trace.WriteLine(typeof(Galmeria.ModelsRepository.DataProvider.IConcurrentTypeDefinitionSchema).Assembly);
			System.Diagnostics.Trace.WriteLine(typeof(Galmeria.ObjectsClassification.Classification).Assembly);
			System.Diagnostics.Trace.WriteLine(typeof(Galmeria.ModelsRepository.DataProvider.PipeProfileType).Assembly);
			System.Diagnostics.Trace.WriteLine(typeof(Galmeria.ModelsRepository.VentilationData.VentilationSystemType).Assembly);
			System.Diagnostics.Trace.WriteLine(typeof(Galmeria.ModelsRepository.BasicData.ProductKind).Assembly);
		}
	}
}
