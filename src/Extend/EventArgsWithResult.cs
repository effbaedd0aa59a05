/*
 * Event arguments that carry an input Value and a Result that a handler can set for the raiser to
 * read after the event.
 */
using System;

namespace TorsaRen.Extend
{
    public class EventArgs<T,R> : EventArgs
    {
        public EventArgs() { }

        public EventArgs(T t)
        {
            Value = t;
        }

        public T Value { get; set; }

        public R Result { get; set; }
    }
}
