// Galmeria.Acad: its [CwSingletone] services (the ICadCommandChecker service) are registered by
// CwPlatformRegistrator.RegisterSingletons(), which scans only assemblies carrying this marker.
[assembly: Galmeria.Utils.CwPlatformAssembly]
// Its kit classes ([ItemSerializable]: the utility set and its parts) are registered by the Studio's reflection pass,
// which reads a kit's stored structure back by them.
[assembly: Galmeria.Studio.Reflection.ItemAssemblySerializableAttrubute]
