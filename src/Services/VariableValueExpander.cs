using System;

namespace Eveditor.Services
{
    /// <summary>
    /// Replaces %NAME% references with the values of the current environment.
    /// </summary>
    public class VariableValueExpander
    {
        public string Expand(string value)
        {
            return Environment.ExpandEnvironmentVariables(value);
        }
    }
}
