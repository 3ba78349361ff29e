/*
 * A generic EventArgs that carries one value, read-only once built.
 */
using System;

namespace Eveditor.Common
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
