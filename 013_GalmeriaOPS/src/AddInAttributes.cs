// The OPS/SCS add-in of the Studio: studio-addins.xml lists Galmeria.OPS, so the Studio reflects it (its project type)
// and the assemblies it references (014's catalogue among them).
using Galmeria.Studio.Attributes;

[assembly: AddIn]
// 014's symbol types, which the CAE add-in's start installs into the CAD's symbol bank from the CAD's "Mod" folder.
[assembly: Galmeria.Acad.UgoAssembly("Galmeria.ObjectLib.WireCommon.dll")]
