// The CAE add-in of the Studio: the Studio's plug-in system builds CaeAddin when studio-addins.xml lists Galmeria.CAE.
using Galmeria.CAE;
using Galmeria.Studio.Attributes;

[assembly: AddIn(typeof(CaeAddin))]
// The complex elements (010) whose symbol types the add-in's start installs into the CAD's symbol bank, from the CAD's
// "Mod" folder.
[assembly: Galmeria.Acad.UgoAssembly("Galmeria.ComplexElemLib.dll")]
