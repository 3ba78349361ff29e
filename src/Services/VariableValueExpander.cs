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
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            return Environment.ExpandEnvironmentVariables(value);
        }
    }
}
