using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

[assembly: AssemblyCompany("Galmeria, LLC.")]
[assembly: AssemblyFileVersion("1.1.0.0")]
[assembly: AssemblyInformationalVersion("1.1.0.3333")]
[assembly: AssemblyProduct("Galmeria Studio")]
[assembly: AssemblyTitle("Galmeria.Studio")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: Guid("86836B5D-6B03-47EA-96BB-6B95D700AC89")]
[assembly: NeutralResourcesLanguage("en")]
