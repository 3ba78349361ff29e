using System;
using System.IO;
using System.Reflection;

namespace Eveditor.Services
{
    /// <summary>
    /// Binds a reference the loader could not bind, e.g. one asking for another version of a
    /// package, to the assembly of the same simple name in the program's own folder.
    /// </summary>
    public class AssemblyResolver
    {
        public Assembly Resolve(object sender, ResolveEventArgs args)
        {
            var name = new AssemblyName(args.Name).Name;
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".dll");

            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }
    }
}
