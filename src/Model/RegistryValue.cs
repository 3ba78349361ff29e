/*
 * Holds one registry value's name, its string form and its registry kind. All three remain
 * settable after construction.
 */
using Microsoft.Win32;

namespace Eveditor.Model
{
    public class RegistryValue
    {
        public RegistryValue(string name, string value, RegistryValueKind kind)
        {
            Name = name;
            Value = value;
            Kind = kind;
        }

        public string Name { get; set; }
        public string Value { get; set; }
        public RegistryValueKind Kind { get; set; }
    }
}
