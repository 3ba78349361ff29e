/*
 * Reads and writes the string values under one registry key, given by a root and a subkey path.
 * Each call opens the subkey afresh and disposes it, so no handle is kept between calls. A missing
 * subkey is treated as empty: reads return an empty list or null, and writes and removals do
 * nothing.
 */
using Eveditor.Model;
using Microsoft.Win32;
using System.Collections.Generic;
using System.IO;

namespace Eveditor.Services
{
    public class RegistryAccessor : IRegistryAccessor
    {
        public RegistryAccessor(RegistryKey root, string path)
        {
            Path = path;
            Root = root;
        }

        public RegistryKey Root { get; private set; }
        public string Path { get; private set; }


        public virtual List<RegistryValue> Get()
        {
            var result = new List<RegistryValue>();
            using (var sub = Root.OpenSubKey(Path, false))
            {
                if (sub == null)
                    return result;

                var names = sub.GetValueNames();
                foreach (var name in names)
                {
                    // Values are read without expanding %NAME% references, so an expandable value
                    // keeps its references as stored.
                    var value = sub.GetValue(name, string.Empty, RegistryValueOptions.DoNotExpandEnvironmentNames).ToString();
                    var kind = sub.GetValueKind(name);
                    result.Add(new RegistryValue(name, value, kind));
                }
            }
            return result;
        }

        public virtual RegistryValue Get(string name)
        {
            // A null or empty name returns null, so the key's default value is never read here.
            if (string.IsNullOrEmpty(name))
                return null;

            using (var sub = Root.OpenSubKey(Path, false))
            {
                if (sub == null)
                    return null;

                var value = sub.GetValue(name, string.Empty, RegistryValueOptions.DoNotExpandEnvironmentNames).ToString();
                // For a name that isn't present, GetValue yields the empty default and
                // GetValueKind throws IOException. The result is then an empty expandable value
                // rather than null.
                try
                {
                    return new RegistryValue(name, value, sub.GetValueKind(name));
                }
                catch (IOException)
                {
                    return new RegistryValue(name, string.Empty, RegistryValueKind.ExpandString);
                }
            }
        }

        public virtual void Set(string name, string value)
        {
            using (var sub = Root.OpenSubKey(Path, true))
            {
                if (sub == null)
                    return;

                // Every write stores an expandable string, whatever kind the value had before.
                sub.SetValue(name, value, RegistryValueKind.ExpandString);
            }
        }

        public virtual void Remove(string name)
        {
            using (var sub = Root.OpenSubKey(Path, true))
            {
                if (sub == null)
                    return;

                // Removing a name that isn't there does nothing.
                sub.DeleteValue(name, false);
            }
        }
    }
}
