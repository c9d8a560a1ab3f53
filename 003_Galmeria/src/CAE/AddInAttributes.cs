// The CAE add-in of the Studio: the Studio's plug-in system builds CaeAddin when studio-addins.xml lists Galmeria.CAE.
using Galmeria.CAE;
using Galmeria.Studio.Attributes;

[assembly: AddIn(typeof(CaeAddin))]
