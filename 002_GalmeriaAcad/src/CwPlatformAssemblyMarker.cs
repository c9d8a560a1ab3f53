// Galmeria.Acad: its [CwSingletone] services (the ICadCommandChecker service) are registered by
// CwPlatformRegistrator.RegisterSingletons(), which scans only assemblies carrying this marker.
[assembly: Galmeria.Utils.CwPlatformAssembly]
