using System.Reflection;
using System.Runtime.InteropServices;
using System.Resources;

[assembly: AssemblyTitle("HashTrinket")]
[assembly: AssemblyDescription("Create Hash Code from File")]
[assembly: AssemblyConfiguration("Create Hash Code from File")]
[assembly: AssemblyCompany("Sample Works")]
[assembly: AssemblyProduct("HashTrinket")]
[assembly: AssemblyCopyright("Copyright © 2025 Alex Sample - Sample Works")]
[assembly: AssemblyTrademark("Sample Works")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.

[assembly: ComVisible(false)]

[assembly: NeutralResourcesLanguage("en-US", UltimateResourceFallbackLocation.Satellite)]

[assembly: AssemblyVersion("25.8.28.1")]
