using System.Reflection;

[assembly: AssemblyVersion("1.0.16.0")]
[assembly: AssemblyFileVersion("1.0.16.0")]
[assembly: AssemblyInformationalVersion("1.0.16+8a9ba417890f419f3d8f70d76e39284bd55515c6")]
