/*
 * Works out, once, the folders the component model uses: the folder of the executing assembly, a
 * plugins folder, and a per-user local application data folder. The static constructor fills all
 * four properties before any member is used, and they cannot be changed afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text.RegularExpressions;

namespace Lorvitor.ComponentModel
{
  public static class ComponentModelUtilities
  {
    static ComponentModelUtilities()
    {
      InitializePluginPathInfo();
      InitializeLocalApplicationPath();
    }

    public static string ApplicationPath
    {
      get;
      private set;
    }

    public static string PluginsPath
    {
      get;
      private set;
    }

    public static string DefaultPluginsPath
    {
      get;
      private set;
    }

    public static string LocalApplicationPath
    {
      get;
      private set;
    }

    private static void InitializePluginPathInfo()
    {
      ApplicationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      DefaultPluginsPath = Path.Combine(ApplicationPath, "Plugins");
      // If the NGENPLUGINS environment variable is set and not empty it replaces the default
      // "Plugins" folder, and any %VAR% references in it are expanded.
      PluginsPath = Expand(GetPath("NGENPLUGINS", DefaultPluginsPath));
    }

    private static void InitializeLocalApplicationPath()
    {
      // Splits the assembly location into folder segments and takes the first one that contains
      // the bare application name as a whole word; if none does, the name itself is used.
      string baseApplicationPath = Assembly.GetExecutingAssembly().Location.Split(Path.DirectorySeparatorChar).FirstOrDefault(p => Regex.IsMatch(p, @"\b" + Constants.Application.BareApplicationName + @"\b"));
      LocalApplicationPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lorvitor Medical", baseApplicationPath ?? Constants.Application.BareApplicationName);
    }

    //Expand the string. 
    public static string Expand(string path)
    {
      // Null or empty input is returned unchanged instead of being passed on for expansion.
      if (String.IsNullOrEmpty(path))
      {
        return path;
      }
      return Environment.ExpandEnvironmentVariables(path);
    }

    private static string GetPath(string environmentVariable, string defaultValue)
    {
      string path = Environment.GetEnvironmentVariable(environmentVariable);
      // An unset variable and one set to an empty string both fall back to the default.
      if (String.IsNullOrEmpty(path))
      {
        path = defaultValue;
      }

      return path;
    }
  }
}
