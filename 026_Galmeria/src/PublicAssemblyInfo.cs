using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Markup;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyTrademark("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

[assembly: XmlnsPrefix("http://schemas.galmeria.example/galmeria/studio/userinterface", "cwseui")]
#pragma warning disable 1595
[assembly: XmlnsDefinition("http://schemas.galmeria.example/galmeria/studio/userinterface",
                           "Galmeria.Studio.Commands", 
                           AssemblyName = "Galmeria.Wpf")]
[assembly: XmlnsDefinition("http://schemas.galmeria.example/galmeria/studio/userinterface",
                           "Galmeria.Studio.NavigationData", 
                           AssemblyName = "Galmeria.Wpf")]
[assembly: XmlnsDefinition("http://schemas.galmeria.example/galmeria/studio/userinterface",
                           "Galmeria.Studio.Reports", 
                           AssemblyName = "Galmeria.Wpf")]
[assembly: XmlnsDefinition("http://schemas.galmeria.example/galmeria/studio/userinterface",
                           "Galmeria.Studio.Windows", 
                           AssemblyName = "Galmeria.Wpf")]
[assembly: XmlnsDefinition("http://schemas.galmeria.example/galmeria/studio/userinterface",
                           "Galmeria.Studio.WPF.PropertyGrid", 
                           AssemblyName = "Galmeria.Wpf")]
[assembly: XmlnsDefinition("http://schemas.galmeria.example/galmeria/studio/userinterface",
                           "Galmeria.Studio.WPF.MepPropertyGrid",
                           AssemblyName = "Galmeria.Wpf")]
