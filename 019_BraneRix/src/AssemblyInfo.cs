#region

using System;
using System.Reflection;
using System.Runtime.CompilerServices;

#endregion

#if NET20
#if DEBUG
[assembly: System.Reflection.AssemblyConfiguration("NET20Debug")]
#else
[assembly: System.Reflection.AssemblyConfiguration("NET20Release")]
#endif
#elif NET30
#if DEBUG
[assembly: System.Reflection.AssemblyConfiguration("NET30Debug")]
#else
[assembly: System.Reflection.AssemblyConfiguration("NET30Release")]
#endif
#elif NET35
#if DEBUG
[assembly: System.Reflection.AssemblyConfiguration("NET35Debug")]
#else
[assembly: System.Reflection.AssemblyConfiguration("NET35Release")]
#endif
#elif NET40
#if DEBUG
[assembly: System.Reflection.AssemblyConfiguration("NET40Debug")]
#else
[assembly: System.Reflection.AssemblyConfiguration("NET40Release")]
#endif

#endif

[assembly: System.Runtime.InteropServices.Guid("17408268-0997-4428-9daa-61ebb720e835")]

[assembly: CLSCompliant(true)]

#if !COMPACT
[assembly: System.Runtime.InteropServices.ComVisible(false)]
#endif
