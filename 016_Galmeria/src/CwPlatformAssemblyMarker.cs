// Galmeria.Studio.Kit (011 + 016 + 026): its [CwSingletone] services (BvMessageBoxService, BvFileDialogService, BvCursorsService, UpdateChecker, DiagnosticsManager, ExceptionLoggerService, ProgressShowerFactory, CwSystemColors, ImageSourceCache, UnitTest) are registered by
// CwPlatformRegistrator.RegisterSingletons(), which scans only assemblies carrying this marker.
[assembly: Galmeria.Utils.CwPlatformAssembly]
