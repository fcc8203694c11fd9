using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyProduct("BraneRix.DataEngine.BioPacFileFormatPlugin")]
[assembly: AssemblyTitle("BraneRix.DataEngine.BioPacFileFormatPlugin")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("3.3.1.9317")]
