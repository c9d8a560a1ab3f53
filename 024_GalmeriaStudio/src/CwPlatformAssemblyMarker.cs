// Galmeria.Studio.Forms: its [CwSingletone] services (DocCoreUIService, NoteSelectFormFactory, DocPatternMaskEditorFactory, FolderBrowserDialogService) are registered by
// CwPlatformRegistrator.RegisterSingletons(), which scans only assemblies carrying this marker.
[assembly: Galmeria.Utils.CwPlatformAssembly]
