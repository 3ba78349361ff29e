/*
 * Moves a block of whole CRLF-separated lines one line up or down in a text. Extend widens any
 * range to the full lines it touches, including the trailing break, and every other method starts
 * from it. The Move methods rebuild the text with the block swapped with its neighbouring line.
 * They return the new text with the block's new range, so repeated calls keep moving the same
 * block. When the last line has no trailing break, a break is inserted between the swapped lines
 * and dropped from the line that ends up last.
 */
using System;
using System.Text;

namespace Eveditor.Services
{
    public class FragmentManager
    {
        const string LineFeed = "\r\n";
        /// <summary>
        /// All index arithmetic uses this as the length of the CRLF line break.
        /// </summary>
        const int LineFeedLength = 2;

        public bool CanMoveBackward(StreamFragment value)
        {
            var current = Extend(value);
            // The block can move up unless it begins at the first line.
            return current.Start > 0;
        }

        public bool CanMoveForward(StreamFragment value)
        {
            var current = Extend(value);
            // True when a character follows the block's last index, meaning there is a next line.
            return current.End + 1 < value.Stream.Length;
        }

        public StreamFragment MoveBackward(StreamFragment value)
        {
            if (!CanMoveBackward(value))
            {
                return value;
            }

            string stream = value.Stream;
            Fragment current = Extend(value);
            // Current.Start - 2 is the '\r' of the break that ends the previous line, so extending
            // that single position gives the previous line together with its CRLF.
            var previous = Extend(new StreamFragment(value.Stream, new Fragment(current.Start - LineFeedLength, current.Start - LineFeedLength)));

            var builder = new StringBuilder();

            builder.Append(stream.Substring(0, previous.Start));
            builder.Append(stream.Substring(current.Start, current.Length));

            // Only a final line without a break ends in something other than '\n'. For example,
            // "a\r\nb" with block (3,3) becomes "b\r\na" with range (0,2), which is "b\r\n".
            if (builder[builder.Length - 1] != '\n')
            {
                builder.Append(LineFeed);
                builder.Append(stream.Substring(previous.Start, previous.Length - LineFeedLength));
                return new StreamFragment(builder.ToString(), new Fragment(previous.Start, previous.Start + current.Length + LineFeedLength - 1));
            }

            builder.Append(stream.Substring(previous.Start, previous.Length));
            // Both lines end in CRLF here, so the text after the block is appended unchanged.
            builder.Append(stream.Substring(current.End+1) );

            return new StreamFragment(builder.ToString(), new Fragment(previous.Start, previous.Start + current.Length - 1));
        }

        public StreamFragment MoveForward(StreamFragment value)
        {
            if (!CanMoveForward(value))
            {
                return value;
            }

            string stream = value.Stream;
            Fragment current = Extend(value);
            // Current.End + 1 is the first character of the next line.
            var next = Extend(new StreamFragment(stream, new Fragment(current.End + 1, current.End + 1)));
            
            var builder = new StringBuilder();

            builder.Append(stream.Substring(0, current.Start));
            builder.Append(stream.Substring(next.Start, next.Length));

            // For example, "a\r\nb" with block (0,2) becomes "b\r\na" with range (3,3). The block
            // has lost its break because it is now the last line.
            if (builder[builder.Length - 1] != '\n')
            {
                builder.Append(LineFeed);
                builder.Append(stream.Substring(current.Start, current.Length - LineFeedLength));
                return new StreamFragment(builder.ToString(), new Fragment(current.Start + next.Length + LineFeedLength, current.Start + next.Length + current.Length - 1));
            }

            builder.Append(stream.Substring(current.Start, current.Length));
            builder.Append(stream.Substring(next.End+1) );

            // The block now starts after the next line, so it shifts by next.Length.
            return new StreamFragment(builder.ToString(), new Fragment(current.Start + next.Length, current.Start + next.Length + current.Length - 1));
        }

        public Fragment Extend(StreamFragment value)
        {
            if (string.IsNullOrEmpty(value.Stream))
            {
                // Null or empty text gives (0,0) without searching.
                return new Fragment(0,0);
            }

            var stream = value.Stream;
            var fragment = value.Fragment;

            var maxLength = stream.Length - 1;

            // A position past the end of the text is clamped to the last character.
            var fragmentStart = maxLength > fragment.Start ? fragment.Start : maxLength;
            // If the text ends in CRLF and the clamped position sits on that '\n', step back
            // before the break, but not before the first character. Otherwise the search below
            // finds it and starts a line past the end.
            if (fragmentStart == maxLength && stream[fragmentStart] == '\n')
            {
                fragmentStart = Math.Max(fragmentStart - LineFeedLength, 0);
            }
            var fragmentEnd = maxLength > fragment.End ? fragment.End : maxLength;

            var start = stream.LastIndexOf(LineFeed, fragmentStart, StringComparison.Ordinal);
            // No earlier break means the line starts at 0; otherwise adding 2 skips past the break
            // to the line's first character.
            if (start < 0)
            {
                start = 0;
            } 
            else
            {
                start += LineFeedLength;
            }
            var end = fragmentEnd;

            // An end that already sits on a '\n' is kept. Otherwise the next CRLF is found and
            // end++ moves onto its '\n', so the break is part of the block. Without a break, the
            // block runs to the last character.
            if (stream[end] != '\n')
            {
                end = stream.IndexOf(LineFeed, fragmentEnd, StringComparison.Ordinal);
                if (end < 0)
                {
                    end = maxLength;
                }
                else
                {
                    end++;
                }
            }

            // For example, "ab\r\ncd\r\nef" with range (5,5) gives (4,7), which is "cd\r\n".
            return new Fragment(start, end);
        }
    }

    public struct StreamFragment
    {
        public StreamFragment(string stream, Fragment fragment) : this()
        {
            Fragment = fragment;
            Stream = stream;
        }

        public string Stream { get; private set; }
        public Fragment Fragment { get; private set; }
    }
}
