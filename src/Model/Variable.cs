/*
 * Plain data for one variable: its scope, name, raw value and two flags. The repositories validate
 * and store it.
 */
namespace Eveditor.Model
{
    /// <summary>
    /// An environment variable as stored in one scope.
    /// </summary>
    public class Variable
    {
        public Variable()
        {
        }

        /// <summary>
        /// If the last two arguments are left out, the variable is expandable and writable.
        /// </summary>
        public Variable(EnvironmentScope scope, string name, string value, bool isExpandable = true, bool isReadOnly = false)
        {
            Scope = scope;
            Name = name;
            Value = value;
            IsExpandable = isExpandable;
            IsReadOnly = isReadOnly;
        }

        public EnvironmentScope Scope { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsExpandable { get; set; }
        public bool IsReadOnly { get; set; }
    }
}
