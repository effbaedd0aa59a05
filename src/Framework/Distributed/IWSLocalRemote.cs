/*
 * Type-mapping converter contract. Add registers a pair of types and returns an IWSLocalRemote, so
 * registrations can be chained. Convert and the array and list helpers turn source objects into
 * target objects. The generic forms require both types to be classes with parameterless
 * constructors.
 */
using System;
using System.Collections.Generic;

namespace TorsaRen.Framework.Distributed
{
    public interface IWSLocalRemote
    {
        IWSLocalRemote Add(Type typeA, Type typeB);

        object Convert(object source);

        T Convert<S, T>(S source)
            where S : class, new()
            where T : class, new();
        
        T[] ToArray<S, T>(IEnumerable<S> source)
            where S : class, new()
            where T : class, new();
        
        IList<T> ToIList<S, T>(IEnumerable<S> source)
            where S : class, new()
            where T : class, new();
        
        List<T> ToList<S, T>(IEnumerable<S> source)
            where S : class, new()
            where T : class, new();
    }
}
