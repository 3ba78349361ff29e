/*
 * Splits a path value in either formatter layout into trimmed entries, treating newlines as
 * separators and dropping empty or whitespace-only parts. For example, "a;" + newline + " b;;"
 * gives a and b. A null value throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eveditor.Services
{
    public class PathVariableParser
    {
        const string FragmentSeparator = ";";


        public IEnumerable<string> Parse(string value)
        {
            var combined = value.Replace(Environment.NewLine, FragmentSeparator);
            var fragments = combined.Split(new[] { FragmentSeparator }, StringSplitOptions.RemoveEmptyEntries);
            return fragments.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim());
        }
    }
}
