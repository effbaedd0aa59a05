/*
 * Declares a one-argument generic delegate named Func inside this namespace.
 */
using System;

namespace TorsaRen.Extend.Collections
{
    public delegate TResult Func<T, TResult>(T arg);
}
