/*
 * Log that discards every message: each write method and End has an empty body. Counting comes
 * from SimpleLogCount, built with LogLevel.Info.
 */
using System;
using TorsaRen.Framework.Distributed;

namespace TorsaRen.Framework.Log
{
    public class EmptyLog : SimpleLogCount, ISimpleLog, IAsyncEngine
    {
        public EmptyLog():
            base(LogLevel.Info)
        {
        }

        /// <summary>
        /// Explicit interface member that hands out the inherited Count.
        /// </summary>
        Indexer<int, LogLevel> ISimpleLog.Count
        {
            get
            {
                return Count;
            }
        }

        public void WriteStr(string Str)
        {
        }

        public void WriteInfo(string message)
        {
        }

        public void WriteWarn(string message)
        {
        }

        public void WriteError(string message)
        {
        }

        public void WriteFatal(string source, Exception e)
        {
        }

        public void WriteFatal(Exception e)
        {
        }
        public void End()
        {
        }
    }
}
