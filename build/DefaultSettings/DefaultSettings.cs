// A build step (see DefaultSettings.csproj): writes the installation's default settings database, in its plainest working
// form, to the file given: a new database made by the program's own data classes holding the program's version, as the
// program writes it into a new user database (Application.WriteVersionToUserDatabase).
using System;
using System.IO;
using BraneRix.Data.Sqlite;
using Lorvitor.ComponentModel.Extensions;

static class DefaultSettings
{
    static void Main(string[] args)
    {
        var file = Path.GetFullPath(args[0]);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.Delete(file);
        using (var data = DefaultData.Create(file))
        {
            data.WriteVersion(new Version(System.Windows.Forms.Application.ProductVersion));
        }
        Console.WriteLine("Default settings database: " + file);
    }
}
