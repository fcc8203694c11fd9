[assembly: global::System.Reflection.AssemblyVersionAttribute("7.1.1.39309")]
