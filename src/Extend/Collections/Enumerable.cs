/*
 * Static helpers that copy a sequence into an array and filter a sequence lazily, written as plain
 * static methods.
 */
namespace TorsaRen.Extend.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public static class Enumerable
    {
        public static TSource[] ToArray<TSource>(IEnumerable<TSource> source)
        {
            List<TSource> list = new List<TSource>();
            // A null source throws NullReferenceException here, while Where treats null as empty.
            foreach (TSource local in source)
            {
                list.Add(local);
            }
            return list.ToArray();
        }

        public static IEnumerable<TSource> Where<TSource>(IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // This is an iterator, so nothing runs, not even this null check or the predicate,
            // until the result is enumerated.
            if (source == null)
            {
                yield break;
            }
            foreach (TSource item in source)
            {
                if (predicate(item))
                {
                    yield return item;
                }
            }
        }
    }
}
