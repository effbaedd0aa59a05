using System;
using System.Collections.Generic;

namespace TorsaRen.Framework.Log
{
    /// <summary>
    /// The shared part of the logs: the level they write up to, how many messages of each level
    /// were written, and the head that starts each message.
    /// </summary>
    public class SimpleLogCount
    {
        /// <summary>
        /// A count per level; a level with no message counts 0.
        /// </summary>
        public class LevelCount : Indexer<int, LogLevel>
        {
            private Dictionary<LogLevel, int> counts = new Dictionary<LogLevel, int>();

            public int this[LogLevel level]
            {
                get
                {
                    int count;
                    return counts.TryGetValue(level, out count) ? count : 0;
                }
                set
                {
                    counts[level] = value;
                }
            }
        }

        protected SimpleLogCount(LogLevel level)
        {
            Level = level;
            Count = new LevelCount();
        }

        public LogLevel Level { get; private set; }

        protected LevelCount Count { get; private set; }

        /// <summary>
        /// The time and the level, e.g. "2024-05-01 08:30:00 [Error]".
        /// </summary>
        protected string GetInfoHead(LogLevel level)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "]";
        }

        /// <summary>
        /// The logs need no start: each opens its output on the first write.
        /// </summary>
        public void Start()
        {
        }
    }
}
