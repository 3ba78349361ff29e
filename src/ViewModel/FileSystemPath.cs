/*
 * Represents a path entry with a validity flag. Equality compares only the text, ordinally and
 * ignoring case, so C:\Tools and c:\tools are equal whatever IsValid holds.
 */
using System;
using System.Collections.Generic;

namespace Eveditor.ViewModel
{
    public class FileSystemPath : IEquatable<FileSystemPath>
    {
        private static readonly StringComparer Comparer = StringComparer.OrdinalIgnoreCase;

        public FileSystemPath(string value)
        {
            Value = value;
        }
        public FileSystemPath(string value, bool isValid)
            : this(value)
        {
            IsValid = isValid;
        }
        public string Value { get; private set; }
        /// <summary>
        /// IsValid can change after construction; Value cannot.
        /// </summary>
        public bool IsValid { get; set; }


        public bool Equals(FileSystemPath other)
        {
            // Null never counts as equal.
            if (other == null) return false;
            return Comparer.Compare(Value, other.Value) == 0;
        }
    }
}
