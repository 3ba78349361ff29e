/*
 * Joins path entries with semicolons, either on one line or one entry per line. For entries a and
 * b it gives "a;b", or "a;" followed by b on the next line, with no trailing separator.
 */
using System.Collections.Generic;
using System.Linq;

namespace Eveditor.Services
{
    public class PathVariableFormatter
    {
        static readonly string MultiLineSeparator = ";" + System.Environment.NewLine;
        const string SingleLineSeparator = ";";

        public string ToSingleLine(IEnumerable<string> fragments)
        {
            return string.Join(SingleLineSeparator, fragments);
        }

        public string ToMultipleLines(IEnumerable<string> fragments)
        {
            return string.Join(MultiLineSeparator, fragments);
        }
    }
}
