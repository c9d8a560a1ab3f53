/*
 * Forces the data-definition assemblies and the server data provider assembly to load, writing the
 * latter to trace output.
 */
using System.Diagnostics;
using Galmeria.Collaboration.ServerDataProvider;
using Galmeria.AssembliesLoader;

namespace Galmeria.Collaboration.Server;

internal static class AssembliesLoader
{
	internal static void LoadAll()
	{
		DataDefinitionAssembliesLoader.LoadAll();
		Trace.WriteLine(typeof(IConcurrentProjectsProvider).Assembly);
	}
}
