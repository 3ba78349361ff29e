/*
 * An inclusive character range [Start, End] in a text. The constructor rejects a negative Start
 * and an End that is negative or before Start.
 */
using System;
using System.Diagnostics;

namespace Eveditor.Services
{
    [DebuggerDisplay("{Start}:{End}")]
    public struct Fragment
    {
        public Fragment(int start, int end) : this()
        {
            if (start < 0)
            {
                throw new ArgumentOutOfRangeException("start");
            }

            if (end < 0 || end < start)
            {
                throw new ArgumentOutOfRangeException("end");
            }

            Start = start;
            End = end;
        }

        public int Start { get; private set; }
        public int End { get; private set; }
        public int Length
        {
            // Both ends are inclusive, so Fragment(3,3) has Length 1 and Fragment(4,7) has Length
            // 4.
            get { return End - Start + 1; }
        }
    }
}
