// The data add-in of the Studio: its AddIn (an IExtension) builds the data model from the [DataAssembly] assemblies the
// Studio's reflector meets and creates the database on the Studio's start.
using Galmeria.Studio.Attributes;

[assembly: AddIn(typeof(Galmeria.Data.AddIn))]
