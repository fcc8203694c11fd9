using System.Reflection;

[assembly: AssemblyCompany("Example Medical Ltd.")]
[assembly: AssemblyCopyright("Copyright © 2024 Example Medical Ltd.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("7.3.0.0")]
[assembly: AssemblyFileVersion("7.3.0.41978")]
[assembly: AssemblyInformationalVersion("7.3.0.0")]

[assembly: AssemblyProduct("7.3.0.0")]
