/*
 * Logging contract with a level, writes by severity and fatal writes for exceptions, inheriting
 * Start and End.
 */
namespace TorsaRen.Framework.Log
{
    using System;

    public interface ISimpleLog : IAsyncEngine
    {
        LogLevel Level { get; }

        void WriteStr(string Str);
        void WriteInfo(string message);
        void WriteWarn(string message);
        void WriteError(string message);
        void WriteFatal(Exception e);
        void WriteFatal(string source, Exception e);

        /// <summary>
        /// Count is indexed by LogLevel through Indexer and yields an int for each level.
        /// </summary>
        Indexer<int, LogLevel> Count { get; }
    }

    public interface Indexer<V, Idx>
    {
        V this[Idx idx] { get; }
    }
}
